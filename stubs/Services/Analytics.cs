// Stand-in for the outside analytics service: events are recorded here and sent nowhere.
using System.Collections.Generic;

public static class Analytics
{
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

    public static void Event(string category, Dictionary<string, string> data)
    {
        Events.Add(new KeyValuePair<string, Dictionary<string, string>>(category, new Dictionary<string, string>(data)));
    }
}

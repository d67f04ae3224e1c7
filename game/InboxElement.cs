using System.Collections;

public class InboxElement
{
    internal byte[] messageData;
    
    /// <summary>
    /// Base does nothing; subclasses read their fields from the message hash.
    /// </summary>
    public virtual void Initialize(Hashtable messageHash) {}

    //Called when clicked, message_index is the index in the list's array
    public virtual void ClickCallback(int message_index) {
        GeneratedPlugin.DebugLog("You dun clicked me!");
    }

    /// <summary>
    /// Empty by default so callers can show a body without a null check.
    /// </summary>
    public virtual string GetBodyText() { return string.Empty; }
}

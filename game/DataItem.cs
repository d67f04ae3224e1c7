/// <summary>
/// Pairs a string key with a string value, both set by the constructor.
/// </summary>
public class DataItem
{
  public DataItem(string key, string value)
  {
    Key = key;
    Value = value;
  }

  public string Key;
  public string Value;
}

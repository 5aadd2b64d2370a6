namespace App.Text
{
  /// <summary>
  /// The texts a ComboSyncControl lists: entries by key, each value of the form a&gt;b|c.
  /// </summary>
  public class TextStore
  {
    public System.Collections.Generic.Dictionary<string, string> oz = new System.Collections.Generic.Dictionary<string, string>();

    public System.Collections.Generic.List<string> tu(bool a, bool b)
    {
      return new System.Collections.Generic.List<string>(oz.Keys);
    }
  }
}

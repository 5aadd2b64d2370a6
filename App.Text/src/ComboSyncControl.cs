/*
 * Adds each distinct text from the vu entries to wb's items, then calls yb.
 */
namespace App.Text
{
  public partial class ComboSyncControl : System.Windows.Forms.UserControl
  {
    private void zk(object sender, System.EventArgs e)
    {
      System.Collections.Generic.List<string> keys = vu.tu(false, true);
      foreach (string key in keys)
      {
        string value = vu.oz[key];
        string[] sections = value.Split('|');
        // For a value such as "a>b|c", sections[0] is "a>b" and parts[1] is "b", the text added.
        string[] parts = sections[0].Split('>');
        if (!wb.Items.Contains(parts[1]))
          wb.Items.Add(parts[1]);
      }
      yb();
    }

    protected override void Dispose(bool disposing)
    {
      // Components are released only on an explicit dispose, not from a finalizer.
      if (disposing)
        if (components != null)
          components.Dispose();
      base.Dispose(disposing);
    }
  }
}

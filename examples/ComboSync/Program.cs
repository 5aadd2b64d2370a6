using System;
using System.Windows.Forms;
using App.Text;

namespace ComboSync
{
  /// <summary>
  /// Shows a ComboSyncControl on a form with a store of a few entries; two of them share their
  /// middle part, which the combo lists once. The combo's items are also printed when shown.
  /// </summary>
  static class Program
  {
    [STAThread]
    static void Main()
    {
      TextStore store = new TextStore();
      store.oz["line"] = "Draw>Line|LINE";
      store.oz["circle"] = "Draw>Circle|CIRCLE";
      store.oz["copy"] = "Modify>Line|COPY";
      Form form = new Form { Text = "ComboSyncControl" };
      ComboSyncControl control = new ComboSyncControl(store);
      form.Controls.Add(control);
      form.Shown += (s, e) =>
      {
        ComboBox combo = (ComboBox)control.Controls[0];
        foreach (object item in combo.Items)
          Console.WriteLine(item);
        Console.WriteLine("Selected: {0}", combo.SelectedItem);
      };
      Application.Run(form);
    }
  }
}

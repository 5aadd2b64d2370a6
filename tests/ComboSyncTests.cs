/*
 * Fills a TextStore with three entries of the form A>B|C, shows a ComboSyncControl on a form and
 * reads its first child combo box. Line, which appears in two entries, is listed once, ahead of
 * Circle, and is the selected item.
 */
using System.Linq;
using System.Windows.Forms;
using App.Text;
using Xunit;

namespace Tests
{
    public class ComboSyncTests
    {
        [Fact]
        public void ShownControlListsEachMiddlePartOnceAndSelectsOne()
        {
            TextStore store = new TextStore();
            store.oz["line"] = "Draw>Line|LINE";
            store.oz["circle"] = "Draw>Circle|CIRCLE";
            store.oz["copy"] = "Modify>Line|COPY";
            using (Form form = new Form())
            {
                ComboSyncControl control = new ComboSyncControl(store);
                form.Controls.Add(control);
                form.Show();
                ComboBox combo = (ComboBox)control.Controls[0];
                Assert.Equal(new object[] { "Line", "Circle" }, combo.Items.Cast<object>());
                Assert.Equal("Line", combo.SelectedItem);
            }
        }
    }
}

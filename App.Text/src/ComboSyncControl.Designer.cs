namespace App.Text
{
  public partial class ComboSyncControl
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ComboBox wb;
    private TextStore vu;

    public ComboSyncControl(TextStore store)
    {
      vu = store;
      InitializeComponent();
    }

    private void InitializeComponent()
    {
      this.wb = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      this.wb.Dock = System.Windows.Forms.DockStyle.Top;
      this.wb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.wb.Name = "wb";
      this.Controls.Add(this.wb);
      this.Name = "ComboSyncControl";
      this.Size = new System.Drawing.Size(200, 24);
      this.Load += new System.EventHandler(this.zk);
      this.ResumeLayout(false);
    }

    private void yb()
    {
      if (wb.SelectedIndex < 0 && wb.Items.Count > 0)
        wb.SelectedIndex = 0;
    }
  }
}

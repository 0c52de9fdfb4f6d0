namespace DevX85.TabControl
{
    partial class ColoredTabControl
    {
        private System.ComponentModel.IContainer components = null;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ColoredTabControl
            // 
            this.Name = "ColoredTabControl";
            this.Size = new System.Drawing.Size(646, 23);
            this.ResumeLayout(false);
        }
    }
}

namespace DevX85.ColoredScrollbar
{
    partial class ColoredScrollBar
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
            // ColoredScrollBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ColoredScrollBar";
            this.Size = new System.Drawing.Size(17, 239);
            this.ResumeLayout(false);
        }
    }
}

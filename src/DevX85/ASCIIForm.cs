using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevX85
{
    public partial class ASCIIform : BorderLessForm
    {

        public ASCIIform()
        {
            InitializeComponent();
            
        }

        public void setTheme(Theme t)
        {
            BackColor = t.ActiveFormColor;
            ForeColor = t.ControlTextColor;
        }

        private void ASCIItable_Load(object sender, EventArgs e)
        {
            // The client height adds 32 for the top padding strip holding the caption buttons and
            // 1 for the bottom padding.
            ClientSize = new Size(pictureBox1.Image.Width, pictureBox1.Image.Height + 32 + 1);
        }

        private void ASCIItable_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }

        

        /// <summary>
        /// Closing by the user is cancelled and the window only hidden, so the same instance survives
        /// and can be shown again without reloading the image. Application exit and shutdown close it.
        /// </summary>
        private void ASCIItable_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Hide();
        }

        private void toolTip_Popup(object sender, PopupEventArgs e)
        {

        }
    }
}

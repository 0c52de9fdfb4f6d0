using System.Drawing;
using System.Windows.Forms;

namespace DevX85
{
    /// <summary>
    /// Dialog for the name of a new project file; MainForm fills the icon, the type description
    /// and the default name.
    /// </summary>
    public class NewFileForm : Form
    {
        public PictureBox pictureBox;
        public Label labelDesc;
        public TextBox textBox;

        public NewFileForm()
        {
            this.setDialog("Nový soubor", 360, 130);

            pictureBox = new PictureBox() { BackgroundImageLayout = ImageLayout.Zoom };
            pictureBox.SetBounds(15, 15, 32, 32);
            labelDesc = new Label() { TextAlign = ContentAlignment.MiddleLeft };
            labelDesc.SetBounds(60, 15, 285, 32);
            Label name = new Label() { Text = "Název souboru:" };
            name.SetBounds(15, 60, 110, 22);
            // The box takes the form's colours as they are right after setDialog; later changes to
            // the form's colours don't reach it.
            textBox = new TextBox() { BorderStyle = BorderStyle.FixedSingle, BackColor = BackColor, ForeColor = ForeColor };
            textBox.SetBounds(125, 58, 220, 24);
            Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, FlatStyle = FlatStyle.Flat };
            ok.SetBounds(175, 92, 80, 28);
            Button cancel = new Button() { Text = "Zrušit", DialogResult = DialogResult.Cancel, FlatStyle = FlatStyle.Flat };
            cancel.SetBounds(265, 92, 80, 28);
            Controls.AddRange(new Control[] { pictureBox, labelDesc, name, textBox, ok, cancel });
            AcceptButton = ok;
            // Enter confirms and Esc cancels; the caller reads the name from textBox.
            CancelButton = cancel;
        }
    }
}

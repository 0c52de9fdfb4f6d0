using System.Drawing;
using System.Windows.Forms;

namespace DevX85
{
    /// <summary>
    /// Dialog "O programu": name, version and a short description.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            this.setDialog("O programu", 420, 210);

            Label name = new Label() { Text = "DevX85", Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Bold) };
            name.SetBounds(20, 15, 380, 34);
            // The version is read from the assembly at run time, so it follows the assembly's
            // version attribute.
            Label version = new Label() { Text = "Verze " + typeof(AboutForm).Assembly.GetName().Version };
            version.SetBounds(20, 52, 380, 22);
            Label desc = new Label() { Text = "Vývojové prostředí pro programy v assembleru mikropočítačů PMD 85 (procesor Intel 8080): editor zdrojů a spritů, překlad, emulátor s ladicím panelem a nahrání do počítače přes PAX." };
            desc.SetBounds(20, 80, 380, 84);
            Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, FlatStyle = FlatStyle.Flat };
            ok.SetBounds(320, 170, 80, 28);
            Controls.AddRange(new Control[] { name, version, desc, ok });
            // OK is both the accept and the cancel button, so Enter and Esc both close the dialog
            // with DialogResult.OK.
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}

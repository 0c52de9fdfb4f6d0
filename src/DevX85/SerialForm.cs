/*
 * Asks for the PAX serial port and baud rate. The port list comes from PAX.fill, the current
 * choices come from PAX.lastPort and the project's Baudrate, and ok_Click writes both back. The OK
 * and Cancel buttons carry DialogResult values, so pressing either closes the form with that
 * result for the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevX85
{
    /// <summary>
    /// Port and baud rate for PAX, shown while no port answers. OK stores them in PAX.lastPort and
    /// the project's Baudrate, which the next pax.open() tries first; Cancel ends the send.
    /// </summary>
    public class SerialForm : Form
    {
        ComboBox portBox, baudBox;

        public SerialForm()
        {
            this.setDialog("Připojení PAX", 360, 150);

            Label info = new Label() { Text = "PAX neodpovídá. Vyberte sériový port a rychlost:" };
            info.SetBounds(15, 12, 330, 22);
            Label port = new Label() { Text = "Port:" };
            port.SetBounds(15, 45, 100, 22);
            portBox = new ComboBox() { FlatStyle = FlatStyle.Flat, BackColor = Globals.currentTheme.ControlColor, ForeColor = ForeColor };
            portBox.SetBounds(125, 42, 220, 24);
            PAX.fill(portBox);
            // Setting Text rather than a selected item lets a port that is not in the list still
            // appear and be edited.
            portBox.Text = PAX.lastPort;
            Label baud = new Label() { Text = "Rychlost (Bd):" };
            baud.SetBounds(15, 78, 110, 22);
            baudBox = new ComboBox() { FlatStyle = FlatStyle.Flat, BackColor = Globals.currentTheme.ControlColor, ForeColor = ForeColor };
            baudBox.SetBounds(125, 75, 220, 24);
            baudBox.Items.AddRange(new object[] { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 });
            // The baud box stays editable, so a rate that is not in the list can be typed; it is
            // parsed only on OK.
            baudBox.Text = Globals.project.Baudrate.ToString();
            Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, FlatStyle = FlatStyle.Flat };
            ok.SetBounds(175, 112, 80, 28);
            // The Click handler runs before the form closes with OK, so both values are stored by
            // the time the caller sees the result.
            ok.Click += ok_Click;
            Button cancel = new Button() { Text = "Zrušit", DialogResult = DialogResult.Cancel, FlatStyle = FlatStyle.Flat };
            cancel.SetBounds(265, 112, 80, 28);
            Controls.AddRange(new Control[] { info, port, portBox, baud, baudBox, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void ok_Click(object sender, EventArgs e)
        {
            PAX.lastPort = portBox.Text.Trim();
            int b;
            // A non-numeric or non-positive rate is ignored and the project keeps its previous
            // rate, while the port is stored even when it is empty after trimming.
            if (int.TryParse(baudBox.Text, out b) && b > 0) Globals.project.Baudrate = b;
        }
    }
}

/*
 * A null-or-empty string test, and a helper that turns a form into a fixed-size dialog in the
 * current theme's font and colours.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DevX85
{
	public static class Extensions
	{
		public static bool isValid(this string str)
		{
			// Whitespace-only strings still count as valid; only null and zero length fail.
			if (str == null) return false;
			if (str.Length == 0) return false;
			return true;
		}

		/// <summary>
		/// Pevný dialog bez ikony, uprostřed nad oknem, v písmu a barvách aktuálního motivu.
		/// </summary>
		public static void setDialog(this Form form, string text, int width, int height)
		{
			form.Text = text;
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowIcon = false;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.CenterParent;
			form.ClientSize = new Size(width, height);
			form.Font = new Font("Microsoft Sans Serif", 10F);
			// Colours are read from Globals.currentTheme at the moment of the call.
			form.BackColor = Globals.currentTheme.BackColor;
			form.ForeColor = Globals.currentTheme.ControlTextColor;
		}
	}
}

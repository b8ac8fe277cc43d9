/*
 * Shows a message in a small topmost tool window at the bottom right of the primary screen's
 * working area and closes it after the given number of seconds; info and error differ only in
 * colour.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CommonImg
{
	/// <summary>
	/// Small non-modal alerts in the corner of the screen that close themselves.
	/// </summary>
	public static class Alerts
	{
		public static void DeskTopAlertInfo(string text, int seconds)
		{
			Show(text, seconds, SystemColors.Info);
		}

		public static void DeskTopAlertError(string text, int seconds)
		{
			Show(text, seconds, Color.MistyRose);
		}

		private static void Show(string text, int seconds, Color color)
		{
			Form alert = new Form
			{
				FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false, TopMost = true,
				StartPosition = FormStartPosition.Manual, ClientSize = new Size(300, 80), BackColor = color
			};
			alert.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			alert.Location = new Point(area.Right - alert.Width - 10, area.Bottom - alert.Height - 10);
			// Seconds must be at least one, since an interval of zero or less makes the WinForms
			// Timer throw ArgumentOutOfRangeException.
			Timer timer = new Timer { Interval = seconds * 1000 };
			timer.Tick += (s, e) => { timer.Dispose(); alert.Close(); };
			// Covers a user closing the window before the tick.
			alert.FormClosed += (s, e) => timer.Dispose();
			alert.Show();
			timer.Start();
		}
	}
}

// Stand-in for DevExpress's splash screen manager (not served by NuGet): shows a small
// non-modal wait form with a caption and a description.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
    public static class SplashScreenManager
    {
        private static Form waitForm;

        /// <summary>True while a wait form is shown.</summary>
        public static bool FormInPendingState { get { return waitForm != null; } }

        public static void ShowDefaultWaitForm(string caption, string description)
        {
            CloseDefaultWaitForm();
            waitForm = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow, StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(260, 70), ShowInTaskbar = false, TopMost = true, ControlBox = false, Text = ""
            };
            waitForm.Controls.Add(new Label { Text = description, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            waitForm.Controls.Add(new Label { Text = caption, Dock = DockStyle.Top, Height = 28, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) });
            waitForm.Show();
            waitForm.Refresh();
        }

        public static void CloseDefaultWaitForm()
        {
            if (waitForm == null) return;
            waitForm.Close();
            waitForm.Dispose();
            waitForm = null;
        }
    }
}

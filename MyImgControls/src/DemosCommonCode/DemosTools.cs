using System;
using System.Windows.Forms;

namespace DemosCommonCode
{
    /// <summary>
    /// Contains helpers shared by the demo controls.
    /// </summary>
    internal static class DemosTools
    {
        /// <summary>
        /// Shows the exception's message in an error message box.
        /// </summary>
        internal static void ShowErrorMessage(Exception ex)
        {
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

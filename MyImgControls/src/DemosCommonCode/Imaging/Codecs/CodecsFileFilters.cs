using System.Windows.Forms;

namespace DemosCommonCode.Imaging.Codecs
{
    /// <summary>
    /// Contains the file filters of the image formats the viewer reads.
    /// </summary>
    internal static class CodecsFileFilters
    {
        /// <summary>
        /// Sets the filters of an open file dialog.
        /// </summary>
        internal static void SetFilters(FileDialog dialog)
        {
            dialog.Filter = "All Images|*.tif;*.tiff;*.png;*.jpg;*.jpeg;*.bmp;*.gif|TIFF Files|*.tif;*.tiff|" +
                "PNG Files|*.png|JPEG Files|*.jpg;*.jpeg|BMP Files|*.bmp|GIF Files|*.gif|All Files|*.*";
            dialog.FilterIndex = 1;
        }
    }
}

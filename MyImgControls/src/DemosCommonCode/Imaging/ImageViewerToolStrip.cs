using System.Windows.Forms;

namespace DemosCommonCode.Imaging
{
    /// <summary>
    /// Represents the tool strip above the image viewer: a button per visual tool and a label
    /// with the active tool's text.
    /// </summary>
    internal class ImageViewerToolStrip : ToolStrip
    {
        private readonly ToolStripLabel visualToolLabel = new ToolStripLabel();

        internal ImageViewerToolStrip()
        {
            LayoutStyle = ToolStripLayoutStyle.Flow;
            Items.Add(visualToolLabel);
        }

        /// <summary>
        /// Gets or sets the text the active visual tool shows.
        /// </summary>
        internal string VisualToolText
        {
            get { return visualToolLabel.Text; }
            set { visualToolLabel.Text = value; }
        }
    }
}

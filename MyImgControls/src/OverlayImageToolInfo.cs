/*
 * Selecting the tool asks the user for an image file, loads it into the overlay tool and asks
 * whether to keep its aspect ratio. Deselecting detaches and disposes that image. Load errors are
 * shown in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Vintasoft.Imaging;
using Vintasoft.Imaging.UI.VisualTools;

using DemosCommonCode;
using DemosCommonCode.Imaging;
using DemosCommonCode.Imaging.Codecs;

/// <summary>
/// Represents a ToolStrip visual tool command, that allows
/// to use a VisualTool.
/// This class is used for <see cref="OverlayImageTool"/> tool.
/// </summary>
internal sealed class OverlayImageToolInfo : ToolStripVisualToolInfo
{
    protected internal override void OnSelected(EventArgs e)
    {
        base.OnSelected(e);
        using (OpenFileDialog openFileDialog = new OpenFileDialog())
        {
            CodecsFileFilters.SetFilters(openFileDialog);
            // If the dialog is cancelled, the tool stays selected and its image is unchanged.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    OverlayImageTool tool = (OverlayImageTool)this.Tool;
                    // If the file cannot be opened, the constructor throws before Image is set,
                    // the aspect-ratio question is skipped and the catch reports the error.
                    tool.Image = new VintasoftImage(openFileDialog.FileName);

                    if (MessageBox.Show("Maintain image aspect ratio?",
                        "Overlay image", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        tool.MaintainAspectRatio = true;
                    }
                    else
                    {
                        tool.MaintainAspectRatio = false;
                    }
                }
                catch (Exception ex)
                {
                    DemosTools.ShowErrorMessage(ex);
                }
            }
        }
    }

    protected internal override void OnDeselected(EventArgs e)
    {
        base.OnDeselected(e);
        OverlayImageTool tool = (OverlayImageTool)this.Tool;

        if (tool.Image != null)
        {
            // The tool's reference is cleared before disposal, so the tool never holds a disposed
            // image.
            VintasoftImage image = tool.Image;
            tool.Image = null;
            image.Dispose();
        }
    }
}

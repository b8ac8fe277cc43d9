using System;
using System.Windows.Forms;

using Vintasoft.Imaging.UI.VisualTools;

namespace DemosCommonCode.Imaging
{
    /// <summary>
    /// Represents a ToolStrip command that activates a visual tool.
    /// </summary>
    internal class ToolStripVisualToolInfo
    {
        internal ToolStripVisualToolInfo()
        {
        }

        internal ToolStripVisualToolInfo(VisualTool tool, ToolStripItem menu)
        {
            Tool = tool;
            MenuItem = menu;
        }

        /// <summary>
        /// Gets or sets the visual tool.
        /// </summary>
        internal VisualTool Tool { get; set; }

        /// <summary>
        /// Gets or sets the item that activates the visual tool.
        /// </summary>
        internal ToolStripItem MenuItem { get; set; }

        /// <summary>
        /// Called after the tool became the viewer's tool; checks its item.
        /// </summary>
        protected internal virtual void OnSelected(EventArgs e)
        {
            SetChecked(true);
        }

        /// <summary>
        /// Called after the tool stopped being the viewer's tool; unchecks its item.
        /// </summary>
        protected internal virtual void OnDeselected(EventArgs e)
        {
            SetChecked(false);
        }

        private void SetChecked(bool value)
        {
            ToolStripButton button = MenuItem as ToolStripButton;
            if (button != null)
                button.Checked = value;
        }
    }
}

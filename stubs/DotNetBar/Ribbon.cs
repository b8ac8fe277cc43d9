// Stand-in for DevComponents DotNetBar (not served by NuGet): the ribbon form, the ribbon with its
// tabs and panels, ribbon bars, the backstage tab control and the plain controls, built from
// WinForms ToolStrips, panels and labels.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class Office2007RibbonForm : Form
    {
        /// <summary>The form's ribbon.</summary>
        public RibbonControl RibbonControl { get { return Controls.OfType<RibbonControl>().FirstOrDefault(); } }

        /// <summary>
        /// Only stored: the form keeps its standard Windows frame, where DotNetBar extends glass
        /// into the ribbon caption.
        /// </summary>
        public bool EnableGlass { get; set; }
    }

    /// <summary>
    /// These texts are only stored, since this stub has no Quick Access Toolbar customize menu or
    /// dialog to show them in.
    /// </summary>
    public class RibbonSystemText
    {
        public string MaximizeRibbonText { get; set; }
        public string MinimizeRibbonText { get; set; }
        public string QatAddItemText { get; set; }
        public string QatCustomizeMenuLabel { get; set; }
        public string QatCustomizeText { get; set; }
        public string QatDialogAddButton { get; set; }
        public string QatDialogCancelButton { get; set; }
        public string QatDialogCaption { get; set; }
        public string QatDialogCategoriesLabel { get; set; }
        public string QatDialogOkButton { get; set; }
        public string QatDialogPlacementCheckbox { get; set; }
        public string QatDialogRemoveButton { get; set; }
        public string QatPlaceAboveRibbonText { get; set; }
        public string QatPlaceBelowRibbonText { get; set; }
        public string QatRemoveItemText { get; set; }
    }

    /// <summary>
    /// The ribbon: a strip with the quick access items, the tabs and the other items, above the
    /// selected tab's panel. Collapsed, only the strip shows. It takes the StyleManager's colour.
    /// </summary>
    public class RibbonControl : Control
    {
        private readonly ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
        private RibbonTabItem selected;
        private bool expanded = true;
        private int expandedHeight;

        public RibbonControl()
        {
            Controls.Add(strip);
            Items = new SubItemsCollection(AddItem);
            QuickToolbarItems = new SubItemsCollection(item => strip.Items.Insert(QuickToolbarItems.Count - 1, item.View));
            StyleManager.StyleChanged += (s, e) => ApplyStyle();
            ApplyStyle();
        }

        public SubItemsCollection Items { get; }
        public SubItemsCollection QuickToolbarItems { get; }
        public RibbonSystemText SystemText { get; } = new RibbonSystemText();
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        /// <summary>
        /// CaptionVisible, KeyTipsFont, Style, TabGroupHeight and UseCustomizeDialog are only
        /// stored, so no caption or key tips are drawn and no customize dialog is offered.
        /// </summary>
        public bool CaptionVisible { get; set; }
        public Font KeyTipsFont { get; set; }
        public Font RibbonStripFont { get { return strip.Font; } set { strip.Font = value; } }
        public eDotNetBarStyle Style { get; set; }
        public int TabGroupHeight { get; set; }
        public bool UseCustomizeDialog { get; set; }

        public RibbonTabItem SelectedRibbonTabItem
        {
            get { return selected; }
            set
            {
                selected = value;
                foreach (RibbonTabItem tab in Items.OfType<RibbonTabItem>())
                {
                    tab.Checked = tab == value;
                    if (tab.Panel != null) tab.Panel.Visible = expanded && tab == value;
                }
            }
        }

        /// <summary>False collapses the ribbon to its strip.</summary>
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (value == expanded) return;
                if (!value) expandedHeight = Height;
                expanded = value;
                Height = value ? expandedHeight : strip.Height;
                SelectedRibbonTabItem = selected;
            }
        }

        private void AddItem(BaseItem item)
        {
            strip.Items.Add(item.View);
            RibbonTabItem tab = item as RibbonTabItem;
            if (tab != null)
            {
                tab.Click += (s, e) => SelectedRibbonTabItem = tab;
                if (tab.Panel != null && tab.Panel.Parent == this) tab.Panel.Visible = tab.Checked;
            }
        }

        private void ApplyStyle()
        {
            Color c = StyleManager.GetBaseColor();
            strip.BackColor = c;
            strip.ForeColor = c.GetBrightness() < 0.4 ? Color.White : Color.Black;
            foreach (RibbonPanel panel in Controls.OfType<RibbonPanel>())
            {
                panel.BackColor = ControlPaint.Light(c, 0.3f);
                panel.ForeColor = panel.BackColor.GetBrightness() < 0.4 ? Color.White : Color.Black;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!(e.Control is RibbonPanel)) return;
            e.Control.BringToFront();
            ApplyStyle();
        }
    }

    public class RibbonPanel : PanelEx
    {
        public ItemStyle StyleMouseDown { get; } = new ItemStyle();
        public ItemStyle StyleMouseOver { get; } = new ItemStyle();
    }

    /// <summary>A group of items in a row, with its title under them.</summary>
    public class RibbonBar : Control
    {
        private readonly ToolStrip strip = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.Flow, RenderMode = ToolStripRenderMode.System };
        private readonly Label title = new Label { Dock = DockStyle.Bottom, Height = 16, TextAlign = ContentAlignment.MiddleCenter };

        public RibbonBar()
        {
            Controls.Add(strip);
            Controls.Add(title);
            Items = new SubItemsCollection(item => strip.Items.Add(item.View));
        }

        public SubItemsCollection Items { get; }

        public override string Text { get { return title.Text; } set { title.Text = value; } }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            strip.BackColor = BackColor;
            foreach (ToolStripControlHost host in strip.Items.OfType<ToolStripControlHost>())
                host.Control.BackColor = BackColor;
        }

        /// <summary>
        /// Only stored: the bar's items just wrap in a flow layout rather than collapsing into one
        /// drop-down button when space runs out, as DotNetBar does.
        /// </summary>
        public bool AutoOverflowEnabled { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle BackgroundMouseOverStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyleMouseOver { get; } = new ElementStyle();
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool DragDropSupport { get; set; }
        /// <summary>Kept as given; no licence is checked here.</summary>
        public string LicenseKey { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    public class SuperTabControlBox : BaseItem
    {
        public BaseItem MenuBox { get; } = new BaseItem();
        public BaseItem CloseBox { get; } = new BaseItem();
    }

    /// <summary>
    /// The backstage: its tabs in a column on the left; a tab item shows its attached panel, a
    /// button item runs its Click.
    /// </summary>
    public class SuperTabControl : Control, ISupportInitialize
    {
        private readonly ToolStrip tabs = new ToolStrip { Dock = DockStyle.Left, GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow, AutoSize = false, Width = 140 };
        private int selectedTabIndex = -1;

        public SuperTabControl()
        {
            Controls.Add(tabs);
            Tabs = new SubItemsCollection(item =>
            {
                tabs.Items.Add(item.View);
                if (item is SuperTabItem) item.Click += (s, e) => SelectedTabIndex = Tabs.IndexOf(item);
            });
        }

        public SubItemsCollection Tabs { get; }
        public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();
        public Spacing ItemPadding { get; } = new Spacing();
        /// <summary>
        /// Only stored: tabs cannot be dragged, and the strip stays a fixed 140-pixel column on the
        /// left whatever TabAlignment says.
        /// </summary>
        public bool ReorderTabsEnabled { get; set; }
        public eTabStripAlignment TabAlignment { get; set; }
        public int TabHorizontalSpacing { get; set; }
        public int TabVerticalSpacing { get; set; }
        public eSuperTabStyle TabStyle { get; set; }

        /// <summary>The shown tab; an index that is no tab item shows the first one.</summary>
        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set
            {
                SuperTabItem tab = value >= 0 && value < Tabs.Count ? Tabs[value] as SuperTabItem : null;
                tab = tab ?? Tabs.OfType<SuperTabItem>().FirstOrDefault();
                selectedTabIndex = tab == null ? -1 : Tabs.IndexOf(tab);
                foreach (SuperTabItem item in Tabs.OfType<SuperTabItem>())
                {
                    item.Checked = item == tab;
                    if (item.AttachedControl != null) item.AttachedControl.Visible = item == tab;
                }
            }
        }

        public void BeginInit() { }

        public void EndInit() { SelectedTabIndex = selectedTabIndex; }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) SelectedTabIndex = selectedTabIndex;
        }
    }

    public class SuperTabControlPanel : Panel
    {
        public SuperTabItem TabItem { get; set; }
        public eStyleBackgroundImage BackgroundImagePosition { get; set; }
    }

    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public StringAlignment TextAlignment
        {
            get { return TextAlign == ContentAlignment.MiddleRight ? StringAlignment.Far : TextAlign == ContentAlignment.MiddleCenter ? StringAlignment.Center : StringAlignment.Near; }
            set { TextAlign = value == StringAlignment.Far ? ContentAlignment.MiddleRight : value == StringAlignment.Center ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft; }
        }
    }

    /// <summary>
    /// ColorTable and Style are only stored, and the control draws as a standard WinForms button.
    /// </summary>
    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A plain GroupBox: CanvasColor and the styles are only stored, so none of DotNetBar's panel
    /// styling is drawn.
    /// </summary>
    public class GroupPanel : GroupBox
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
    }

    public class Line : Control
    {
        public bool VerticalLine { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (VerticalLine) e.Graphics.DrawLine(SystemPens.ControlDark, Width / 2, 2, Width / 2, Height - 2);
            else e.Graphics.DrawLine(SystemPens.ControlDark, 2, Height / 2, Width - 2, Height / 2);
        }
    }

    /// <summary>A ring that fills with Value (0 to 100), with the percentage in its middle.</summary>
    public class CircularProgress : Control
    {
        private int value;

        public CircularProgress() { DoubleBuffered = true; }

        public int Value { get { return value; } set { this.value = Math.Max(0, Math.Min(100, value)); Invalidate(); } }
        public Color ProgressColor { get; set; } = Color.DarkBlue;
        public bool ProgressTextVisible { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int d = Math.Min(Width, Height) - 6;
            var r = new Rectangle((Width - d) / 2, (Height - d) / 2, d, d);
            using (var back = new Pen(Color.LightGray, 4)) e.Graphics.DrawEllipse(back, r);
            using (var pen = new Pen(ProgressColor, 4)) e.Graphics.DrawArc(pen, r, -90, 360 * value / 100f);
            if (ProgressTextVisible)
                TextRenderer.DrawText(e.Graphics, value + "%", Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}

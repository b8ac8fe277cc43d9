// Stand-in for DevComponents DotNetBar (not served by NuGet): ribbon items. Each item is shown by
// one WinForms ToolStrip item; sub-items drop down from it, and a click raises Click and runs the
// item's Command.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public interface ICommandSource
    {
        Command Command { get; set; }
        object CommandParameter { get; set; }
    }

    /// <summary>A command shared by items; executing it raises Executed with the item as sender.</summary>
    public class Command : Component
    {
        public Command(IContainer container) { container.Add(this); }

        public event EventHandler Executed;

        public bool Checked { get; set; }

        public string Name { get; set; }

        public void Execute(ICommandSource source) { Executed?.Invoke(source, EventArgs.Empty); }
    }

    /// <summary>Items that add their views to a container as they are added.</summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        private readonly Action<BaseItem> added;

        public SubItemsCollection(Action<BaseItem> added) { this.added = added; }

        public void AddRange(BaseItem[] items) { foreach (BaseItem item in items) Add(item); }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            item.Parent = this;
            added(item);
        }
    }

    public class BaseItem : Component, ICommandSource
    {
        public BaseItem()
        {
            View = CreateView();
            View.Click += (s, e) => OnClick();
            SubItems = new SubItemsCollection(AddSubItem);
        }

        /// <summary>The ToolStrip item that shows this item.</summary>
        public ToolStripItem View { get; }

        internal SubItemsCollection Parent { get; set; }

        public event EventHandler Click;

        public string Name { get { return View.Name; } set { View.Name = value; } }

        public virtual string Text { get { return View.Text; } set { View.Text = value; } }

        public bool Visible { get { return View.Available; } set { View.Available = value; } }

        public bool Enabled { get { return View.Enabled; } set { View.Enabled = value; } }

        public SubItemsCollection SubItems { get; }

        public Command Command { get; set; }

        public object CommandParameter { get; set; }

        /// <summary>
        /// KeyTips and BeginGroup are only stored here, so no key tip shows on Alt and no separator
        /// is drawn before the item, unlike DotNetBar.
        /// </summary>
        public string KeyTips { get; set; }

        public bool BeginGroup { get; set; }

        public bool GlobalItem { get; set; }

        public bool CanCustomize { get; set; }

        public eItemAlignment ItemAlignment
        {
            get { return View.Alignment == ToolStripItemAlignment.Right ? eItemAlignment.Far : eItemAlignment.Near; }
            set { View.Alignment = value == eItemAlignment.Far ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left; }
        }

        protected virtual ToolStripItem CreateView() { return new ToolStripMenuItem(); }

        protected virtual void AddSubItem(BaseItem item)
        {
            ((ToolStripMenuItem)View).DropDownItems.Add(item.View);
        }

        /// <summary>Raises Click, then runs the Command with this item as its source.</summary>
        public virtual void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            if (Command != null) Command.Execute(this);
        }
    }

    public class ButtonItem : BaseItem
    {
        private bool isChecked;
        private eImagePosition imagePosition;

        public ButtonItem()
        {
            ((ToolStripMenuItem)View).DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }

        public Image Image { get { return View.Image; } set { View.Image = value; } }

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; ((ToolStripMenuItem)View).Checked = value; }
        }

        /// <summary>Items of one option group in the same container check one at a time.</summary>
        public string OptionGroup { get; set; }

        public eImagePosition ImagePosition
        {
            get { return imagePosition; }
            set { imagePosition = value; View.TextImageRelation = value == eImagePosition.Top ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText; }
        }

        /// <summary>
        /// These layout and look settings are only stored, so the button keeps the plain ToolStrip
        /// size and colours, whereas DotNetBar sizes, pads and colours the button by them.
        /// </summary>
        public eButtonStyle ButtonStyle { get; set; }
        public Size FixedSize { get; set; }
        public Size ImageFixedSize { get; set; }
        public int ImagePaddingVertical { get; set; }
        public int ImagePaddingHorizontal { get; set; }
        public int SubItemsExpandWidth { get; set; }
        public eButtonColor ColorTable { get; set; }
        public bool Stretch { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        public bool ShowSubItems { get; set; } = true;

        public override void OnClick()
        {
            if (!string.IsNullOrEmpty(OptionGroup) && Parent != null)
            {
                foreach (ButtonItem other in Parent.OfType<ButtonItem>().Where(b => b.OptionGroup == OptionGroup))
                    other.Checked = other == this;
            }
            base.OnClick();
        }
    }

    /// <summary>The application button; a click shows its backstage over the form.</summary>
    public class ApplicationButton : ButtonItem
    {
        private SuperTabControl backstageTab;

        public SuperTabControl BackstageTab
        {
            get { return backstageTab; }
            set { backstageTab = value; if (value != null) value.Visible = false; }
        }

        public bool BackstageTabEnabled { get; set; } = true;

        public override void OnClick()
        {
            base.OnClick();
            if (backstageTab != null && BackstageTabEnabled)
            {
                backstageTab.Visible = true;
                backstageTab.BringToFront();
            }
        }
    }

    /// <summary>A ribbon tab; a click shows its panel in the ribbon.</summary>
    public class RibbonTabItem : ButtonItem
    {
        public RibbonPanel Panel { get; set; }
    }

    public class SuperTabItem : ButtonItem
    {
        public Control AttachedControl { get; set; }
    }

    public class QatCustomizeItem : BaseItem
    {
    }

    /// <summary>An on/off switch; a click toggles Value and runs its Command.</summary>
    public class SwitchButtonItem : BaseItem
    {
        private bool value;

        public event EventHandler ValueChanged;

        public bool Value
        {
            get { return value; }
            set
            {
                this.value = value;
                ((ToolStripMenuItem)View).Checked = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// These are only stored, and the item is drawn as a checkable menu item, not as the
        /// sliding on/off switch DotNetBar paints.
        /// </summary>
        public int ButtonHeight { get; set; }
        public int ButtonWidth { get; set; }
        public int SwitchWidth { get; set; }
        public Color SwitchBackColor { get; set; }
        public Spacing Margin { get; } = new Spacing();

        public override void OnClick()
        {
            Value = !Value;
            base.OnClick();
        }
    }

    /// <summary>Lays its sub-items out in a row or a column of its own.</summary>
    public class ItemContainer : BaseItem
    {
        private ToolStrip strip;

        /// <summary>
        /// Stored only; the container paints with the system ToolStrip renderer instead of these
        /// styles.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleMouseOverStyle { get; } = new ElementStyle();
        public int ItemSpacing { get; set; }

        public eOrientation LayoutOrientation
        {
            get { return strip.LayoutStyle == ToolStripLayoutStyle.VerticalStackWithOverflow ? eOrientation.Vertical : eOrientation.Horizontal; }
            set { strip.LayoutStyle = value == eOrientation.Vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow; }
        }

        protected override ToolStripItem CreateView()
        {
            strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, RenderMode = ToolStripRenderMode.System };
            var host = new ToolStripControlHost(strip) { AutoSize = false };
            strip.Layout += (s, e) => host.Size = strip.PreferredSize;
            return host;
        }

        protected override void AddSubItem(BaseItem item)
        {
            strip.Items.Add(item.View);
        }
    }

    /// <summary>Hosts a control among the items.</summary>
    public class ControlContainerItem : BaseItem
    {
        private Panel host;
        private Control control;

        public Control Control
        {
            get { return control; }
            set
            {
                control = value;
                host.Controls.Clear();
                if (value == null) return;
                value.Location = Point.Empty;
                host.Size = value.Size;
                host.Controls.Add(value);
                View.Size = value.Size;
            }
        }

        public bool AllowItemResize { get; set; }
        public eMenuVisibility MenuVisibility { get; set; }

        protected override ToolStripItem CreateView()
        {
            host = new Panel();
            return new ToolStripControlHost(host) { AutoSize = false };
        }
    }

    public class ColorPreviewEventArgs : EventArgs
    {
        public ColorPreviewEventArgs(Color color) { Color = color; }

        public Color Color { get; private set; }
    }

    public delegate void ColorPreviewEventHandler(object sender, ColorPreviewEventArgs e);

    /// <summary>
    /// A drop-down of colours: pointing at one raises ColorPreview, choosing one sets SelectedColor;
    /// opening and closing raise ExpandChange.
    /// </summary>
    public class ColorPickerDropDown : ButtonItem
    {
        /// <summary>
        /// A fixed list of ten colours in a menu, where DotNetBar's picker offers a grid of theme
        /// and standard colours.
        /// </summary>
        private static readonly Color[] Colors =
        {
            Color.Firebrick, Color.OrangeRed, Color.Goldenrod, Color.ForestGreen, Color.Teal,
            Color.SteelBlue, Color.RoyalBlue, Color.Indigo, Color.Purple, Color.SlateGray
        };

        private Color selectedColor;

        public ColorPickerDropDown()
        {
            var menu = (ToolStripMenuItem)View;
            foreach (Color color in Colors)
            {
                var bitmap = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bitmap)) g.Clear(color);
                var swatch = new ToolStripMenuItem(color.Name, bitmap) { Tag = color };
                swatch.MouseEnter += (s, e) => ColorPreview?.Invoke(this, new ColorPreviewEventArgs((Color)swatch.Tag));
                menu.DropDownItems.Add(swatch);
            }
            // Raised before the drop-down closes, so the choice is known when ExpandChange reports the close.
            menu.DropDownItemClicked += (s, e) => SelectedColor = (Color)e.ClickedItem.Tag;
            menu.DropDownOpened += (s, e) => SetExpanded(true);
            menu.DropDownClosed += (s, e) => SetExpanded(false);
        }

        public event EventHandler SelectedColorChanged;

        public event ColorPreviewEventHandler ColorPreview;

        public event EventHandler ExpandChange;

        public bool Expanded { get; private set; }

        public Color SelectedColor
        {
            get { return selectedColor; }
            set { selectedColor = value; SelectedColorChanged?.Invoke(this, EventArgs.Empty); }
        }

        private void SetExpanded(bool value)
        {
            Expanded = value;
            ExpandChange?.Invoke(this, EventArgs.Empty);
        }
    }
}

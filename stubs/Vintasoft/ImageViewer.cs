// Stand-in for the imaging SDK's viewer control and visual tools (Vintasoft, not served by
// NuGet). The viewer paints the focused page by its size mode or zoom, scrolls, and hands mouse
// input to its visual tool.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Vintasoft.Imaging.UI.VisualTools;

namespace Vintasoft.Imaging.UI
{
    public enum ImageSizeMode { Normal, PixelToPixel, BestFit, FitToWidth, Zoom }

    public class ImageViewer : ScrollableControl
    {
        private int focusedIndex = -1;
        private float zoom = 100;
        private ImageSizeMode sizeMode = ImageSizeMode.BestFit;
        private VisualTool visualTool;

        public ImageViewer()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = Color.Gray;
            Images.Changed += (s, e) =>
            {
                focusedIndex = Math.Min(Math.Max(focusedIndex, 0), Images.Count - 1);
                FocusedIndexChanged?.Invoke(this, EventArgs.Empty);
                UpdateZoom();
            };
        }

        public event EventHandler FocusedIndexChanged;

        public event EventHandler ZoomChanged;

        public ImageCollection Images { get; } = new ImageCollection();

        public int FocusedIndex
        {
            get { return focusedIndex; }
            set
            {
                if (value < Math.Min(0, Images.Count - 1) || value >= Images.Count || value == focusedIndex) return;
                focusedIndex = value;
                FocusedIndexChanged?.Invoke(this, EventArgs.Empty);
                UpdateZoom();
            }
        }

        /// <summary>The focused page, or null.</summary>
        public VintasoftImage Image { get { return focusedIndex >= 0 ? Images[focusedIndex] : null; } }

        public ImageSizeMode SizeMode
        {
            get { return sizeMode; }
            set { sizeMode = value; UpdateZoom(); }
        }

        /// <summary>The zoom in percent the page is shown at; setting it switches to the Zoom mode.</summary>
        public float Zoom
        {
            get { return zoom; }
            set { zoom = Math.Max(1, value); SizeMode = ImageSizeMode.Zoom; }
        }

        public VisualTool VisualTool
        {
            get { return visualTool; }
            set
            {
                if (visualTool != null) visualTool.ImageViewer = null;
                visualTool = value;
                if (visualTool != null) visualTool.ImageViewer = this;
                Invalidate();
            }
        }

        /// <summary>Where the focused page's pixel rectangle lies in client coordinates.</summary>
        public RectangleF GetImageBounds()
        {
            if (Image == null) return RectangleF.Empty;
            float s = zoom / 100f, w = Image.Width * s, h = Image.Height * s;
            Point p = AutoScrollPosition;
            return new RectangleF(p.X + Math.Max(0, (ClientSize.Width - w) / 2), p.Y + Math.Max(0, (ClientSize.Height - h) / 2), w, h);
        }

        public PointF PointToImage(Point client)
        {
            RectangleF r = GetImageBounds();
            float s = zoom / 100f;
            return new PointF((client.X - r.X) / s, (client.Y - r.Y) / s);
        }

        private void UpdateZoom()
        {
            float old = zoom;
            if (Image != null)
            {
                Size c = ClientSize;
                if (sizeMode == ImageSizeMode.PixelToPixel || sizeMode == ImageSizeMode.Normal) zoom = 100;
                else if (sizeMode == ImageSizeMode.BestFit) zoom = 100f * Math.Min((float)c.Width / Image.Width, (float)c.Height / Image.Height);
                else if (sizeMode == ImageSizeMode.FitToWidth) zoom = 100f * c.Width / Image.Width;
                zoom = Math.Max(1, zoom);
                AutoScrollMinSize = new Size((int)(Image.Width * zoom / 100), (int)(Image.Height * zoom / 100));
            }
            else
            {
                AutoScrollMinSize = Size.Empty;
            }
            Invalidate();
            if ((int)Math.Round(old) != (int)Math.Round(zoom) || sizeMode == ImageSizeMode.Zoom)
                ZoomChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (sizeMode == ImageSizeMode.BestFit || sizeMode == ImageSizeMode.FitToWidth) UpdateZoom();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Image == null) return;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            RectangleF r = GetImageBounds();
            e.Graphics.DrawImage(Image.Bitmap, r);
            if (visualTool != null)
            {
                GraphicsState state = e.Graphics.Save();
                e.Graphics.TranslateTransform(r.X, r.Y);
                e.Graphics.ScaleTransform(zoom / 100f, zoom / 100f);
                visualTool.Paint(e.Graphics);
                e.Graphics.Restore(state);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); visualTool?.MouseDown(PointToImage(e.Location)); }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left) visualTool?.MouseMove(PointToImage(e.Location));
        }

        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); visualTool?.MouseUp(PointToImage(e.Location)); }
    }
}

namespace Vintasoft.Imaging.UI.VisualTools
{
    /// <summary>A tool that works on the viewer's focused page, in image coordinates.</summary>
    public abstract class VisualTool
    {
        public ImageViewer ImageViewer { get; internal set; }

        protected internal virtual void MouseDown(PointF p) { }
        protected internal virtual void MouseMove(PointF p) { }
        protected internal virtual void MouseUp(PointF p) { }
        protected internal virtual void Paint(Graphics g) { }

        protected void Invalidate() { ImageViewer?.Invalidate(); }

        /// <summary>A pen one screen pixel wide whatever the zoom.</summary>
        protected static Pen SelectionPen(Graphics g)
        {
            return new Pen(Color.Blue, 1f / g.Transform.Elements[0]) { DashStyle = DashStyle.Dash };
        }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(Rectangle rectangle) { Rectangle = rectangle; }

        public Rectangle Rectangle { get; private set; }
    }

    /// <summary>Selects a rectangle of the page by dragging the mouse.</summary>
    public class RectangularSelectionTool : VisualTool
    {
        private PointF start;
        private Rectangle rectangle;

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public Rectangle Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; Invalidate(); SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(value)); }
        }

        protected internal override void MouseDown(PointF p) { start = p; Rectangle = Rectangle.Empty; }

        protected internal override void MouseMove(PointF p)
        {
            Rectangle = Rectangle.Round(RectangleF.FromLTRB(Math.Min(start.X, p.X), Math.Min(start.Y, p.Y), Math.Max(start.X, p.X), Math.Max(start.Y, p.Y)));
        }

        protected internal override void MouseUp(PointF p) { MouseMove(p); }

        protected internal override void Paint(Graphics g)
        {
            if (rectangle.IsEmpty) return;
            using (Pen pen = SelectionPen(g))
                g.DrawRectangle(pen, rectangle);
        }
    }

    /// <summary>A free-form selection: the outline the mouse drew.</summary>
    public class CustomSelection
    {
        public List<PointF> Points { get; } = new List<PointF>();

        public RectangleF GetBoundingBox()
        {
            if (Points.Count == 0) return RectangleF.Empty;
            float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
            foreach (PointF p in Points) { l = Math.Min(l, p.X); t = Math.Min(t, p.Y); r = Math.Max(r, p.X); b = Math.Max(b, p.Y); }
            return RectangleF.FromLTRB(l, t, r, b);
        }
    }

    public class CustomSelectionChangedEventArgs : EventArgs
    {
        public CustomSelectionChangedEventArgs(CustomSelection selection) { Selection = selection; }

        public CustomSelection Selection { get; private set; }
    }

    /// <summary>Selects a free-form region of the page by drawing its outline with the mouse.</summary>
    public class CustomSelectionTool : VisualTool
    {
        private CustomSelection selection;

        public event EventHandler<CustomSelectionChangedEventArgs> SelectionChanged;

        public CustomSelection Selection
        {
            get { return selection; }
            set { selection = value; Invalidate(); }
        }

        protected internal override void MouseDown(PointF p) { Selection = new CustomSelection(); MouseMove(p); }

        protected internal override void MouseMove(PointF p)
        {
            if (selection == null) return;
            selection.Points.Add(p);
            Invalidate();
            SelectionChanged?.Invoke(this, new CustomSelectionChangedEventArgs(selection));
        }

        protected internal override void MouseUp(PointF p) { MouseMove(p); }

        protected internal override void Paint(Graphics g)
        {
            if (selection == null || selection.Points.Count < 2) return;
            using (Pen pen = SelectionPen(g))
                g.DrawPolygon(pen, selection.Points.ToArray());
        }
    }

    /// <summary>Draws an image over the whole focused page.</summary>
    public class OverlayImageTool : VisualTool
    {
        private VintasoftImage image;
        private bool maintainAspectRatio;

        public VintasoftImage Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        public bool MaintainAspectRatio
        {
            get { return maintainAspectRatio; }
            set { maintainAspectRatio = value; Invalidate(); }
        }

        protected internal override void Paint(Graphics g)
        {
            VintasoftImage page = ImageViewer?.Image;
            if (image == null || page == null) return;
            float w = page.Width, h = page.Height;
            if (MaintainAspectRatio)
            {
                float s = Math.Min(w / image.Width, h / image.Height);
                w = image.Width * s;
                h = image.Height * s;
            }
            g.DrawImage(image.Bitmap, (page.Width - w) / 2, (page.Height - h) / 2, w, h);
        }
    }
}

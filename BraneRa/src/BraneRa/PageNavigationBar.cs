using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BraneRa
{
	/// <summary>
	/// The page and zoom bar: first, previous, next and last page buttons around the page display,
	/// and zoom minus and plus buttons around the zoom box.
	/// </summary>
	public class PageNavigationBar : UserControl
	{
		public delegate void FirstPageHandler(object sender, EventArgs e);
		public delegate void PreviousPageHandler(object sender, EventArgs e);
		public delegate void NextPageHandler(object sender, EventArgs e);
		public delegate void LastPageHandler(object sender, EventArgs e);
		public delegate void ZoomSelectHandler(object sender, ZoomSelectArgs e);
		public delegate void ZoomPlusHandler(object sender, EventArgs e);
		public delegate void ZoomMinusHandler(object sender, EventArgs e);

		/// <summary>
		/// The zoom chosen in the zoom box.
		/// </summary>
		public class ZoomSelectArgs : EventArgs
		{
			private readonly int zoom;

			public ZoomSelectArgs(int zoom)
			{
				this.zoom = zoom;
			}

			public int Zoom
			{
				get { return zoom; }
			}
		}

		public event FirstPageHandler FirstPage;
		public event PreviousPageHandler PreviousPage;
		public event NextPageHandler NextPage;
		public event LastPageHandler LastPage;
		public event ZoomSelectHandler ZoomSelect;
		public event ZoomPlusHandler ZoomPlus;
		public event ZoomMinusHandler ZoomMinus;

		private readonly Label pageLabel = new Label { Width = 64, Height = 23, TextAlign = ContentAlignment.MiddleCenter, Name = "pageLabel" };
		private readonly ComboBox zoomBox = new ComboBox { Width = 64, Name = "zoomBox" };
		private int pageIndex;
		private int pageCount;

		public PageNavigationBar()
		{
			FlowLayoutPanel row = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
			row.Controls.Add(NewButton("|<", "firstButton", (s, e) => FirstPage?.Invoke(this, e)));
			row.Controls.Add(NewButton("<", "previousButton", (s, e) => PreviousPage?.Invoke(this, e)));
			row.Controls.Add(pageLabel);
			row.Controls.Add(NewButton(">", "nextButton", (s, e) => NextPage?.Invoke(this, e)));
			row.Controls.Add(NewButton(">|", "lastButton", (s, e) => LastPage?.Invoke(this, e)));
			row.Controls.Add(NewButton("-", "zoomMinusButton", (s, e) => ZoomMinus?.Invoke(this, e)));
			row.Controls.Add(zoomBox);
			row.Controls.Add(NewButton("+", "zoomPlusButton", (s, e) => ZoomPlus?.Invoke(this, e)));
			Controls.Add(row);
			zoomBox.Items.AddRange(new object[] { "25%", "50%", "75%", "100%", "150%", "200%", "400%" });
			zoomBox.SelectionChangeCommitted += (s, e) => SelectZoom(zoomBox.SelectedItem.ToString());
			zoomBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) SelectZoom(zoomBox.Text); };
			UpdatePage();
		}

		private static Button NewButton(string text, string name, EventHandler click)
		{
			Button button = new Button { Text = text, Name = name, Width = 28, Height = 23 };
			button.Click += click;
			return button;
		}

		/// <summary>
		/// Raises ZoomSelect with the zoom the text names; text that names none is ignored.
		/// </summary>
		private void SelectZoom(string text)
		{
			int zoom;
			if (int.TryParse(text.Trim().TrimEnd('%'), NumberStyles.Integer, CultureInfo.InvariantCulture, out zoom) && zoom > 0)
				ZoomSelect?.Invoke(this, new ZoomSelectArgs(zoom));
		}

		private void UpdatePage()
		{
			pageLabel.Text = (pageCount > 0 ? pageIndex + 1 : 0) + " / " + pageCount;
		}

		/// <summary>
		/// Shows the page (zero-based) and the page count.
		/// </summary>
		public void SetPage(int index, int count)
		{
			pageIndex = index;
			pageCount = count;
			UpdatePage();
		}

		/// <summary>
		/// Shows the zoom in percent.
		/// </summary>
		public void SetZoom(int zoom)
		{
			zoomBox.Text = zoom.ToString(CultureInfo.InvariantCulture) + "%";
		}

		/// <summary>
		/// Sets the starting page index.
		/// </summary>
		public void SetPageIndex(int index)
		{
			SetPage(index, pageCount);
		}

		/// <summary>
		/// Sets the starting page count.
		/// </summary>
		public void SetPageCount(int count)
		{
			SetPage(pageIndex, count);
		}
	}
}

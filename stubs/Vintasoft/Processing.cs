// Stand-in for the imaging SDK's document processing commands (Vintasoft, not served by NuGet):
// deskew, border clear and border removal, done on the page's pixels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Vintasoft.Imaging.ImageProcessing.Document
{
    /// <summary>Dark-pixel map of a page (a pixel is dark below half brightness).</summary>
    internal sealed class DarkMap
    {
        public readonly int Width, Height;
        public readonly bool[] Dark;

        public DarkMap(Bitmap bitmap)
        {
            Width = bitmap.Width;
            Height = bitmap.Height;
            Dark = new bool[Width * Height];
            BitmapData bd = bitmap.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            var row = new byte[bd.Stride];
            for (int y = 0; y < Height; y++)
            {
                Marshal.Copy(bd.Scan0 + y * bd.Stride, row, 0, row.Length);
                for (int x = 0; x < Width; x++)
                    Dark[y * Width + x] = row[x * 3] + row[x * 3 + 1] + row[x * 3 + 2] < 384;
            }
            bitmap.UnlockBits(bd);
        }

        public int CountRow(int y) { int n = 0; for (int x = 0; x < Width; x++) if (Dark[y * Width + x]) n++; return n; }

        public int CountColumn(int x) { int n = 0; for (int y = 0; y < Height; y++) if (Dark[y * Width + x]) n++; return n; }

        /// <summary>The thickness of the dark frame on each side: left, top, right, bottom.</summary>
        public int[] Border()
        {
            int l = 0, t = 0, r = 0, b = 0;
            while (l < Width / 2 && CountColumn(l) * 2 > Height) l++;
            while (r < Width / 2 && CountColumn(Width - 1 - r) * 2 > Height) r++;
            while (t < Height / 2 && CountRow(t) * 2 > Width) t++;
            while (b < Height / 2 && CountRow(Height - 1 - b) * 2 > Width) b++;
            return new[] { l, t, r, b };
        }
    }

    /// <summary>Finds the angle whose projection lines up the dark pixels best and rotates it away.</summary>
    public class DeskewCommand
    {
        public float MaxAngle { get; set; } = 15;

        /// <summary>The page's skew in degrees (positive: clockwise).</summary>
        public static double GetSkewAngle(VintasoftImage image, double maxAngle = 15)
        {
            var map = new DarkMap(image.Bitmap);
            var points = new List<Point>();
            int step = Math.Max(1, (int)Math.Sqrt(map.Width * (double)map.Height / 200000));
            for (int y = 0; y < map.Height; y += step)
                for (int x = 0; x < map.Width; x += step)
                    if (map.Dark[y * map.Width + x]) points.Add(new Point(x, y));
            double best = 0, bestScore = -1;
            int diag = (int)Math.Sqrt(map.Width * (double)map.Width + map.Height * (double)map.Height) + 2;
            var bins = new int[2 * diag];
            for (double a = -maxAngle; a <= maxAngle; a += 0.2)
            {
                double rad = a * Math.PI / 180, sin = Math.Sin(rad), cos = Math.Cos(rad);
                Array.Clear(bins, 0, bins.Length);
                foreach (Point p in points)
                    bins[diag + (int)Math.Round(p.Y * cos - p.X * sin)]++;
                double score = 0;
                foreach (int n in bins) score += (double)n * n;
                if (score > bestScore + 1e-9) { bestScore = score; best = a; }
            }
            return best;
        }

        public void ExecuteInPlace(VintasoftImage image)
        {
            double angle = GetSkewAngle(image, MaxAngle);
            if (Math.Abs(angle) < 0.1) return;
            Bitmap src = image.Bitmap;
            var dst = new Bitmap(src.Width, src.Height, PixelFormat.Format24bppRgb);
            dst.SetResolution(src.HorizontalResolution, src.VerticalResolution);
            using (Graphics g = Graphics.FromImage(dst))
            {
                g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                g.TranslateTransform(src.Width / 2f, src.Height / 2f);
                g.RotateTransform((float)-angle);
                g.TranslateTransform(-src.Width / 2f, -src.Height / 2f);
                g.DrawImage(src, 0, 0, src.Width, src.Height);
            }
            image.Bitmap = dst;
            src.Dispose();
        }
    }

    /// <summary>Paints the page's dark frame white.</summary>
    public class BorderClearCommand
    {
        public void ExecuteInPlace(VintasoftImage image)
        {
            int[] b = new DarkMap(image.Bitmap).Border();
            int w = image.Width, h = image.Height;
            using (Graphics g = Graphics.FromImage(image.Bitmap))
            {
                g.FillRectangle(Brushes.White, 0, 0, b[0], h);
                g.FillRectangle(Brushes.White, 0, 0, w, b[1]);
                g.FillRectangle(Brushes.White, w - b[2], 0, b[2], h);
                g.FillRectangle(Brushes.White, 0, h - b[3], w, b[3]);
            }
        }
    }

    /// <summary>Cuts the page's dark frame off.</summary>
    public class BorderRemovalCommand
    {
        public void ExecuteInPlace(VintasoftImage image)
        {
            int[] b = new DarkMap(image.Bitmap).Border();
            if (b[0] + b[1] + b[2] + b[3] == 0) return;
            Bitmap src = image.Bitmap;
            var area = Rectangle.FromLTRB(b[0], b[1], src.Width - b[2], src.Height - b[3]);
            image.Bitmap = src.Clone(area, PixelFormat.Format24bppRgb);
            src.Dispose();
        }
    }
}

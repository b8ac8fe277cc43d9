// Stand-in for the imaging SDK's encoders (Vintasoft, not served by NuGet): PDF through
// PDFsharp, multipage TIFF through LibTiff.NET, JPEG and PNG through System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BitMiracle.LibTiff.Classic;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Vintasoft.Imaging.Codecs.ImageFiles.Tiff;

namespace Vintasoft.Imaging.Codecs.Encoders
{
    public abstract class EncoderBase
    {
        /// <summary>
        /// Kept for the callers; pages are held in memory here, so there is no other source to
        /// switch them to after saving.
        /// </summary>
        public bool SaveAndSwitchSource { get; set; }

        public abstract void SaveImage(VintasoftImage image, Stream stream);
    }

    public abstract class MultipageEncoderBase : EncoderBase
    {
        public event EventHandler<ImageSavingEventArgs> ImageSaving;

        public event EventHandler<ImageEventArgs> ImageSaved;

        public event EventHandler<ImageEventArgs> ImageSavingFinished;

        public override void SaveImage(VintasoftImage image, Stream stream)
        {
            var single = new ImageCollection();
            single.AddRange(new[] { image });
            SaveImages(single, stream);
        }

        /// <summary>Writes every page that no ImageSaving handler cancels, then the document.</summary>
        public void SaveImages(ImageCollection images, Stream stream)
        {
            BeginDocument();
            for (int i = 0; i < images.Count; i++)
            {
                var e = new ImageSavingEventArgs(images[i]);
                ImageSaving?.Invoke(this, e);
                if (!e.Cancel)
                {
                    AddPage(images[i]);
                    ImageSaved?.Invoke(this, new ImageEventArgs(images[i]));
                }
                images.OnSavingProgress(100, (i + 1) * 100 / images.Count);
            }
            EndDocument(stream);
            if (images.Count > 0)
                ImageSavingFinished?.Invoke(this, new ImageEventArgs(images[images.Count - 1]));
        }

        protected abstract void BeginDocument();

        protected abstract void AddPage(VintasoftImage image);

        protected abstract void EndDocument(Stream stream);
    }

    public enum PdfImageCompression { Jpeg, CcittFax }

    public class PdfEncoderSettings
    {
        public string DocumentProducer { get; set; }
        public string DocumentCreator { get; set; }
        /// <summary>Kept for the callers; no PDF/A output intent is written.</summary>
        public string PdfADefaultRgbIccProfileFilename { get; set; }
        /// <summary>Kept for the callers; PDF/A conformance is not enforced.</summary>
        public Vintasoft.Imaging.Pdf.PdfDocumentConformance Conformance { get; set; }
        /// <summary>How the next page is stored: JPEG, or lossless for CcittFax.</summary>
        public PdfImageCompression Compression { get; set; }
    }

    public class PdfEncoder : MultipageEncoderBase
    {
        private PdfDocument document;

        public PdfEncoderSettings Settings { get; } = new PdfEncoderSettings();

        public Vintasoft.Imaging.Pdf.PdfFormat DocumentFormat { get; set; }

        protected override void BeginDocument()
        {
            document = new PdfDocument();
            document.Info.Creator = Settings.DocumentCreator ?? "";
        }

        protected override void AddPage(VintasoftImage image)
        {
            var ms = new MemoryStream();
            image.Bitmap.Save(ms, Settings.Compression == PdfImageCompression.Jpeg ? ImageFormat.Jpeg : ImageFormat.Png);
            ms.Position = 0;
            PdfPage page = document.AddPage();
            page.Width = XUnit.FromPoint(image.Width * 72.0 / image.Bitmap.HorizontalResolution);
            page.Height = XUnit.FromPoint(image.Height * 72.0 / image.Bitmap.VerticalResolution);
            using (XGraphics g = XGraphics.FromPdfPage(page))
            using (XImage x = XImage.FromStream(ms))
                g.DrawImage(x, 0, 0, page.Width.Point, page.Height.Point);
        }

        protected override void EndDocument(Stream stream)
        {
            if (!string.IsNullOrEmpty(Settings.DocumentProducer))
                document.Info.Elements.SetString("/Producer", Settings.DocumentProducer);
            document.Save(stream, false);
        }
    }

    public class TiffEncoderSettings
    {
        /// <summary>How the next page is stored; CcittGroup4 writes it as black and white.</summary>
        public TiffCompression Compression { get; set; } = TiffCompression.Lzw;
    }

    public class TiffEncoder : MultipageEncoderBase
    {
        private MemoryStream buffer;
        private BitMiracle.LibTiff.Classic.Tiff tif;

        public TiffEncoderSettings Settings { get; } = new TiffEncoderSettings();

        protected override void BeginDocument()
        {
            buffer = new MemoryStream();
            tif = BitMiracle.LibTiff.Classic.Tiff.ClientOpen("out", "w", buffer, new TiffStream());
        }

        protected override void AddPage(VintasoftImage image)
        {
            int w = image.Width, h = image.Height;
            bool bilevel = Settings.Compression == TiffCompression.CcittGroup4;
            tif.SetField(TiffTag.IMAGEWIDTH, w);
            tif.SetField(TiffTag.IMAGELENGTH, h);
            tif.SetField(TiffTag.SAMPLESPERPIXEL, bilevel ? 1 : 3);
            tif.SetField(TiffTag.BITSPERSAMPLE, bilevel ? 1 : 8);
            tif.SetField(TiffTag.PHOTOMETRIC, bilevel ? Photometric.MINISWHITE : Photometric.RGB);
            tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
            tif.SetField(TiffTag.ROWSPERSTRIP, h);
            tif.SetField(TiffTag.XRESOLUTION, image.Bitmap.HorizontalResolution);
            tif.SetField(TiffTag.YRESOLUTION, image.Bitmap.VerticalResolution);
            tif.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
            tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
            tif.SetField(TiffTag.COMPRESSION, bilevel ? Compression.CCITTFAX4
                : Settings.Compression == TiffCompression.Jpeg ? Compression.JPEG : Compression.LZW);
            BitmapData bd = image.Bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            var row = new byte[bd.Stride];
            var line = new byte[bilevel ? (w + 7) / 8 : w * 3];
            for (int y = 0; y < h; y++)
            {
                System.Runtime.InteropServices.Marshal.Copy(bd.Scan0 + y * bd.Stride, row, 0, row.Length);
                Array.Clear(line, 0, line.Length);
                for (int x = 0; x < w; x++)
                {
                    byte b = row[x * 3], g = row[x * 3 + 1], r = row[x * 3 + 2];
                    if (!bilevel) { line[x * 3] = r; line[x * 3 + 1] = g; line[x * 3 + 2] = b; }
                    else if (r + g + b < 384) line[x >> 3] |= (byte)(0x80 >> (x & 7));
                }
                tif.WriteScanline(line, y);
            }
            image.Bitmap.UnlockBits(bd);
            tif.WriteDirectory();
        }

        protected override void EndDocument(Stream stream)
        {
            tif.Dispose();
            byte[] data = buffer.ToArray();
            stream.Write(data, 0, data.Length);
        }
    }

    public class JpegEncoder : EncoderBase
    {
        public override void SaveImage(VintasoftImage image, Stream stream)
        {
            image.Bitmap.Save(stream, ImageFormat.Jpeg);
        }
    }

    public class PngEncoderSettings
    {
        /// <summary>Kept for the callers; System.Drawing chooses the PNG compression itself.</summary>
        public int CompressionLevel { get; set; }
    }

    public class PngEncoder : EncoderBase
    {
        public PngEncoderSettings Settings { get; } = new PngEncoderSettings();

        public override void SaveImage(VintasoftImage image, Stream stream)
        {
            image.Bitmap.Save(stream, ImageFormat.Png);
        }
    }
}

namespace Vintasoft.Imaging.Codecs.ImageFiles.Tiff
{
    public enum TiffCompression { Lzw, Jpeg, CcittGroup4 }
}

namespace Vintasoft.Imaging.Pdf
{
    public enum PdfDocumentConformance { Undefined, PdfA_1b }

    public enum PdfFormat { Pdf_14, Pdf_17 }
}

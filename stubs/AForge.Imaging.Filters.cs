// Stand-in for AForge.NET 1.x, namespace AForge.Imaging.Filters, which no package registry serves.
// It has only the types and members the program calls: IFilter, BrightnessCorrection,
// ContrastCorrection and GammaCorrection (double-valued AdjustValue, Factor and Gamma, as in the
// 1.x API), Crop, and BaseRotateFilter (with KeepSize) with RotateNearestNeighbor, RotateBilinear
// and RotateBicubic. The pixel work is done here on System.Drawing bitmaps through LockBits.
// 24 bpp RGB and 32 bpp (A)RGB pictures are filtered in their own format; any other format is
// first drawn into a 32 bpp ARGB bitmap.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace AForge.Imaging.Filters
{
    /// <summary>
    /// A filter that makes a new bitmap from a source bitmap, leaving the source as it is.
    /// </summary>
    public interface IFilter
    {
        Bitmap Apply(Bitmap image);
    }

    /// <summary>
    /// Changes brightness by adding AdjustValue * 255 to every colour channel.
    /// </summary>
    public class BrightnessCorrection : IFilter
    {
        private double m_adjustValue;

        /// <summary>
        /// Brightness change in the range -1 to 1; values outside are clipped.
        /// </summary>
        public double AdjustValue
        {
            get { return m_adjustValue; }
            set { m_adjustValue = Math.Max(-1.0, Math.Min(1.0, value)); }
        }

        public Bitmap Apply(Bitmap image)
        {
            byte[] table = new byte[256];
            int shift = (int)Math.Round(m_adjustValue * 255.0);
            for (int i = 0; i < 256; i++)
            {
                table[i] = PixelBuffer.Clip(i + shift);
            }
            return PixelBuffer.ApplyTable(image, table);
        }
    }

    /// <summary>
    /// Changes contrast by stretching every colour channel about the middle grey by Factor;
    /// a factor above 1 raises contrast, below 1 lowers it.
    /// </summary>
    public class ContrastCorrection : IFilter
    {
        private double m_factor = 1.0;

        public double Factor
        {
            get { return m_factor; }
            set { m_factor = Math.Max(0.0, value); }
        }

        public Bitmap Apply(Bitmap image)
        {
            byte[] table = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                table[i] = PixelBuffer.Clip((int)Math.Round((i - 127.5) * m_factor + 127.5));
            }
            return PixelBuffer.ApplyTable(image, table);
        }
    }

    /// <summary>
    /// Gamma correction of every colour channel: out = 255 * (in / 255) ^ (1 / Gamma).
    /// </summary>
    public class GammaCorrection : IFilter
    {
        private double m_gamma = 1.0;

        /// <summary>
        /// Gamma in the range 0.1 to 5; values outside are clipped.
        /// </summary>
        public double Gamma
        {
            get { return m_gamma; }
            set { m_gamma = Math.Max(0.1, Math.Min(5.0, value)); }
        }

        public Bitmap Apply(Bitmap image)
        {
            byte[] table = new byte[256];
            double power = 1.0 / m_gamma;
            for (int i = 0; i < 256; i++)
            {
                table[i] = PixelBuffer.Clip((int)Math.Round(255.0 * Math.Pow(i / 255.0, power)));
            }
            return PixelBuffer.ApplyTable(image, table);
        }
    }

    /// <summary>
    /// Cuts the given rectangle out of the picture. The rectangle is first limited to the
    /// picture; an empty result gives an ArgumentException.
    /// </summary>
    public class Crop : IFilter
    {
        private Rectangle m_rect;

        public Crop(Rectangle rect)
        {
            m_rect = rect;
        }

        public Bitmap Apply(Bitmap image)
        {
            PixelBuffer source = new PixelBuffer(image);
            Rectangle rect = Rectangle.Intersect(m_rect, new Rectangle(0, 0, source.Width, source.Height));
            PixelBuffer result = source.CreateEmpty(rect.Width, rect.Height);
            int rowLength = rect.Width * source.BytesPerPixel;
            for (int y = 0; y < rect.Height; y++)
            {
                Buffer.BlockCopy(source.Data, (rect.Y + y) * source.Stride + rect.X * source.BytesPerPixel,
                    result.Data, y * result.Stride, rowLength);
            }
            return result.ToBitmap();
        }
    }

    /// <summary>
    /// Base of the rotate filters: turns the picture by an angle in degrees, positive
    /// counter-clockwise, about its centre. The result is just large enough to hold the whole
    /// turned picture, or of the source's size with KeepSize (the turned picture centred and cut
    /// off); the corners that no source pixel covers are black.
    /// </summary>
    public abstract class BaseRotateFilter : IFilter
    {
        protected double angle;

        protected BaseRotateFilter(double angle)
        {
            this.angle = angle;
        }

        public bool KeepSize { get; set; }

        public Bitmap Apply(Bitmap image)
        {
            PixelBuffer source = new PixelBuffer(image);
            double radians = -angle * Math.PI / 180.0;
            double cos = snap(Math.Cos(radians));
            double sin = snap(Math.Sin(radians));
            int width = KeepSize ? source.Width : (int)Math.Round(Math.Abs(source.Width * cos) + Math.Abs(source.Height * sin));
            int height = KeepSize ? source.Height : (int)Math.Round(Math.Abs(source.Width * sin) + Math.Abs(source.Height * cos));
            PixelBuffer result = source.CreateEmpty(width, height);

            double sourceCenterX = (source.Width - 1) / 2.0;
            double sourceCenterY = (source.Height - 1) / 2.0;
            double resultCenterX = (width - 1) / 2.0;
            double resultCenterY = (height - 1) / 2.0;
            int bpp = source.BytesPerPixel;
            for (int y = 0; y < height; y++)
            {
                double dy = y - resultCenterY;
                for (int x = 0; x < width; x++)
                {
                    double dx = x - resultCenterX;
                    // The inverse turn gives the source point that lands on (x, y).
                    double sx = snap(dx * cos + dy * sin + sourceCenterX);
                    double sy = snap(-dx * sin + dy * cos + sourceCenterY);
                    int offset = y * result.Stride + x * bpp;
                    if (sx < 0 || sy < 0 || sx > source.Width - 1 || sy > source.Height - 1)
                    {
                        // Black; opaque when the picture has an alpha channel.
                        if (bpp == 4)
                        {
                            result.Data[offset + 3] = 255;
                        }
                        continue;
                    }
                    for (int c = 0; c < bpp; c++)
                    {
                        result.Data[offset + c] = sample(source, sx, sy, c);
                    }
                }
            }
            return result.ToBitmap();
        }

        /// <summary>
        /// Gives channel c of the source at a point inside it.
        /// </summary>
        internal abstract byte sample(PixelBuffer source, double x, double y, int c);

        /// <summary>
        /// Rounds away the floating point noise of sine and cosine, so a quarter turn maps every
        /// pixel exactly.
        /// </summary>
        private static double snap(double value)
        {
            double rounded = Math.Round(value);
            return Math.Abs(value - rounded) < 1e-9 ? rounded : value;
        }
    }

    /// <summary>
    /// Rotation that takes the nearest source pixel.
    /// </summary>
    public class RotateNearestNeighbor : BaseRotateFilter
    {
        public RotateNearestNeighbor(double angle)
            : base(angle)
        {
        }

        internal override byte sample(PixelBuffer source, double x, double y, int c)
        {
            return source.Get((int)Math.Round(x), (int)Math.Round(y), c);
        }
    }

    /// <summary>
    /// Rotation that blends the four source pixels around the point.
    /// </summary>
    public class RotateBilinear : BaseRotateFilter
    {
        public RotateBilinear(double angle)
            : base(angle)
        {
        }

        internal override byte sample(PixelBuffer source, double x, double y, int c)
        {
            int x0 = (int)Math.Floor(x);
            int y0 = (int)Math.Floor(y);
            double fx = x - x0;
            double fy = y - y0;
            double top = source.Get(x0, y0, c) * (1 - fx) + source.Get(x0 + 1, y0, c) * fx;
            double bottom = source.Get(x0, y0 + 1, c) * (1 - fx) + source.Get(x0 + 1, y0 + 1, c) * fx;
            return PixelBuffer.Clip((int)Math.Round(top * (1 - fy) + bottom * fy));
        }
    }

    /// <summary>
    /// Rotation that blends the sixteen source pixels around the point with the cubic
    /// convolution kernel (a = -0.5).
    /// </summary>
    public class RotateBicubic : BaseRotateFilter
    {
        public RotateBicubic(double angle)
            : base(angle)
        {
        }

        internal override byte sample(PixelBuffer source, double x, double y, int c)
        {
            int x0 = (int)Math.Floor(x);
            int y0 = (int)Math.Floor(y);
            double sum = 0;
            for (int j = -1; j <= 2; j++)
            {
                double wy = kernel(y - (y0 + j));
                if (wy == 0)
                {
                    continue;
                }
                for (int i = -1; i <= 2; i++)
                {
                    double wx = kernel(x - (x0 + i));
                    if (wx != 0)
                    {
                        sum += wx * wy * source.Get(x0 + i, y0 + j, c);
                    }
                }
            }
            return PixelBuffer.Clip((int)Math.Round(sum));
        }

        private static double kernel(double t)
        {
            t = Math.Abs(t);
            if (t <= 1)
            {
                return (1.5 * t - 2.5) * t * t + 1;
            }
            if (t < 2)
            {
                return ((-0.5 * t + 2.5) * t - 4) * t + 2;
            }
            return 0;
        }
    }

    /// <summary>
    /// The pixel bytes of a bitmap (B, G, R and, for 32 bpp, A or unused), read and written
    /// through LockBits.
    /// </summary>
    internal sealed class PixelBuffer
    {
        public int Width;
        public int Height;
        public int Stride;
        public int BytesPerPixel;
        public byte[] Data;
        private PixelFormat m_format;
        private float m_dpiX;
        private float m_dpiY;

        private PixelBuffer()
        {
        }

        public PixelBuffer(Bitmap image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            m_dpiX = image.HorizontalResolution;
            m_dpiY = image.VerticalResolution;
            m_format = image.PixelFormat;
            Bitmap own = image;
            if (m_format != PixelFormat.Format24bppRgb && m_format != PixelFormat.Format32bppRgb
                && m_format != PixelFormat.Format32bppArgb)
            {
                m_format = PixelFormat.Format32bppArgb;
                own = AForge.Imaging.Image.Clone(image, m_format);
            }
            Width = own.Width;
            Height = own.Height;
            BytesPerPixel = m_format == PixelFormat.Format24bppRgb ? 3 : 4;
            BitmapData data = own.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadOnly, m_format);
            try
            {
                Stride = data.Stride;
                Data = new byte[Stride * Height];
                Marshal.Copy(data.Scan0, Data, 0, Data.Length);
            }
            finally
            {
                own.UnlockBits(data);
                if (own != image)
                {
                    own.Dispose();
                }
            }
        }

        /// <summary>
        /// A zeroed buffer of the given size in the same format and resolution.
        /// </summary>
        public PixelBuffer CreateEmpty(int width, int height)
        {
            PixelBuffer result = new PixelBuffer();
            result.Width = width;
            result.Height = height;
            result.BytesPerPixel = BytesPerPixel;
            result.Stride = (width * BytesPerPixel + 3) & ~3;
            result.Data = new byte[result.Stride * height];
            result.m_format = m_format;
            result.m_dpiX = m_dpiX;
            result.m_dpiY = m_dpiY;
            return result;
        }

        /// <summary>
        /// Channel c of pixel (x, y); points outside take the nearest edge pixel.
        /// </summary>
        public byte Get(int x, int y, int c)
        {
            x = Math.Max(0, Math.Min(Width - 1, x));
            y = Math.Max(0, Math.Min(Height - 1, y));
            return Data[y * Stride + x * BytesPerPixel + c];
        }

        public Bitmap ToBitmap()
        {
            Bitmap result = new Bitmap(Width, Height, m_format);
            // Mono gives 0 for the resolution of a bitmap made in memory; that one is not copied.
            if (m_dpiX > 0 && m_dpiY > 0)
            {
                result.SetResolution(m_dpiX, m_dpiY);
            }
            BitmapData data = result.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, m_format);
            try
            {
                for (int y = 0; y < Height; y++)
                {
                    Marshal.Copy(Data, y * Stride, IntPtr.Add(data.Scan0, y * data.Stride), Width * BytesPerPixel);
                }
            }
            finally
            {
                result.UnlockBits(data);
            }
            return result;
        }

        public static byte Clip(int value)
        {
            return (byte)(value < 0 ? 0 : (value > 255 ? 255 : value));
        }

        /// <summary>
        /// Maps every colour byte through the table; the alpha channel is kept.
        /// </summary>
        public static Bitmap ApplyTable(Bitmap image, byte[] table)
        {
            PixelBuffer buffer = new PixelBuffer(image);
            for (int y = 0; y < buffer.Height; y++)
            {
                int offset = y * buffer.Stride;
                for (int x = 0; x < buffer.Width; x++, offset += buffer.BytesPerPixel)
                {
                    buffer.Data[offset] = table[buffer.Data[offset]];
                    buffer.Data[offset + 1] = table[buffer.Data[offset + 1]];
                    buffer.Data[offset + 2] = table[buffer.Data[offset + 2]];
                }
            }
            return buffer.ToBitmap();
        }
    }
}

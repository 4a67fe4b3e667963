using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ImageEditor
{
    public enum GreyscaleMode
    {
        Average,
        Colourimetric,
        ThreeWayDivide
    }

    /// <summary>
    /// Each filter returns a new 32 bpp ARGB bitmap and leaves its input as it was. Alpha is kept
    /// unless the filter says otherwise.
    /// </summary>
    public static class ImageFilters
    {
        public static Bitmap ToGreyscale(Bitmap source, GreyscaleMode mode)
        {
            return Map(source, c =>
            {
                int grey;
                switch (mode)
                {
                    case GreyscaleMode.Average:
                        grey = (c.R + c.G + c.B) / 3;
                        break;
                    case GreyscaleMode.Colourimetric:
                        grey = (int)Math.Round(0.2126 * c.R + 0.7152 * c.G + 0.0722 * c.B);
                        break;
                    default:
                        grey = c.R / 3 + c.G / 3 + c.B / 3;
                        break;
                }
                return Color.FromArgb(c.A, grey, grey, grey);
            });
        }

        /// <summary>
        /// Each pixel becomes the colour scaled by the pixel's brightness, (R + G + B) / 3 / 255.
        /// </summary>
        public static Bitmap ToMonoColour(Bitmap source, Color colour)
        {
            return Map(source, c =>
            {
                double brightness = (c.R + c.G + c.B) / 3.0 / 255;
                return Color.FromArgb(c.A, (int)(colour.R * brightness), (int)(colour.G * brightness), (int)(colour.B * brightness));
            });
        }

        public static Bitmap Invert(Bitmap source)
        {
            return Map(source, c => Color.FromArgb(c.A, 255 - c.R, 255 - c.G, 255 - c.B));
        }

        /// <summary>
        /// Pixels whose R, G and B equal the key's become fully transparent.
        /// </summary>
        public static Bitmap ChromaKey(Bitmap source, Color key)
        {
            return Map(source, c => c.R == key.R && c.G == key.G && c.B == key.B ? Color.FromArgb(0, c.R, c.G, c.B) : c);
        }

        /// <summary>
        /// Luminance (colourimetric weights, 0 to 1) at or below floor gives floorColour, at or above
        /// ceiling gives ceilingColour; pixels between stay as they are.
        /// </summary>
        public static Bitmap FloorCeilingLuminenceSnap(Bitmap source, Color floorColour, Color ceilingColour, float floor, float ceiling)
        {
            return Map(source, c =>
            {
                double luminance = (0.2126 * c.R + 0.7152 * c.G + 0.0722 * c.B) / 255;
                if (luminance <= floor)
                    return Color.FromArgb(c.A, floorColour);
                if (luminance >= ceiling)
                    return Color.FromArgb(c.A, ceilingColour);
                return c;
            });
        }

        private static Bitmap Map(Bitmap source, Func<Color, Color> filter)
        {
            Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);
            Bitmap result = source.Clone(rect, PixelFormat.Format32bppArgb);
            BitmapData data = result.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int[] pixels = new int[result.Width * result.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = filter(Color.FromArgb(pixels[i])).ToArgb();
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            result.UnlockBits(data);
            return result;
        }
    }
}

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Lab5
{
    class ImageResize
    {
        /// <summary>
        /// Изменить размер изображения методом ближайшего соседа.
        /// Реализация метода взята с ресурса https://stackoverflow.com/a/3286000
        /// </summary>
        /// <param name="src">Изображение</param>
        /// <param name="scale">Множитель изменения размера</param>
        public static Bitmap NearsetNeighborMethod(Bitmap src, float scale)
        {
            // Truncation toward zero: scale 0.5 on a 5-pixel-wide image gives a width of 2.
            var dest = new DirectBitmap((int)(src.Width * scale), (int)(src.Height * scale));
            var srcdest = new DirectBitmap(src);
            for (int i = 0; i < dest.Width; i++)
            {
                for (int j = 0; j < dest.Height; j++)
                {
                    // Maps each destination pixel back to the source by dividing by the scale. For
                    // scale 2, destination pixels 4 and 5 both read source pixel 2.
                    int ii = (int)(i / scale);
                    int jj = (int)(j / scale);
                    dest.SetPixel(i, j, srcdest.GetPixel(ii, jj));
                }
            }
            srcdest.Dispose();
            return dest.Bitmap;
        }

        /// <summary>
        /// Изменить размер изображения методом билинейной интерполяции.
        /// </summary>
        /// <param name="src">Изображение</param>
        /// <param name="scale">Множитель изменения размера</param>
        public static Bitmap Bilinear(Bitmap src, double scale)
        {
            // A scale of exactly 1 returns the same Bitmap instance, not a copy.
            if (scale.CompareTo(1) == 0)
            {
                return src;
            }
            int dwidth = (int)(scale * src.Width);
            int dheight = (int)(scale * src.Height);

            Bitmap dest = new Bitmap(dwidth, dheight);
            // Extending the source by 4 pixels in each direction keeps the neighbours i1 + 1 and
            // j1 + 1 within bounds at the right and bottom edges. The original pixels keep their
            // coordinates, so i1 and j1 are computed from the original dimensions.
            src = Scl(src);

            for (int i = 0; i < dest.Width; i++)
            {
                for (int j = 0; j < dest.Height; j++)
                {
                    double x = (i / scale);
                    double y = (j / scale);

                    int i1 = (int)Math.Floor(i / scale);
                    int j1 = (int)Math.Floor(j / scale);

                    // kx and ky are the fractional distances in [0, 1) from the top-left
                    // neighbour. For scale 2 and i = 3, x is 1.5, i1 is 1 and kx is 0.5.
                    double kx = x - i1;
                    double ky = y - j1;

                    Color c1 = src.GetPixel(i1, j1);
                    Color c2 = src.GetPixel(i1 + 1, j1);
                    Color c3 = src.GetPixel(i1 + 1, j1 + 1);
                    Color c4 = src.GetPixel(i1, j1 + 1);

                    // Weights (1-kx)(1-ky), kx(1-ky), (1-kx)ky and kx*ky sum to 1, so each channel
                    // stays within 0..255.
                    int rValue = (int)Math.Round(c1.R * (1 - kx) * (1 - ky)
                        + c2.R * kx * (1 - ky)
                        + c4.R * (1 - kx) * ky
                        + c3.R * kx * ky);

                    int bValue = (int)Math.Round(c1.B * (1 - kx) * (1 - ky)
                        + c2.B * kx * (1 - ky)
                        + c4.B * (1 - kx) * ky
                        + c3.B * kx * ky);

                    int gValue = (int)Math.Round(c1.G * (1 - kx) * (1 - ky)
                        + c2.G * kx * (1 - ky)
                        + c4.G * (1 - kx) * ky
                        + c3.G * kx * ky);

                    // Alpha is set to 255, so any source transparency is dropped.
                    Color outColor = Color.FromArgb(rValue, gValue, bValue);
                    dest.SetPixel(i, j, outColor);
                }
            }
            src.Dispose();
            return dest;
        }

        /// <summary>
        /// Изменить размер изображения методом билинейной интерполяции
        /// с прямым доступом к данным о пикселях через DirectBitmap.
        /// </summary>
        /// <param name="src">Изображение</param>
        /// <param name="scale">Множитель изменения размера</param>
        public static Bitmap FastBilinear(Bitmap src, double scale)
        {
            if (scale.CompareTo(1) == 0)
            {
                return src;
            }
            int dwidth = (int)(scale * src.Width);
            int dheight = (int)(scale * src.Height);
            DirectBitmap dest = new DirectBitmap(dwidth, dheight);
            src = Scl(src);
            DirectBitmap directSrc = new DirectBitmap(src);
            // Same algorithm as Bilinear, but i walks rows and j walks columns, and pixels go
            // through DirectBitmap instead of GetPixel and SetPixel.
            for (int i = 0; i < dest.Height; i++)
            {
                for (int j = 0; j < dest.Width; j++)
                {
                    double x = (j / scale);
                    double y = (i / scale);

                    int i1 = (int)Math.Floor(j / scale);
                    int j1 = (int)Math.Floor(i / scale);

                    double kx = x - i1;
                    double ky = y - j1;

                    Color c1 = directSrc.GetPixel(i1, j1);
                    Color c2 = directSrc.GetPixel(i1 + 1, j1);
                    Color c3 = directSrc.GetPixel(i1 + 1, j1 + 1);
                    Color c4 = directSrc.GetPixel(i1, j1 + 1);

                    int rValue = (int)Math.Round(
                            c1.R * (1 - kx) * (1 - ky) +
                            c2.R * kx * (1 - ky) +
                            c4.R * (1 - kx) * ky +
                            c3.R * kx * ky
                        );

                    int bValue = (int)Math.Round(
                            c1.B * (1 - kx) * (1 - ky) +
                            c2.B * kx * (1 - ky) +
                            c4.B * (1 - kx) * ky +
                            c3.B * kx * ky
                        );

                    int gValue = (int)Math.Round(
                            c1.G * (1 - kx) * (1 - ky) +
                            c2.G * kx * (1 - ky) +
                            c4.G * (1 - kx) * ky +
                            c3.G * kx * ky
                        );

                    Color outColor = Color.FromArgb(rValue, gValue, bValue);
                    dest.SetPixel(j, i, outColor);
                }
            }
            // directSrc and the extended copy are disposed here. dest stays alive because its
            // Bitmap is returned.
            directSrc.Dispose();
            src.Dispose();
            return dest.Bitmap;
        }

        /// <summary>
        /// Изменить размер изображения с использованием методов 2D графики GDI+.
        /// </summary>
        /// <param name="src">Изображение</param>
        /// <param name="scale">Множитель изменения размера</param>
        public static Bitmap GDI(Bitmap src, float scale)
        {
            // Floor before the cast: scale 1.5 on a 7-pixel-wide image gives a width of 10.
            var resultWidth = (int)Math.Floor(src.Width * scale);
            var resultHeight = (int)Math.Floor(src.Height * scale);

            Bitmap dest = new Bitmap(resultWidth, resultHeight);
            var gr = Graphics.FromImage(dest);
            // Bilinear interpolation is set explicitly instead of relying on the Graphics default.
            gr.InterpolationMode = InterpolationMode.Bilinear;
            gr.DrawImage(src, new Rectangle(0, 0, resultWidth, resultHeight),
            new Rectangle(0, 0, src.Width, src.Height), GraphicsUnit.Pixel);
            gr.Dispose();
            return dest;
        }

        /// <summary>
        /// Returns a copy extended to Width + 4 by Height + 4, with every pixel at its own place and
        /// the edges mirrored outward, so interpolation can read one pixel past the original edge.
        /// </summary>
        public static Bitmap Scl(Bitmap src)
        {
            var resultWidth = src.Width + 4;
            var resultHeight = src.Height + 4;

            Bitmap dest = new Bitmap(resultWidth, resultHeight);
            var gr = Graphics.FromImage(dest);
            var attributes = new ImageAttributes();
            attributes.SetWrapMode(WrapMode.TileFlipXY);
            gr.DrawImage(src, new Rectangle(0, 0, resultWidth, resultHeight),
            0, 0, resultWidth, resultHeight, GraphicsUnit.Pixel, attributes);
            attributes.Dispose();
            gr.Dispose();
            return dest;
        }
    }
}

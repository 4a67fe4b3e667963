/*
 * Gives pixel-level read and write access to a bitmap through a managed copy. The constructor
 * locks the whole bitmap as 32 bpp ARGB and copies its pixels into an int array. GetPixel and
 * SetPixel touch only that array. The bitmap stays locked until Destroy copies the array back and
 * unlocks it.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ImageEditor
{
    /// <summary>
    /// Прямой доступ к пикселям изображения (32 bpp ARGB). Изменения записываются в изображение
    /// при вызове Destroy.
    /// </summary>
    public class ImageBits
    {
        private Bitmap bitmap;
        private BitmapData data;
        /// <summary>
        /// One ARGB int per pixel, row by row, at index y * width + x; with width 10, pixel (3, 2)
        /// is at 23.
        /// </summary>
        private int[] pixels;
        private int width;

        public ImageBits(Bitmap bmp)
        {
            bitmap = bmp;
            width = bmp.Width;
            data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            pixels = new int[bmp.Width * bmp.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
        }

        public Color GetPixel(int x, int y)
        {
            return Color.FromArgb(pixels[y * width + x]);
        }

        public void SetPixel(int x, int y, Color c)
        {
            pixels[y * width + x] = c.ToArgb();
        }

        public void Destroy()
        {
            // After the first call data is null, so a second Destroy returns here instead of
            // copying and unlocking again.
            if (data == null) return;
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            bitmap.UnlockBits(data);
            data = null;
        }
    }
}

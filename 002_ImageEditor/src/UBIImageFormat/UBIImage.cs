/*
 * Holds an image as a Colour grid indexed [x, y] and keeps a System.Drawing Bitmap copy of it for
 * display. Each constructor fills the grid, then copies it into a new Bitmap through UpdateBitmap.
 * SetPixel writes to both, and ResizeImage rebuilds the grid and, for non-zero sizes, the Bitmap.
 * Reads outside the image return 255,0,255,255, and writes outside it return false.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace UBIImageFormat {
    public class UBIImage {
        int width;
        int height;

        private Colour[,] Pixels;

        public int Width { get => width; private set => width = value; }
        public int Height { get => height; private set => height = value; }

        private Bitmap bitmap;
        /// <summary>
        /// Returns the live Bitmap, so edits made through SetPixel show in it without a rebuild.
        /// </summary>
        public Bitmap Bitmap { get => bitmap; }

        public UBIImage(ushort width, ushort height) {
            Width = width;
            Height = height;
            Pixels = new Colour[width, height];
            bitmap = new Bitmap(Width, Height);
            UpdateBitmap();
        }

        /// <summary>
        /// Keeps the caller's array itself rather than a copy.
        /// </summary>
        public UBIImage(Colour[,] pixels) {
            Pixels = pixels;
            Width = Pixels.GetLength(0);
            Height = Pixels.GetLength(1);
            bitmap = new Bitmap(Width, Height);
            UpdateBitmap();
        }

        public UBIImage(Color[,] pixels) {
            Width = pixels.GetLength(0);
            Height = pixels.GetLength(1);
            Pixels = new Colour[Width, Height];
            for (int x = 0; x < Width; x++) {
                for (int y = 0; y < Height; y++) {
                    Pixels[x, y] = new Colour(pixels[x, y]);
                }
            }
            bitmap = new Bitmap(Width, Height);
            UpdateBitmap();
        }

        /// <summary>
        /// Copies every grid pixel into the Bitmap with one SetPixel call each; it runs after the
        /// grid is replaced.
        /// </summary>
        private void UpdateBitmap() {
            for (int x = 0; x < Width; x++) {
                for (int y = 0; y < Height; y++) {
                    bitmap.SetPixel(x, y, Pixels[x, y].ToColor());
                }
            }
        }

        /// <summary>
        /// Coordinates are ushort, so only the upper bounds need checking.
        /// </summary>
        public Colour GetPixel(ushort x,ushort y) {
            if (IsPixelOutsideImage(x,y))
                return new Colour(255, 0, 255, 255);
            return Pixels[x, y];
        }

        public bool SetPixel(ushort x, ushort y, Colour newcolour) {
            if (IsPixelOutsideImage(x, y))
                return false;
            Pixels[x, y] = newcolour;
            bitmap.SetPixel(x, y, newcolour.ToColor());
            return true;
        }

        private bool IsPixelOutsideImage(ushort x, ushort y) {
            return (x >= Width || y >= Height);
        }

        public void ResizeImage(ushort width, ushort height) {
            Colour[,] newpixels = new Colour[width, height];
            Width = width;
            Height = height;
            for (int x = 0; x < width; x++) {
                for (int y = 0; y < height; y++) {
                    // The old grid is measured by its own dimensions, because Width and Height
                    // already hold the new ones. The overlapping top-left area is kept and the
                    // rest is filled; going from 2x2 to 3x1 keeps (0,0) and (1,0), fills (2,0) and
                    // drops row 1.
                    if(x < Pixels.GetLength(0) && y < Pixels.GetLength(1)) {
                        newpixels[x, y] = Pixels[x, y];
                    } else {
                        newpixels[x, y] = new Colour(255, 0, 255, 255);
                    }
                }
            }
            Pixels = newpixels;
            // A Bitmap cannot have a zero dimension, so the bitmap is rebuilt, and the old one
            // disposed, only when both sizes are positive.
            if (width > 0 && height > 0) {
                bitmap.Dispose();
                bitmap = new Bitmap(Width, Height);
                UpdateBitmap();
            }
        }
    }
}

using System.Drawing;

namespace ImageEditor
{
    public class ImageAPI
    {
        // Копирует прямоугольную область одного изображения
        // в другое изображение
        // Параметры:
        //   bmpDest - изображение назначения
        //   bmpSrc  - исходное изображение
        // ptDest - координаты в bmpDest, куда копируем левую верхнюю точку
        // ptSrc  - координаты в bmpSrc, откуда копируем левую верхнюю точку
        // w,h    - копируемая область (width, height)
        public static void CopyRectangle(Bitmap bmpDest,
            Bitmap bmpSrc,
            Point ptDest,
            Point ptSrc,
            int w,
            int h)
        {
            Graphics g = Graphics.FromImage(bmpDest);
            // Source and destination rectangles have the same w and h, so pixels are copied
            // without scaling.
            g.DrawImage(bmpSrc, new Rectangle(ptDest.X, ptDest.Y, w, h), new Rectangle(ptSrc.X, ptSrc.Y, w, h), GraphicsUnit.Pixel);
            g.Dispose();
        }
        /// <summary>
        /// Copies the rectangle pixel by pixel but skips every source pixel whose RGB equals color.
        /// </summary>
        public static void CopyRectangleWithTransparency(Bitmap bmpDest,
           Bitmap bmpSrc, Point ptDest, Point ptSrc, int w, int h, Color color)
        {
            Color col;
            ImageBits bmpS = new ImageBits(bmpSrc);
            ImageBits bmpD = new ImageBits(bmpDest);
            for (int x = 0; x < w; x++)
            {
                for (int y = 0; y < h; y++)
                {
                    col = bmpS.GetPixel(ptSrc.X + x, ptSrc.Y + y);
                    // Alpha is not compared, so a pixel matching only in R, G and B is still
                    // skipped.
                    if ((col.R != color.R) || (col.B != color.B) || (col.G != color.G))
                        bmpD.SetPixel(ptDest.X + x, ptDest.Y + y, col);
                }
            }
            bmpS.Destroy();
            bmpD.Destroy();
        }
        // Копирует прямоугольную область одного изображения
        // в другое
        // Параметры:
        //   gdest  - Graphics для изображения назначения
        //   bmpSrc - изображение источника
        // ptDest - координаты в bmpDest, куда копируем левую верхнюю точку
        // ptSrc  - координаты в bmpSrc, откуда копируем левую верхнюю точку
        // w,h    - копируемая область (width, height)
        public static void CopyRectangle(Graphics gDest,
            Bitmap bmpSrc,
            Point ptDest,
            Point ptSrc,
            int w,
            int h)
        {
            gDest.DrawImage(bmpSrc, new Rectangle(ptDest.X, ptDest.Y, w, h), new Rectangle(ptSrc.X, ptSrc.Y, w, h), GraphicsUnit.Pixel);
        }

        // Удалить(белым цветом заполнить) заданный прямоугольник в заданном изображении
        // Параметры:
        //   bmp - изображение, в котором удаляется прямоугольник
        //   rc  - прямоугольник
        public static void DeleteRectangle(Bitmap bm, Rectangle rc)
        {

            Graphics g = null;
            g = Graphics.FromImage(bm);

            // The fill uses GlobalBkColor, not a fixed white.
            Brush br = new SolidBrush(ImageEditor.GlobalBkColor);
            g.FillRectangle(br, rc);
            br.Dispose();

            g.Dispose();
        }

        /// <summary>
        /// Stretches the whole image to w by h and replaces the caller's reference; the old bitmap
        /// is disposed.
        /// </summary>
        public static void ResizeImage(ref Bitmap bm, int w, int h)
        {
            // The copy must exist before bm is disposed, because it is the drawing source.
            Bitmap bmTemp = new Bitmap(bm);
            bm.Dispose();
            // The result is a new 32bpp ARGB bitmap whatever the original format was.
            bm = new Bitmap(w, h);
            Graphics g = Graphics.FromImage(bm);
            // For example, 200x100 drawn into 100x50 halves each side.
            g.DrawImage(bmTemp, new Rectangle(0, 0, w, h));
            g.Dispose();
            bmTemp.Dispose();
        }
    }
}

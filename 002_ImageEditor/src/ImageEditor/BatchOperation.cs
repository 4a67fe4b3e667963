/*
 * Defines batch image operations that each take one bitmap and return an array of result bitmaps:
 * resize, margin trim and trim-to-size return one, cut returns two, and gray returns the result of
 * ImageEditor.ApplyPixelFilter. Resize works on a new copy of the input, while trim and cut
 * allocate new bitmaps and fill them with ImageAPI.CopyRectangle. Each operation's ToString builds
 * a Russian description from its current settings. InvokeEditor opens a settings dialog seeded
 * with the current values and returns the edited operation, or null when nothing was produced; the
 * base version only shows an information message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor
{
    /// <summary>
    /// Filter kinds for ImageEditor.ApplyPixelFilter, numbered from 0 in declaration order.
    /// </summary>
    public enum PixelFilter { INVERT = 0, BLACKNWHITE, BRIGHTNESS, BLUR, EMBOSS, MUAR, CLEAN }

    public abstract class BatchOperation
    {
        /// <summary>
        /// Returns an array so that one operation can yield several images, as the cut operation
        /// does.
        /// </summary>
        public abstract Bitmap []Perform(Bitmap input);
        /// <summary>
        /// Default editor for operations without settings: it shows an information box and reports
        /// that no new operation was made.
        /// </summary>
        public virtual BatchOperation InvokeEditor(Form base_wnd)
        {
            MessageBox.Show(base_wnd, "Операция не имеет настраиваемых параметров!", "Информация", 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Null is also what the overriding editors return when their dialog produces no
            // operation.
            return null;
        }
    }

    /// <summary>
    /// Resizes in one of three modes: by scale factors (fScale), proportionally to a known width or
    /// height (fSaveProportions), or to an exact width and height.
    /// </summary>
    public class BatchResizeOperation : BatchOperation
    {
        /// <summary>
        /// Scale factors used only when fScale is set; both must be above zero.
        /// </summary>
        public float x_scale = 2;
        public float y_scale = 2;
        /// <summary>
        /// Target size in pixels, used when fScale is false; with proportions kept, only one of the
        /// two is read.
        /// </summary>
        public int new_x = 500;
        public int new_y = 500;
        public bool fScale = true;
        public bool fSaveProportions = true;
        public bool fWidthKnown = true; // известно ли, к какой ширине или высоте ресайзить, если задана пропорциональность

        public override Bitmap[] Perform(Bitmap input)
        {
            if (input == null) 
                throw new Exception("Internal error!");
            int w, h;
            if (fScale == true)
            {
                if (x_scale <= 0 || y_scale <= 0)
                    throw new Exception("Ошибка: неверный масштаб!");
                // Math.Round rounds halves to even, so x_scale 0.5 on a 101-pixel width gives 50.5
                // and then 50.
                w = (int) Math.Round(x_scale * input.Width);
                h = (int) Math.Round(y_scale * input.Height);
            }
            else
            {
                if (fSaveProportions == true)
                {
                    float scale; // рассчитаем фактический масштаб и вычислим остальные размеры по происхождению масштаба
                    if (fWidthKnown == true)
                    {
                        // The other side is truncated, not rounded: for new_x 300 on a 600x333
                        // image, scale is 0.5 and h is (int)166.5 = 166.
                        scale = (float)new_x / input.Width;
                        w = new_x;
                        h = (int)(input.Height * scale);
                    }
                    else
                    {
                        scale = (float)new_y / input.Height;
                        w = (int)(input.Width * scale);
                        h = new_y;
                    }
                }
                else
                {
                    // Only the exact-size mode checks the target size before it is used.
                    if (new_x <= 0 || new_y <= 0)
                        throw new Exception("Internal error!");
                    w = new_x;
                    h = new_y;
                }
            }
            // ResizeImage takes the bitmap by ref and may replace it, so it gets a copy and the
            // caller's input is left as it was.
            Bitmap bmp = new Bitmap(input);
            ImageAPI.ResizeImage(ref bmp, w, h);
            
            Bitmap []retval = new Bitmap[1];
            retval[0] = bmp;
            return retval;
        }

        /// <summary>
        /// The description follows the same branch order as Perform, so it names the mode that
        /// Perform will actually use.
        /// </summary>
        public override string ToString()
        {
            string descr = "изменить размер";
            if (fScale == true)
            {
                descr = descr + ", используя масштаб Х=" + x_scale.ToString() + ", Y=" + y_scale.ToString();
            }
            else
            {
                if (fSaveProportions == true)
                {
                    descr = descr + ", сохраняя пропорции, ";
                    if (fWidthKnown == true)
                        descr = descr + "к ширине " + new_x.ToString();
                    else
                        descr = descr + "к высоте " + new_y.ToString();
                }
                else
                {
                    descr = descr + " к ширине " + new_x.ToString() + " и высоте " + new_y.ToString();
                }
            }
            return descr;
        }

        /// <summary>
        /// The dialog is seeded with this instance, and its chosen operation is read after Dispose,
        /// which is possible because it is a plain field of the form object.
        /// </summary>
        public override BatchOperation InvokeEditor(Form base_wnd)
        {
            wndResizeBatchOperation wnd = new wndResizeBatchOperation(this);
            wnd.ShowDialog(base_wnd);
            wnd.Dispose();
            if (wnd.operation == null) return null;
            return wnd.operation;
        }
    }

    /// <summary>
    /// Removes the given number of pixels from each side of the image.
    /// </summary>
    public class BatchTrimOperation : BatchOperation
    {
        /// <summary>
        /// Margin widths in pixels for the left, right, top and bottom sides.
        /// </summary>
        public int left;
        public int right;
        public int top;
        public int bottom;

        /// <summary>
        /// If the margins would leave no width, or no height, that side keeps its full size from its
        /// start. For example, on a 100-pixel-wide image, margins of 60 and 50 keep all 100 columns
        /// from column 0.
        /// </summary>
        public override Bitmap[] Perform(Bitmap input)
        {
            if (input == null) 
                throw new Exception("Internal error!");
            int w = input.Width - left - right;
            if (w <= 0) w = input.Width;
            int h = input.Height - top -  bottom;
            if (h <= 0) h = input.Height;
            // Example: on a 100-pixel-wide image with left 10 and right 20, w is 70 and copying
            // starts at column 10. When w fell back to the full width, the start drops to 0 so the
            // copy stays inside the image.
            int px = w == input.Width ? 0 : left;
            int py = h == input.Height ? 0 : top;
            // The result bitmap has exactly the kept size, and the kept area is copied to its
            // top-left corner.
            Bitmap retval = new Bitmap(w, h);
            ImageAPI.CopyRectangle(retval, input, new Point(0,0), new Point(px, py), w, h);
            Bitmap []ret = new Bitmap[1];
            ret[0] = retval;
            return ret;
        }

        /// <summary>
        /// Only positive margins are listed, so with every margin at zero the text is just the
        /// prefix.
        /// </summary>
        public override string ToString()
        {
            string descr = "обрезать поля: ";
            if (left > 0) descr = descr + "слева " + left.ToString();
            if (right > 0) descr = descr + " справа " + right.ToString();
            if (top > 0) descr = descr + " сверху " + top.ToString();
            if (bottom > 0) descr = descr + " снизу " + bottom.ToString();
            return descr;
        }

        /// <summary>
        /// Same dialog pattern as the resize editor, except that the result is read from the form's
        /// oper field.
        /// </summary>
        public override BatchOperation InvokeEditor(Form base_wnd)
        {
            wndTrimBatchOperation wnd = new wndTrimBatchOperation(this);
            wnd.ShowDialog(base_wnd);
            wnd.Dispose();
            if (wnd.oper == null)
                return null;
            return wnd.oper;
        }
    }

    /// <summary>
    /// Splits the image into two pieces along one line placed at a fraction of its width or height.
    /// </summary>
    public class BatchCutOperation : BatchOperation
    {
        public bool fVertical = true; // в каком направлении резать
        /// <summary>
        /// Fraction of the width (vertical cut) or height (horizontal cut) where the cut falls; it
        /// must lie strictly between 0 and 1.
        /// </summary>
        public float cutting_edge = 0.5f;
        
        public override Bitmap[] Perform(Bitmap input)
        {
            if (input == null)
                throw new Exception("Internal error!");
            if (cutting_edge <= 0 || cutting_edge >= 1)
                throw new Exception("Bad cutting edge value!");

            int sx1, sy1, w1, h1, sx2, sy2, w2, h2;

            if (fVertical)
            {
                 sx1 = 0;  sy1 = 0;
                 // The first width is truncated and the second takes the remainder, so together
                 // they cover the whole image. Example: width 101 at 0.5 gives pieces of 50 and
                 // 51, the second starting at x 50.
                 w1 = (int)(input.Width * cutting_edge);
                 h1 = input.Height;
                 sx2 = sx1 + w1;  sy2 = sy1;
                 w2 = input.Width - w1;
                 h2 = h1 ;
            }
            else
            {
                sx1 = 0; sy1 = 0;
                w1 = input.Width;
                // Horizontal cut, by the same rule: the top piece is h1 rows high and the bottom
                // piece starts at row h1.
                h1 = (int)(input.Height * cutting_edge);
                sx2 = sx1;  sy2 = h1;
                w2 = w1;
                h2 = input.Height - h1;
            }
            Bitmap b1 = new Bitmap(w1, h1);
            Bitmap b2 = new Bitmap(w2, h2);
            
            // копируем в них части изображения
            ImageAPI.CopyRectangle(b1, input, new Point(0, 0), new Point(sx1, sy1), w1, h1);
            ImageAPI.CopyRectangle(b2, input, new Point(0, 0), new Point(sx2, sy2), w2, h2);
            
            // отдаём части обратно
            Bitmap[] ret = new Bitmap[2];
            // The first element is the left or top piece, and the second is the right or bottom
            // piece.
            ret[0] = b1;
            ret[1] = b2;
            return ret;
        }

        public override string ToString()
        {
            if (fVertical)
                return "разрезать вертикальной линией";
            else return "разрезать горизонтальной линией";
        }

        public override BatchOperation InvokeEditor(Form base_wnd)
        {
            wndBatchCutOperation wnd = new wndBatchCutOperation(this);
            wnd.ShowDialog(base_wnd);
            wnd.Dispose();
            if (wnd.operation == null)
                return null;
            return wnd.operation;
        }
    }

    /// <summary>
    /// Keeps the top-left region of the requested size, clamping each side to the input's size.
    /// </summary>
    public class BatchTrimToSizeOperation : BatchOperation
    {
        public int new_w;
        public int new_h;
        public override Bitmap[] Perform(Bitmap input)
        {
            Bitmap[] ret = new Bitmap[1];
            // Example: a requested 800x600 on a 640x480 image copies the whole 640x480, while
            // 300x600 copies 300x480.
            int width = new_w;
            if (new_w > input.Width)
                width = input.Width;
            int height = new_h;
            if (new_h > input.Height)
                height = input.Height;
            ret[0] = new Bitmap(width, height);
            ImageAPI.CopyRectangle(ret[0], input, new Point(0, 0), new Point(0, 0), width, height);
            return ret;
        }

        public override string ToString()
        {
            return "обрезать до размера " + new_w.ToString() + "х" + new_h.ToString();
        }

        /// <summary>
        /// The size dialog is seeded with the current size. On OK a new operation is built instead
        /// of changing this one; any other result returns null.
        /// </summary>
        public override BatchOperation InvokeEditor(Form base_wnd)
        {
            dlgImageSize dlg = new dlgImageSize(new_w, new_h);
            dlg.ShowDialog(base_wnd);
            dlg.Dispose();
            if (dlg.DialogResult != DialogResult.OK)
            {
                return null;
            }
            BatchTrimToSizeOperation ret = new BatchTrimToSizeOperation();
            ret.new_w = dlg.ReturnedSize.Width;
            ret.new_h = dlg.ReturnedSize.Height;
            return ret;
        }

    }

    /// <summary>
    /// Converts to black and white through the shared pixel filter; it has no settings, so it keeps
    /// the base editor.
    /// </summary>
    public class BatchGrayOperation : BatchOperation
    {
        public override Bitmap[] Perform(Bitmap input)
        {
            Bitmap[] retval = new Bitmap[1];
            retval[0] = ImageEditor.ApplyPixelFilter(input, PixelFilter.BLACKNWHITE, null);
          
            return retval;
        }

        public override string ToString()
        {
            return "преобразовать в черно-белый";
        }
    }
}

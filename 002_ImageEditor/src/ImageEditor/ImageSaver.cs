/*
 * Keeps an undo/redo history of full image copies. The images list is the undo stack and images2
 * the redo stack. AddCopy saves the current image before a change and empties the redo stack.
 * RestoreCopy moves the current image to redo and reinstates the last saved copy, and Return does
 * the reverse. Each stack is trimmed to MaxCount by dropping its oldest entry. The menu and
 * toolbar buttons are switched through the static field f, which must be set before any of these
 * calls reaches its first use.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor
{
    public enum EntryType { FULL_COPY = 0, PARTIAL_COPY, ACTION, NONE }

    /// <summary>
    /// One history record: a full copy of the image, a copy of a selected area, or an empty record.
    /// </summary>
    public class SaverEntry
    {
        public EntryType type;
        public Image image;
        public RectangleF rect;

        public SaverEntry(Image img)  // полная копия
        {
            type = EntryType.FULL_COPY;
            // The Bitmap constructor makes a separate copy, so later drawing on the live image
            // leaves the record unchanged.
            image = new Bitmap(img);
            rect = new RectangleF(0, 0, 0, 0);
        }

        public SaverEntry() // пустая запись, ничего не содержит
        {
            type = EntryType.NONE;
            image = null;
            rect = new Rectangle(0, 0, 0, 0);
        }

        public SaverEntry(Image img, PointF p1, PointF p2)  // частичная копия
        {
            ImageEditor.CorrectSelection(ref p1, ref p2);
            type = EntryType.PARTIAL_COPY;
            // The size is the distance between the two corners, and the selected area of img is
            // copied unscaled into the new bitmap.
            rect = new RectangleF(p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
            // The size is truncated to whole pixels; for example, a selection 10.7 wide gives a
            // 10-pixel-wide bitmap.
            image = new Bitmap((int)rect.Width, (int)rect.Height);
            Graphics g = Graphics.FromImage(image);
            g.DrawImage(img, new RectangleF(0, 0, rect.Width, rect.Height), rect, GraphicsUnit.Pixel);
            g.Dispose();
        }            
    }

    public class ImageSaver
    {
        //  блок истории операций --------------------------------------
        // список в котором хранится заданное количество копий(состояний) изображения
        public static List<SaverEntry> images = new List<SaverEntry>(11);
        /// <summary>
        /// Redo stack of states undone by RestoreCopy; a capacity of 11 fits the moment after an
        /// Add and before the trim when MaxCount is 10.
        /// </summary>
        public static List<SaverEntry> images2 = new List<SaverEntry>(11);
        public static int MaxCount = 10;    // макс. длина истории

        public static void AddCopy()
        {
            if (ImageEditor.IsLoaded == false) return;
            SaverEntry se = new SaverEntry(ImageEditor.image);
            images.Add(se);
            // Example: adding the eleventh entry disposes and removes the oldest, leaving ten.
            if (images.Count > MaxCount)
            {
                images[0].image.Dispose();
                images.RemoveAt(0);  // удаляем первый элемент - самый старый
            }
            // A new action makes the undone states unreachable, so their bitmaps are released.
            foreach (SaverEntry old in images2) old.image.Dispose();
            images2.Clear();  // новое действие - очищаем список для возврата
            f.miCancelAction.Enabled = true;
            f.tbbCancelAction.Enabled = true;
        }
        public static void RestoreCopy() // отменить действия
        {
            if (ImageEditor.IsLoaded == false) return;
            if (images.Count == 0) return;
            // Only full copies can be restored; if the newest record is of any other type, undo
            // does nothing.
            if (images[images.Count-1].type != EntryType.FULL_COPY) return;
            // The current state goes onto the redo stack first so that Return can bring it back.
            SaverEntry se = new SaverEntry(ImageEditor.image);
            images2.Add(se);
            if (images2.Count > MaxCount)
            {
                images2.RemoveAt(0);
            }
            // The stored image is copied into a new bitmap before it is disposed; disposing first
            // would leave nothing to copy.
            ImageEditor.CloseBitmap();
            Image img = images[images.Count - 1].image;
            images.RemoveAt(images.Count - 1);
            ImageEditor.image = new Bitmap(img);
            ImageEditor.IsLoaded = true;
            img.Dispose();
            f.miRestoreAction.Enabled = true;
            f.tbbReturn.Enabled = true;
            // The undo controls are turned off once no saved state is left.
            if (images.Count == 0)
            {
                f.miCancelAction.Enabled = false;
                f.tbbCancelAction.Enabled = false;
            }            
        }

        public static Form1 f;  // Любой класс может обратиться к функциям главного окна

        // вернуть действия
        public static void Return()
        {
            // Mirrors RestoreCopy: the current image goes onto the undo stack and the newest redo
            // entry becomes the image.
            if (ImageEditor.IsLoaded == false) return;
            if (images2.Count == 0) return;
            if (images2[images2.Count - 1].type != EntryType.FULL_COPY) return;
            SaverEntry se = new SaverEntry(ImageEditor.image);
            images.Add(se);
            if (images.Count > MaxCount)
            {
                images.RemoveAt(0);
            }
            ImageEditor.CloseBitmap();
            Image img = images2[images2.Count - 1].image;
            images2.RemoveAt(images2.Count - 1);
            ImageEditor.image = new Bitmap(img);
            ImageEditor.IsLoaded = true;
            img.Dispose();
            f.miCancelAction.Enabled = true;
            f.tbbCancelAction.Enabled = true;
            if (images2.Count == 0)
            {
                f.miRestoreAction.Enabled = false;
                f.tbbReturn.Enabled = false;
            }
        }

        /// <summary>
        /// Releases every stored bitmap in both stacks, then turns off all four undo and redo
        /// controls.
        /// </summary>
        public static void Clear()
        {
            foreach (SaverEntry old in images) old.image.Dispose();
            foreach (SaverEntry old in images2) old.image.Dispose();
            images.Clear();
            images2.Clear();
            f.miRestoreAction.Enabled = false;
            f.miCancelAction.Enabled = false;
            f.tbbCancelAction.Enabled = false;
            f.tbbReturn.Enabled = false;            
        }
    }
}

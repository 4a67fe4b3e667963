/*
 * Tests the UBI image window and library. Files are loaded through the window's private LoadImage,
 * filters run by selecting a tab in FilterSelect and calling ApplyButton_Click, and saves go
 * through the menu handlers with OpenImagePath as the target. Results are read from the bitmap in
 * ImageDisplayBox and from the window title, which shows a star for unsaved changes and the path
 * in brackets. Other checks call UBI and ImageFilters directly. Each test uses its own temporary
 * directory and builds windows without showing them, with Ui.Dismissing answering message boxes
 * and file dialogs.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImageEditor;
using UBIImageFormat;
using Xunit;

namespace Tests
{
    public class UBIImageEditorTests
    {
        static ImageEditorWindow Open(string path)
        {
            var w = new ImageEditorWindow();
            // Builds the window's handle and controls without showing it, before LoadImage fills
            // the picture box.
            w.CreateControl();
            Ui.Call(w, "LoadImage", path);
            return w;
        }

        /// <summary>An answer that types the path into a file dialog's name box and presses Open or Save.</summary>
        static Action<Form> Choosing(string path) => f =>
        {
            // The editable combo box among the dialog's direct children is its file name box, and
            // the first button labelled Open or Save confirms it.
            f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        };

        /// <summary>
        /// Returns the picture box's own bitmap, so a test can check whether a failed load replaced
        /// it.
        /// </summary>
        static Bitmap Shown(ImageEditorWindow w) => (Bitmap)Ui.Get<PictureBox>(w, "ImageDisplayBox").Image;

        static void Apply(ImageEditorWindow w, string tab)
        {
            TabControl tabs = Ui.Get<TabControl>(w, "FilterSelect");
            // The filter applied is the one on the selected tab, looked up by page name.
            tabs.SelectedTab = tabs.TabPages[tab];
            Ui.Click(w, "ApplyButton_Click");
        }

        [Fact]
        public void OpensPictureFilesAndUbiFiles()
        {
            string dir = Ui.TempDir();
            Bitmap pattern = Ui.Pattern(5, 4);
            pattern.Save(Path.Combine(dir, "a.gif"), ImageFormat.Gif);
            UBI.SaveImageToFile(Path.Combine(dir, "a.ubi"), UBI.BitmapToUBIImage(pattern));

            // GIF is paletted, so only its size is checked. The UBI copy is compared pixel for
            // pixel, and an upper-case .UBI extension loads the same way.
            Bitmap gif = Shown(Open(Path.Combine(dir, "a.gif")));
            Assert.Equal(new Size(5, 4), gif.Size);
            Bitmap ubi = Shown(Open(Path.Combine(dir, "a.ubi")));
            Assert.Equal(pattern.GetPixel(3, 2), ubi.GetPixel(3, 2));
            File.Copy(Path.Combine(dir, "a.ubi"), Path.Combine(dir, "b.UBI"));
            Assert.Equal(pattern.GetPixel(3, 2), Shown(Open(Path.Combine(dir, "b.UBI"))).GetPixel(3, 2));
        }

        [Fact]
        public void FiltersStackAndMarkTheTitleUnsaved()
        {
            string dir = Ui.TempDir();
            string file = Path.Combine(dir, "a.png");
            using (var bmp = new Bitmap(2, 1))
            {
                bmp.SetPixel(0, 0, Color.FromArgb(255, 30, 60, 90));
                bmp.SetPixel(1, 0, Color.FromArgb(255, 0, 0, 250));
                bmp.Save(file, ImageFormat.Png);
            }
            ImageEditorWindow w = Open(file);
            Assert.DoesNotContain("*", w.Text);

            Apply(w, "Invert");
            // (30,60,90) inverts to (225,195,165), which greyscale averages to 585 / 3 = 195.
            Assert.Equal(Color.FromArgb(255, 225, 195, 165), Shown(w).GetPixel(0, 0));
            Assert.Contains("*", w.Text);
            Apply(w, "ToGreyscalePage");
            Assert.Equal(Color.FromArgb(255, 195, 195, 195), Shown(w).GetPixel(0, 0));

            Ui.Get<NumericUpDown>(w, "ToChromaRValue").Value = 255;
            Ui.Get<NumericUpDown>(w, "ToChromaGValue").Value = 0;
            Ui.Get<NumericUpDown>(w, "ToChromaBValue").Value = 0;
            Apply(w, "ToChromaPage");
            // Tinting with (255,0,0) keeps the grey 195 in red and zeroes green and blue.
            Assert.Equal(Color.FromArgb(255, 195, 0, 0), Shown(w).GetPixel(0, 0));

            Ui.Get<NumericUpDown>(w, "ChromaKeyRValue").Value = 195;
            Ui.Get<NumericUpDown>(w, "ChromaKeyGValue").Value = 0;
            Ui.Get<NumericUpDown>(w, "ChromaKeyBValue").Value = 0;
            Apply(w, "ChromaKey");
            // A pixel matching the key (195,0,0) becomes fully transparent.
            Assert.Equal(0, Shown(w).GetPixel(0, 0).A);

            Ui.Get<NumericUpDown>(w, "FloorSnapColourRValue").Value = 0;
            Ui.Get<NumericUpDown>(w, "FloorSnapColourGValue").Value = 9;
            Ui.Get<NumericUpDown>(w, "FloorSnapColourBValue").Value = 0;
            Apply(w, "FloorCeilingLuminenceSnap");
            // The second pixel, loaded as (0,0,250), is snapped to the chosen (0,9,0).
            Assert.Equal(Color.FromArgb(255, 0, 9, 0), Shown(w).GetPixel(1, 0));

            // Reset brings back the pixels as loaded, dropping all five filters.
            Ui.Click(w, "OptionsReset_Click");
            Assert.Equal(Color.FromArgb(255, 30, 60, 90), Shown(w).GetPixel(0, 0));
        }

        [Fact]
        public void SavesUbiAndPngThatOpenToTheSamePixels()
        {
            string dir = Ui.TempDir();
            string png = Path.Combine(dir, "a.png");
            Ui.Pattern(6, 3).Save(png, ImageFormat.Png);
            ImageEditorWindow w = Open(png);
            Apply(w, "Invert");

            string ubi = Path.Combine(dir, "b.ubi");
            // Saving writes to OpenImagePath in the format its extension names, and clears the
            // star.
            Ui.Set(w, "OpenImagePath", ubi);
            Ui.Click(w, "SaveFileMenuOption_Click");
            Assert.DoesNotContain("*", w.Text);
            // A 6 x 3 UBI takes four bytes per pixel plus eight more: 72 + 8 = 80.
            Assert.Equal(6 * 3 * 4 + 8, new FileInfo(ubi).Length);

            Bitmap reopened = Shown(Open(ubi));
            Bitmap inverted = ImageFilters.Invert(Ui.Pattern(6, 3));
            for (int x = 0; x < 6; x++)
                for (int y = 0; y < 3; y++)
                    Assert.Equal(inverted.GetPixel(x, y), reopened.GetPixel(x, y));

            string png2 = Path.Combine(dir, "c.png");
            Ui.Set(w, "OpenImagePath", png2);
            Ui.Click(w, "SaveFileMenuOption_Click");
            using (var saved = new Bitmap(png2))
                Assert.Equal(inverted.GetPixel(5, 2), saved.GetPixel(5, 2));

            string bmp = Path.Combine(dir, "d.bmp");
            Ui.Set(w, "OpenImagePath", bmp);
            Ui.Click(w, "SaveFileMenuOption_Click");
            string gif = Path.Combine(dir, "e.gif");
            // Save As goes through the file dialog, answered with the GIF path, and the title then
            // names that path; the BMP saved before keeps its own format.
            Ui.Dismissing(() => Ui.Click(w, "SaveAsMenu_Click"), Choosing(gif));
            Assert.EndsWith("(" + gif + ")", w.Text);
            using (var saved = new Bitmap(bmp))
            {
                Assert.Equal(ImageFormat.Bmp.Guid, saved.RawFormat.Guid);
                Assert.Equal(inverted.GetPixel(5, 2), saved.GetPixel(5, 2));
            }
            using (var saved = new Bitmap(gif))
                Assert.Equal(ImageFormat.Gif.Guid, saved.RawFormat.Guid);
        }

        [Fact]
        public void BrokenUbiShowsTheErrorAndKeepsTheImage()
        {
            string dir = Ui.TempDir();
            string png = Path.Combine(dir, "a.png");
            Ui.Pattern(3, 3).Save(png, ImageFormat.Png);
            ImageEditorWindow w = Open(png);
            Bitmap before = Shown(w);

            string bad = Path.Combine(dir, "bad.ubi");
            File.WriteAllBytes(bad, new byte[] { 0x55, 0x42, 0x49 });
            // Three bytes are too short for a UBI. The single message box names the exception, and
            // the shown bitmap stays the same object.
            var messages = Ui.Dismissing(() => Ui.Call(w, "LoadImage", bad));

            Assert.Single(messages);
            Assert.Contains("InvalidImageException", messages[0]);
            Assert.Same(before, Shown(w));
            // Through the Open menu the file dialog is the first window answered and the error box
            // the second. The title still names the PNG, and a filter still replaces its bitmap.
            messages = Ui.Dismissing(() => Ui.Click(w, "openToolStripMenuItem_Click"), Choosing(bad));
            Assert.Contains("InvalidImageException", messages[1]);
            Assert.EndsWith("(" + png + ")", w.Text);
            Apply(w, "Invert");
            Assert.NotSame(before, Shown(w));
        }

        [Fact]
        public void LoadingRefusesWrongSignatureAndShortFiles()
        {
            string dir = Ui.TempDir();
            string file = Path.Combine(dir, "a.ubi");
            UBI.SaveImageToFile(file, UBI.BitmapToUBIImage(Ui.Pattern(4, 4)));
            byte[] good = File.ReadAllBytes(file);

            byte[] wrong = (byte[])good.Clone();
            // Changing this byte fails as a bad signature, while dropping the last byte leaves the
            // data short and fails with BufferLengthException.
            wrong[3] = 0;
            File.WriteAllBytes(file, wrong);
            Assert.Throws<InvalidSignatureException>(() => UBI.LoadImageFromFile(file));

            File.WriteAllBytes(file, good.Take(good.Length - 1).ToArray());
            Assert.Throws<BufferLengthException>(() => UBI.LoadImageFromFile(file));

            // Saving an image resized to zero width is refused with InvalidImageException.
            Assert.Throws<InvalidImageException>(() => UBI.SaveImageToFile(file, Resized(new UBIImage(2, 3), 0, 3)));
        }

        /// <summary>
        /// Resizes in place and hands the same image back, so it can be built inside the
        /// Assert.Throws lambda.
        /// </summary>
        static UBIImage Resized(UBIImage image, ushort w, ushort h)
        {
            image.ResizeImage(w, h);
            return image;
        }

        [Fact]
        public void GreyscaleModesFollowTheirFormulas()
        {
            using (var bmp = new Bitmap(1, 1))
            {
                bmp.SetPixel(0, 0, Color.FromArgb(128, 100, 200, 50));
                // From (100,200,50) with alpha 128, the average 350 / 3 = 116.7 truncates to 116.
                // Colourimetric gives 168, which matches the weights 0.2126, 0.7152 and 0.0722
                // (167.9 rounded). ThreeWayDivide divides each channel by 3 first: 33 + 66 + 16 =
                // 115.
                Assert.Equal(Color.FromArgb(128, 116, 116, 116), ImageFilters.ToGreyscale(bmp, GreyscaleMode.Average).GetPixel(0, 0));
                Assert.Equal(Color.FromArgb(128, 168, 168, 168), ImageFilters.ToGreyscale(bmp, GreyscaleMode.Colourimetric).GetPixel(0, 0));
                Assert.Equal(Color.FromArgb(128, 115, 115, 115), ImageFilters.ToGreyscale(bmp, GreyscaleMode.ThreeWayDivide).GetPixel(0, 0));
                // Alpha stays 128 in every mode, and the source bitmap keeps its colour.
                Assert.Equal(Color.FromArgb(128, 100, 200, 50), bmp.GetPixel(0, 0));
            }
        }
    }
}

/*
 * Drives the raster editor's Form1 through its private handlers, sending mouse events straight to
 * panel1's handlers and reading results from the editor's static image. Open resets the static
 * tool settings and editor fields before the first form of a test is built. Later Open calls only
 * load another file, so tool, colour and fill choices carry over between images within one test.
 * Each test writes its inputs to its own temporary directory and checks pixels, sizes, status text
 * and dialog messages after each step. Ui.Dismissing answers any modal window a handler opens.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImageEditor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The raster editor through Form1's own handlers, with the mouse on panel1 at scale 1, where
    /// window and image coordinates are the same.
    /// </summary>
    public class RasterEditorTests : IDisposable
    {
        /// <summary>
        /// The editor's state is static, so Ui.Get and Ui.Set take this Type as their target and
        /// reach its members without an instance.
        /// </summary>
        static readonly Type Editor = typeof(Form1).Assembly.GetType("ImageEditor.ImageEditor");
        readonly string dir = Ui.TempDir();
        Form1 form;

        /// <summary>
        /// Read afresh on every use, so after Open, crop, resize or undo it returns whatever bitmap
        /// the editor holds at that moment.
        /// </summary>
        static Bitmap Image => Ui.Get<Bitmap>(Editor, "image");
        static Color At(int x, int y) => Image.GetPixel(x, y);
        /// <summary>
        /// Colours are compared as ARGB integers because a named colour such as Color.Red is not
        /// Equal to the same value read back from a bitmap.
        /// </summary>
        static int Argb(Color c) => c.ToArgb();

        void Open(string file)
        {
            // These settings are static and outlive a test's form. They are reset to black on
            // white, width 1, no fill, an opaque background and scale 1, and at scale 1 panel and
            // image coordinates match.
            if (form == null)
            {
                ToolParams.color = Color.Black;
                ToolParams.bgcolor = Color.White;
                ToolParams.width = 1;
                ToolParams.FillShape = false;
                Ui.Set(Editor, "GlobalBkColor", Color.White);
                Ui.Set(Editor, "TransparentBackground", false);
                Ui.Set(Editor, "scale", 1.0f);
                form = new Form1();
                form.Show();
            }
            Ui.Call(form, "OpenImage", file);
        }

        string White(int w, int h) => Ui.Solid(Path.Combine(dir, "white" + w + "x" + h + ".png"), w, h, Color.White);

        string Pattern(int w, int h)
        {
            string file = Path.Combine(dir, "pattern" + w + "x" + h + ".png");
            Ui.Pattern(w, h).Save(file, ImageFormat.Png);
            return file;
        }

        void Click(string handler) => Ui.Click(form, handler);
        /// <summary>
        /// Calls panel1_MouseDown, panel1_MouseMove and the like with panel1 as sender and the left
        /// button; clicks is 2 for the double-click steps of polygon and curve.
        /// </summary>
        void Mouse(string evt, int x, int y, int clicks = 1) =>
            Ui.Call(form, "panel1_" + evt, form.panel1, new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0));
        /// <summary>
        /// Passes through the midpoint so that tools tracking motion see two moves before the
        /// release; a drag from (5,3) to (50,3) also moves through (27,3).
        /// </summary>
        void Drag(int x1, int y1, int x2, int y2)
        {
            Mouse("MouseDown", x1, y1);
            Mouse("MouseMove", (x1 + x2) / 2, (y1 + y2) / 2);
            Mouse("MouseMove", x2, y2);
            Mouse("MouseUp", x2, y2);
        }

        void Tool(ToolType type)
        {
            // Picks the tool by clicking the toolbar button whose Tag is the ToolType, so the
            // form's own handler switches tools; First throws when no button carries that tag.
            ToolStrip strip = Ui.Get<ToolStrip>(form, "toolStrip1");
            strip.Items.Cast<ToolStripItem>().First(i => Equals(i.Tag, type)).PerformClick();
        }

        /// <summary>
        /// The left button sets ToolParams.color and the right sets ToolParams.bgcolor; in these
        /// tests (25,5) gives red, (25,25) green and (25,45) blue.
        /// </summary>
        void Palette(MouseButtons button, int x, int y) =>
            Ui.Call(form, "pnlPalette_MouseDown", form, new MouseEventArgs(button, 1, x, y, 0));

        string Status => Ui.Get<ToolStripStatusLabel>(form, "lStatus").Text;

        public void Dispose() => form?.Dispose();

        [Fact]
        public void OpensStepsThroughFilesAndFramesAndSaves()
        {
            Ui.Pattern(8, 6).Save(Path.Combine(dir, "a.bmp"), ImageFormat.Bmp);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "frames.gif"), Path.Combine(dir, "b.gif"));
            Ui.Solid(Path.Combine(dir, "c.png"), 5, 5, Color.White);

            // Stepping back from c.png reaches b.gif, where the first frame's top-left pixel is
            // red, and later a.bmp.
            Open(Path.Combine(dir, "c.png"));
            Assert.Contains("c.png   5 x 5   Png", Status);
            Click("miPrevFile_Click");
            Assert.Equal(Argb(Color.Red), Argb(At(0, 0)));
            Assert.Contains("кадр 1 из 3", Status);
            Click("miNextFrame_Click");
            Assert.Equal(Argb(Color.Lime), Argb(At(0, 0)));
            Click("miNextFrame_Click");
            // Two more steps from the second frame still show blue, the colour of the last frame.
            Click("miNextFrame_Click");
            Assert.Equal(Argb(Color.Blue), Argb(At(0, 0)));
            Click("miPrevFrame_Click");
            Assert.Contains("b.gif", Status);
            Assert.Contains("кадр 2 из 3", Status);
            Click("miPrevFile_Click");
            Click("miPrevFile_Click");
            Assert.Contains("a.bmp   8 x 6   Bmp", Status);

            // SaveImage picks the format from the extension, and each file is read back to check
            // its format GUID and that the 8 x 6 size is kept.
            foreach (var (ext, format) in new[] { (".png", ImageFormat.Png), (".jpg", ImageFormat.Jpeg), (".bmp", ImageFormat.Bmp) })
            {
                string saved = Path.Combine(dir, "saved" + ext);
                Ui.Call(form, "SaveImage", saved);
                using (var read = new Bitmap(saved))
                {
                    Assert.Equal(format.Guid, read.RawFormat.Guid);
                    Assert.Equal(new Size(8, 6), read.Size);
                }
            }
            // The PNG is the file reopened for the pixel check because PNG is lossless, unlike the
            // JPEG also written.
            Open(Path.Combine(dir, "saved.png"));
            Assert.Equal(Ui.Pattern(8, 6).GetPixel(7, 5), At(7, 5));
        }

        [Fact]
        public void ShapesAreDrawnWhereTheyAreDragged()
        {
            Open(White(60, 40));
            Tool(ToolType.LINE);
            Drag(5, 3, 50, 3);
            Assert.Equal(Argb(Color.Black), Argb(At(25, 3)));

            Tool(ToolType.RECT);
            Drag(10, 10, 30, 30);
            // Fill is off, so (10,20) on the left edge is black while the centre (20,20) stays
            // white.
            Assert.Equal(Argb(Color.Black), Argb(At(10, 20)));
            Assert.Equal(Argb(Color.White), Argb(At(20, 20)));

            // Right-clicking (25,5) makes the background colour red, and with fill on the
            // ellipse's inside is painted with it. (36,11), inside the bounding box but outside
            // the ellipse, stays white.
            Palette(MouseButtons.Right, 25, 5);
            Click("miFillShape_Click");
            Tool(ToolType.ELLIPSE);
            Drag(35, 10, 55, 30);
            Assert.Equal(Argb(Color.Red), Argb(At(45, 20)));
            Assert.Equal(Argb(Color.White), Argb(At(36, 11)));

            // Open does not reset the static settings once a form exists, so fill is still on from
            // the ellipse and this click turns it off again.
            Open(White(60, 40));
            Click("miFillShape_Click");
            // The width dialog gets 5 typed in and OK pressed, so a line along y 30 reaches
            // (40,32), two pixels below its centre.
            Ui.Dismissing(() => Click("miLineWidth_Click"), Ui.Typing("5"));
            Tool(ToolType.LINE);
            Drag(30, 30, 55, 30);
            Assert.Equal(Argb(Color.Black), Argb(At(40, 32)));
            // Shift held after a dialog, in the key state of Mono's X11 driver that Control.ModifierKeys reads
            byte[] keys = Ui.Get<byte[]>(Ui.Get<object>(typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11"), "Keyboard"), "key_state_table");
            // The high bit marks the key as down in this table.
            keys[(int)Keys.ShiftKey] = 0x80;
            Tool(ToolType.RECT);
            // With Shift the drag from (2,2) to (20,8) becomes a square, so the left edge reaches
            // (2,15) and the 5-pixel-wide bottom edge covers (10,20), far below y 8.
            Drag(2, 2, 20, 8);
            // Cleared before the asserts, so a failing assert cannot leave Shift held for later
            // steps.
            keys[(int)Keys.ShiftKey] = 0;
            Assert.Equal(Argb(Color.Black), Argb(At(2, 15)));
            Assert.Equal(Argb(Color.Black), Argb(At(10, 20)));
        }

        [Fact]
        public void FreehandPolygonAndCurveFollowTheMouse()
        {
            Open(White(60, 40));
            Tool(ToolType.PENCIL);
            Drag(5, 5, 20, 5);
            Assert.Equal(Argb(Color.Black), Argb(At(12, 5)));
            Tool(ToolType.BRUSH);
            // At width 1 the brush still reaches (40,32), two pixels below its stroke at y 30.
            Drag(30, 30, 50, 30);
            Assert.Equal(Argb(Color.Black), Argb(At(40, 32)));

            Palette(MouseButtons.Right, 25, 5);
            Click("miFillShape_Click");
            Tool(ToolType.POLYGON);
            // Each single click adds a vertex, and the press with count 2 does not close the
            // shape. (15,28) inside the triangle stays white until MouseDoubleClick fills it with
            // the red background colour.
            Mouse("MouseDown", 5, 20);
            Mouse("MouseDown", 25, 20);
            Mouse("MouseDown", 15, 38);
            Mouse("MouseDown", 15, 38, 2);
            Assert.Equal(Argb(Color.White), Argb(At(15, 28)));
            Mouse("MouseDoubleClick", 15, 38, 2);
            Assert.Equal(Argb(Color.Red), Argb(At(15, 28)));

            Tool(ToolType.CURVE);
            // The curve passes through the clicked points, so the middle point (40,15) is black
            // once the double-click ends it.
            Mouse("MouseDown", 30, 5);
            Mouse("MouseDown", 40, 15);
            Mouse("MouseDown", 55, 5);
            Mouse("MouseDoubleClick", 55, 5, 2);
            Assert.Equal(Argb(Color.Black), Argb(At(40, 15)));
        }

        [Fact]
        public void FillEraseAndText()
        {
            Open(White(60, 40));
            Tool(ToolType.RECT);
            Drag(10, 10, 30, 30);
            // Left-clicking (25,45) makes the drawing colour blue. The flood from (20,20) stops at
            // the black outline, so the edge stays black and the outside stays white.
            Palette(MouseButtons.Left, 25, 45);
            Tool(ToolType.FILL);
            Mouse("MouseDown", 20, 20);
            Mouse("MouseUp", 20, 20);
            Assert.Equal(Argb(Color.Blue), Argb(At(20, 20)));
            Assert.Equal(Argb(Color.White), Argb(At(5, 5)));
            Assert.Equal(Argb(Color.Black), Argb(At(10, 20)));

            Tool(ToolType.ERASE);
            // The eraser paints white along the drag, so (12,12) on its path is white again while
            // (16,16), just past its end, keeps the blue.
            Drag(0, 0, 15, 15);
            Assert.Equal(Argb(Color.White), Argb(At(12, 12)));
            Assert.Equal(Argb(Color.Blue), Argb(At(16, 16)));

            Open(White(60, 40));
            // Open here keeps the blue drawing colour, so the typed text is blue. The assert looks
            // for any bluish pixel in the top-left 30 x 20 area rather than at exact glyph
            // positions.
            Ui.Dismissing(() => Click("miText_Click"), Ui.Typing("Wx"));
            Assert.Contains(Enumerable.Range(0, 30).SelectMany(x => Enumerable.Range(0, 20).Select(y => At(x, y))), c => c.B > 200 && c.R < 100);
        }

        [Fact]
        public void SelectionClipboardDragAndUndo()
        {
            Open(White(30, 30));
            Tool(ToolType.LINE);
            Drag(2, 2, 4, 2);
            Tool(ToolType.SELECTION);
            // Copies the 5 x 5 corner that holds the line from (2,2) to (4,2); the flood below
            // then turns the rest of the picture red.
            Drag(0, 0, 5, 5);
            Click("miCopy_Click");
            Palette(MouseButtons.Left, 25, 5);
            Tool(ToolType.FILL);
            Mouse("MouseDown", 20, 20);
            Mouse("MouseUp", 20, 20);

            Tool(ToolType.SELECTION);
            Drag(10, 10, 15, 15);
            // Pasting into the selection at (10,10) shifts the copy by 10, so the line lands on x
            // 12 to 14 at y 12 and the copied white covers (11,11).
            Click("miPaste_Click");
            Assert.Equal(Argb(Color.White), Argb(At(11, 11)));
            Assert.Equal(Argb(Color.Black), Argb(At(13, 12)));
            Click("miCancelAction_Click");
            Assert.Equal(Argb(Color.Red), Argb(At(11, 11)));
            Drag(10, 10, 15, 15);
            // In transparent mode the copy's white pixels are skipped, so (11,11) keeps its red
            // while the line still lands at (13,12).
            Click("miTransparent_Click");
            Click("miPaste_Click");
            Assert.Equal(Argb(Color.Red), Argb(At(11, 11)));
            Assert.Equal(Argb(Color.Black), Argb(At(13, 12)));

            Drag(12, 12, 14, 13);
            Click("miCut_Click");
            Assert.Equal(Argb(Color.White), Argb(At(13, 12)));

            Drag(0, 0, 5, 5);
            // The drag tool moves the selected corner 20 to the right, so the line from x 2 to 4
            // goes to x 22 to 24 and white is left at its old place.
            Tool(ToolType.DRAG);
            Mouse("MouseDown", 2, 2);
            Mouse("MouseMove", 22, 2);
            Mouse("MouseUp", 22, 2);
            Assert.Equal(Argb(Color.Black), Argb(At(23, 2)));
            Assert.Equal(Argb(Color.White), Argb(At(3, 2)));

            Tool(ToolType.SELECTION);
            Click("miSelectAll_Click");
            Drag(20, 0, 28, 8);
            Click("miCrop_Click");
            Assert.Equal(new Size(8, 8), Image.Size);
            // The first cancel undoes only the crop, restoring 30 x 30 with the moved line; the
            // next one takes the move back, so (23,2) is red again.
            Click("miCancelAction_Click");
            Assert.Equal(new Size(30, 30), Image.Size);
            Assert.Equal(Argb(Color.Black), Argb(At(23, 2)));
            Click("miCancelAction_Click");
            Assert.Equal(Argb(Color.Red), Argb(At(23, 2)));
            Assert.Equal(Argb(Color.White), Argb(At(3, 2)));
            Assert.True(form.miRestoreAction.Enabled);
            Click("miRestoreAction_Click");
            Assert.Equal(Argb(Color.Black), Argb(At(23, 2)));
            Assert.True(form.tbbReturn.Enabled);

            // The corners are given end first, and the part is still 8 x 8 from (20,0), so its
            // (3,2) is image pixel (23,2).
            var part = new SaverEntry(Image, new PointF(28, 8), new PointF(20, 0));
            Assert.Equal(new Size(8, 8), part.image.Size);
            Assert.Equal(Argb(Color.Black), Argb(((Bitmap)part.image).GetPixel(3, 2)));
            Click("miSelectAll_Click");
            Click("miCrop_Click");
            Assert.Equal(new Size(30, 30), Image.Size);
        }

        [Fact]
        public void SizeDialogsRotationAndReflection()
        {
            Open(Pattern(40, 20));
            // The size dialog gets "abc" and 10, its error box is cancelled, and the next window,
            // the dialog again, gets 20 and 10.
            var messages = Ui.Dismissing(() => Click("miImageSize_Click"), Ui.Typing("abc", "10"), null, Ui.Typing("20", "10"));
            Assert.Contains(messages, m => m.StartsWith("Ошибка"));
            Assert.Equal(new Size(20, 10), Image.Size);
            // The zero width makes the error box the second window answered. It and the dialog
            // after it both close with Cancel, so the size stays 20 x 10.
            messages = Ui.Dismissing(() => Click("miCanvasSize_Click"), Ui.Typing("0", "12"), null);
            Assert.StartsWith("Ошибка", messages[1]);
            Assert.Equal(new Size(20, 10), Image.Size);
            Ui.Dismissing(() => Click("miCanvasSize_Click"), Ui.Typing("30", "12"));
            Assert.Equal(new Size(30, 12), Image.Size);
            // The canvas grows from 20 x 10 to 30 x 12, and the added area, such as (25,5), is
            // white.
            Assert.Equal(Argb(Color.White), Argb(At(25, 5)));

            Click("miRotate90_Click");
            Assert.Equal(new Size(12, 30), Image.Size);
            // Turning by 30 degrees enlarges the canvas, here from 12 x 30 to 24 x 31.
            Ui.Dismissing(() => Click("miRotateAngle_Click"), Ui.Typing("30"));
            Assert.Equal(new Size(24, 31), Image.Size);

            Open(Pattern(7, 5));
            Bitmap original = Ui.Pattern(7, 5);
            // The vertical flip sends row 4 of 5 to row 0, and the horizontal flip then sends
            // column 6 of 7 to column 0, so (0,0) holds the original (6,4).
            Click("miReflectVert_Click");
            Assert.Equal(original.GetPixel(3, 4), At(3, 0));
            Click("miReflectHorz_Click");
            Assert.Equal(original.GetPixel(6, 4), At(0, 0));
        }

        /// <summary>
        /// Opens the effects window, lets before adjust it, presses the named button and closes it,
        /// then reads the dot at (2,2). Effects build on each other until Open reloads the file.
        /// </summary>
        Color AfterEffect(string button, Action<Form> before = null)
        {
            Ui.Dismissing(() => Click("miEffects_Click"), f =>
            {
                before?.Invoke(f);
                Ui.Get<Button>(f, button).PerformClick();
                f.Close();
            });
            return At(2, 2);
        }

        [Fact]
        public void EffectsAndMoireChangeThePixels()
        {
            string file = Ui.Solid(Path.Combine(dir, "dot.png"), 5, 5, Color.White);
            using (var dot = new Bitmap(file))
            {
                dot.SetPixel(2, 2, Color.FromArgb(100, 150, 200));
                file = Path.Combine(dir, "dot2.png");
                dot.Save(file, ImageFormat.Png);
            }
            Open(file);
            // The dot (100,150,200) inverts to (155,105,55). Black and white turns that into 114
            // grey, a weighted mix rather than the plain average of 105, and a brightness change
            // of 20 gives 134.
            Assert.Equal(Color.FromArgb(155, 105, 55), AfterEffect("bInverseColors"));
            Assert.Equal(Color.FromArgb(114, 114, 114), AfterEffect("bBlakNWhite"));
            Assert.Equal(Color.FromArgb(134, 134, 134), AfterEffect("bChangeBrithness", f => Ui.Get<NumericUpDown>(f, "nDeltaB").Value = 20));
            Open(file);
            // Emboss turns the dot into 128 grey, and its neighbour (1,1) becomes (255,233,183).
            Assert.Equal(Color.FromArgb(128, 128, 128), AfterEffect("bEmboss"));
            Assert.Equal(Color.FromArgb(255, 233, 183), At(1, 1));
            Open(file);
            // Blur mixes the dot with its white neighbours, lifting it to (237,243,248).
            Assert.Equal(Color.FromArgb(237, 243, 248), AfterEffect("bBlur"));
            Open(file);
            Assert.Equal(Color.FromArgb(255, 255, 255), AfterEffect("button2"));

            Open(file);
            string black = Path.Combine(dir, "black.gif");
            using (var solid = new Bitmap(Ui.Solid(Path.Combine(dir, "black.png"), 5, 5, Color.Black)))
                solid.Save(black, ImageFormat.Gif);
            // The factor is typed with the current culture's decimal separator. Blending the black
            // GIF at 0.5 adds nothing, so the dot halves to (50,75,100).
            Ui.Dismissing(() => Ui.Call(form, "ApplyMuar", black), Ui.Typing(0.5f.ToString()));
            Assert.Equal(Color.FromArgb(50, 75, 100), At(2, 2));
        }

        [Fact]
        public void PaletteAndZoom()
        {
            Open(White(100, 50));
            Palette(MouseButtons.Left, 25, 5);
            Palette(MouseButtons.Right, 25, 25);
            Assert.Equal(Color.Red, ToolParams.color);
            Assert.Equal(Color.Green, ToolParams.bgcolor);

            Ui.Dismissing(() => Click("miFixedProportion_Click"), Ui.Typing("2"));
            Tool(ToolType.SELECTION);
            Drag(0, 0, 5, 10);
            // With proportion 2 the selection is twice as wide as it is high, so a drag to (5,10)
            // ends at (20,10).
            Assert.Equal(new PointF(20, 10), Ui.Get<PointF>(Editor, "SelectionEnd"));
            Click("miFixedProportion_Click");

            Click("miFit_Click");
            float scale = Ui.Get<float>(Editor, "scale");
            // Fit scales the 100 x 50 image so that one side matches the panel to within a pixel.
            Assert.True(Math.Abs(100 * scale - form.panel1.Width) < 1 || Math.Abs(50 * scale - form.panel1.Height) < 1);
        }
    }
}

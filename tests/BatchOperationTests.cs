/*
 * Drives wndBatchOperations through its handlers. An operation is picked by index in cbOperation
 * and added with bAdd_Click, and Ui.Dismissing answers its editor dialogs in turn with the given
 * actions, collecting texts the tests search. Run points the window at the source folder and a new
 * output folder and clicks Run. The tests check each operation's result, a chain, removal, and
 * refused input.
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
    /// The raster editor's batch window and the editors of its operations, through their handlers.
    /// </summary>
    public class BatchOperationTests
    {
        readonly string dir = Ui.TempDir();
        readonly string source;
        /// <summary>
        /// Built with the current culture so that float.Parse in the dialogs reads it back.
        /// </summary>
        static readonly string Half = 0.5f.ToString();

        public BatchOperationTests()
        {
            source = Path.Combine(dir, "in");
            Directory.CreateDirectory(source);
            Ui.Pattern(40, 20).Save(Path.Combine(source, "a.png"), ImageFormat.Png);
            Ui.Pattern(40, 20).Save(Path.Combine(source, "b.bmp"), ImageFormat.Bmp);
        }

        static wndBatchOperations Window()
        {
            var wnd = new wndBatchOperations();
            wnd.Show();
            return wnd;
        }

        static ListBox Chosen(wndBatchOperations wnd) => Ui.Get<ListBox>(wnd, "lbOperations");

        static System.Collections.Generic.List<string> Add(wndBatchOperations wnd, int operation, params Action<Form>[] answers)
        {
            Ui.Get<ComboBox>(wnd, "cbOperation").SelectedIndex = operation;
            return Ui.Dismissing(() => Ui.Click(wnd, "bAdd_Click"), answers);
        }

        string Run(wndBatchOperations wnd)
        {
            // Uses a fresh folder for each run, since one test runs several times.
            string output = Path.Combine(dir, "out" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(output);
            Ui.Get<TextBox>(wnd, "tbSource").Text = source;
            Ui.Get<TextBox>(wnd, "tbOutput").Text = output;
            Ui.Click(wnd, "bRun_Click");
            return output;
        }

        string RunOne(int operation, params Action<Form>[] answers)
        {
            var wnd = Window();
            Add(wnd, operation, answers);
            Assert.Single(Chosen(wnd).Items);
            return Run(wnd);
        }

        [Fact]
        public void EachOperationRunsOnTheFolderAndSavesInTheSourceFormat()
        {
            // Scale X 0.5 and Y 2 turn 40×20 into 20×40, and the BMP stays a BMP.
            string resized = RunOne(0, Ui.Typing(Half, "2"));
            Assert.Equal(new Size(20, 40), Ui.Read(Path.Combine(resized, "a.png")).Size);
            using (var bmp = new Bitmap(Path.Combine(resized, "b.bmp")))
                Assert.Equal(ImageFormat.Bmp.Guid, bmp.RawFormat.Guid);

            // Margins 5, 5, 2, 3 leave 30×15, starting at source pixel (5,2).
            string trimmed = RunOne(1, Ui.Typing("5", "5", "2", "3"));
            Bitmap t = Ui.Read(Path.Combine(trimmed, "b.bmp"));
            Assert.Equal(new Size(30, 15), t.Size);
            Assert.Equal(Ui.Pattern(40, 20).GetPixel(5, 2), t.GetPixel(0, 0));
            // Left and right add up to 45, more than the width of 40. The width and the x start
            // stay unchanged, while top and bottom still trim the height to 15.
            t = Ui.Read(Path.Combine(RunOne(1, Ui.Typing("25", "20", "2", "3")), "a.png"));
            Assert.Equal(new Size(40, 15), t.Size);
            Assert.Equal(Ui.Pattern(40, 20).GetPixel(0, 2), t.GetPixel(0, 0));

            // A cut at 0.25 gives a 10-pixel left part and a right part starting at x=10, so there
            // are two files per source.
            string cut = RunOne(2, Ui.Typing(0.25f.ToString()));
            Assert.Equal(new Size(10, 20), Ui.Read(Path.Combine(cut, "a_1.png")).Size);
            Assert.Equal(Ui.Pattern(40, 20).GetPixel(10, 3), Ui.Read(Path.Combine(cut, "a_2.png")).GetPixel(0, 3));
            Assert.Equal(4, Directory.GetFiles(cut).Length);

            string toSize = RunOne(3, Ui.Typing("10", "5"));
            Assert.Equal(new Size(10, 5), Ui.Read(Path.Combine(toSize, "a.png")).Size);

            var wnd = Window();
            // Operation 4 has no editor. A message says so, and the operation is still added.
            var messages = Add(wnd, 4);
            Assert.Contains(messages, m => m.Contains("не имеет настраиваемых параметров"));
            Assert.Single(Chosen(wnd).Items);
            Color grey = Ui.Read(Path.Combine(Run(wnd), "a.png")).GetPixel(3, 2);
            // Equal channels mean the result is grey.
            Assert.True(grey.R == grey.G && grey.G == grey.B);
        }

        [Fact]
        public void AChainRunsInOrder()
        {
            var wnd = Window();
            // Halving to 20×10 and then cutting at 0.5 gives 10×10 pieces.
            Add(wnd, 0, Ui.Typing(Half, Half));
            Add(wnd, 2, Ui.Typing(Half));
            Assert.Equal(new[] { "изменить размер, используя масштаб Х=" + Half + ", Y=" + Half, "разрезать вертикальной линией" },
                Chosen(wnd).Items.Cast<object>().Select(o => o.ToString()));
            string output = Run(wnd);
            Assert.Equal(new Size(10, 10), Ui.Read(Path.Combine(output, "b_1.bmp")).Size);
            Assert.Equal(new Size(10, 10), Ui.Read(Path.Combine(output, "a_2.png")).Size);

            // Removing the first entry leaves the cut.
            Chosen(wnd).SelectedIndex = 0;
            Ui.Click(wnd, "bRemove_Click");
            Assert.Equal("разрезать вертикальной линией", Chosen(wnd).Items[0].ToString());
        }

        [Fact]
        public void BadInputIsRefusedAndTheEditorStaysOpenAndCancelAddsNothing()
        {
            var wnd = Window();
            // 1.5 is refused with an error, the editor stays open, and 0.5 then adds one entry.
            var messages = Add(wnd, 2, Ui.Typing(1.5f.ToString()), null, Ui.Typing(Half));
            Assert.StartsWith("Ошибка", messages[1]);
            Assert.Contains("Значение должно быть от 0 до 1", messages[1]);
            Assert.Single(Chosen(wnd).Items);

            // Scale 0 and 1 fails the scale check, 'abc' fails to parse, and the last answers end
            // without adding anything, so the count stays at one.
            messages = Add(wnd, 0, Ui.Typing("0", "1"), null, Ui.Typing("abc"), null, null);
            Assert.Contains("Масштаб должен быть больше нуля", messages[1]);
            Assert.StartsWith("Ошибка", messages[3]);
            Assert.StartsWith("Изменить размер", messages[4]);

            // A trim margin that is not a number fails, and the list still holds just the cut.
            messages = Add(wnd, 1, Ui.Typing("x"), null, null);
            Assert.StartsWith("Ошибка", messages[1]);
            Assert.StartsWith("Обрезать поля", messages[2]);
            Assert.Single(Chosen(wnd).Items);
        }
    }
}

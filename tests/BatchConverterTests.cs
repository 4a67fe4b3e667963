/*
 * Drives a shown ImageEditorDlg through its private controls and handlers, which Ui finds by name.
 * Run builds the dialog from the given entries, sends the output to dir/out with overwrite
 * checked, applies the test's settings and clicks Start, so tests read results straight from that
 * folder. The tests check the entry list, the collapsible splitter, conversion and resizing,
 * watermark placement and opacity, and the progress panel.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImageEditor;
using ImageEditor.Controls;
using ImageEditor.PropCategory;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The batch converter's main dialog, driven through its own controls and handlers.
    /// </summary>
    public class BatchConverterTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test evaluates its own dir.
        /// </summary>
        readonly string dir = Ui.TempDir();

        ImageEditorDlg Dialog(params string[] args)
        {
            var dlg = new ImageEditorDlg(args);
            dlg.Show();
            return dlg;
        }

        static string[] Listed(ImageEditorDlg dlg) => Ui.Get<FileMngr>(dlg, "FileManager").fileLists;

        /// <summary>
        /// Gives three entries, all 40×20. The folder adds c.jpg, so a run writes three files.
        /// </summary>
        string[] TwoFilesAndAFolder()
        {
            string a = Path.Combine(dir, "a.png"), b = Path.Combine(dir, "b.bmp"), folder = Path.Combine(dir, "folder");
            Directory.CreateDirectory(folder);
            Ui.Pattern(40, 20).Save(a, ImageFormat.Png);
            Ui.Pattern(40, 20).Save(b, ImageFormat.Bmp);
            Ui.Pattern(40, 20).Save(Path.Combine(folder, "c.jpg"), ImageFormat.Jpeg);
            return new[] { a, b, folder };
        }

        [Fact]
        public void ArgumentsAreListedAndTheListSkipsRepeatsAndDeletes()
        {
            Assert.Empty(Listed(Dialog()));
            ImageEditorDlg dlg = Dialog("/x/one.png", "/x/two.jpg");
            Assert.Equal(new[] { "/x/one.png", "/x/two.jpg" }, Listed(dlg));

            FileMngr files = Ui.Get<FileMngr>(dlg, "FileManager");
            // Assigning fileLists appends rather than replaces, as the assertion below shows:
            // one.png is skipped as already listed, and three.gif goes after two.jpg.
            files.fileLists = new[] { "/x/one.png", "/x/three.gif" };
            Ui.Call(files, "AddOneItem", "/x/folder");
            // The second add of the same path is ignored.
            Ui.Call(files, "AddOneItem", "/x/folder");
            Assert.Equal(new[] { "/x/one.png", "/x/two.jpg", "/x/three.gif", "/x/folder" }, files.fileLists);

            ListView list = Ui.Get<ListView>(files, "FileList");
            // Items 0 and 2 are one.png and three.gif, so deleting them leaves two.jpg and the
            // folder.
            list.Items[0].Selected = true;
            list.Items[2].Selected = true;
            Ui.Click(files, "DeleteBt_Click");
            Assert.Equal(new[] { "/x/two.jpg", "/x/folder" }, files.fileLists);
        }

        [Fact]
        public void TheSplitterButtonCollapsesAndRestoresAndTheStripDrags()
        {
            ImageEditorDlg dlg = Dialog();
            SplitterControl splitter = Ui.Get<SplitterControl>(dlg, "MainSplitter");
            SplitContainer inner = Ui.Get<SplitContainer>(splitter, "ControlPanel");
            Button button = Ui.Get<Button>(splitter, "m_splitterBt");
            int before = splitter.SplitterDistance;

            button.PerformClick();
            Assert.True(inner.Panel2Collapsed);
            button.PerformClick();
            Assert.False(inner.Panel2Collapsed);
            Assert.Equal(before, splitter.SplitterDistance);

            // The drag goes from x=2 to x=-38, 40 pixels to the left, so the distance drops by 40.
            Ui.Call(splitter, "ControlPanel_Panel1_MouseDown", inner.Panel1, new MouseEventArgs(MouseButtons.Left, 1, 2, 50, 0));
            Ui.Call(splitter, "ControlPanel_Panel1_MouseMove", inner.Panel1, new MouseEventArgs(MouseButtons.Left, 0, -38, 50, 0));
            Ui.Call(splitter, "ControlPanel_Panel1_MouseUp", inner.Panel1, new MouseEventArgs(MouseButtons.Left, 1, -38, 50, 0));
            Assert.Equal(before - 40, splitter.SplitterDistance);
        }

        /// <summary>
        /// Overwrite is on because one test calls Run several times into the same out folder.
        /// </summary>
        ImageEditorDlg Run(Action<ImageEditorDlg> settings, string[] entries = null)
        {
            ImageEditorDlg dlg = Dialog(entries ?? TwoFilesAndAFolder());
            Ui.Get<TextBox>(dlg, "OutputPath").Text = Path.Combine(dir, "out");
            Ui.Get<CheckBox>(dlg, "CoverCheck").Checked = true;
            settings(dlg);
            Ui.Click(dlg, "StartBt_Click");
            return dlg;
        }

        string Out(string name) => Path.Combine(dir, "out", name);

        [Fact]
        public void TypeAndSizeSettingsRunOnTheFilesAndTheFolder()
        {
            ImageEditorDlg dlg = Run(d => Ui.Get<ComboBox>(d, "TypeCombo").SelectedItem = xImgInterface.FILE_TYPE.GIF);
            // Listed files get an upper-case extension, and the file found in the folder gets a
            // lower-case one.
            Assert.Equal(new[] { "a.GIF", "b.GIF", "c.gif" }, Directory.GetFiles(Path.Combine(dir, "out")).Select(Path.GetFileName).OrderBy(n => n));

            Run(d =>
            {
                // Rule 1 with 50 percent halves 40×20 to 20×10.
                Ui.Get<ComboBox>(d, "SizeRuleCombo").SelectedIndex = 1;
                Ui.Get<CBaseOnPercent>(d, "m_basePercent").Percent = 50;
            });
            Assert.Equal(new Size(20, 10), Ui.Read(Out("a.png")).Size);
            Assert.Equal(new Size(20, 10), Ui.Read(Out("c.jpg")).Size);

            Run(d =>
            {
                Ui.Get<ComboBox>(d, "SizeRuleCombo").SelectedIndex = 2;
                Assert.Same(Ui.Get<CBaseOnImageSize>(d, "m_baseImageSize"), Ui.Get<PropertyGrid>(d, "SizePropGrid").SelectedObject);
                // A 10×10 box with the lock checked keeps the 2:1 ratio, so 40×20 scales by 0.25
                // to 10×5.
                Ui.Get<CBaseOnImageSize>(d, "m_baseImageSize").width = 10;
                Ui.Get<CBaseOnImageSize>(d, "m_baseImageSize").height = 10;
                Ui.Get<CheckBox>(d, "SizeLockCheck").Checked = true;
            });
            Assert.Equal(new Size(10, 5), Ui.Read(Out("b.bmp")).Size);

            Run(d =>
            {
                Ui.Get<ComboBox>(d, "SizeRuleCombo").SelectedIndex = 3;
                // The assertion needs the BMP to be written in 1 to 1024 bytes.
                Ui.Get<CBaseOnFileSize>(d, "m_baseFileSize").FileSize = 1;
            });
            Assert.InRange(new FileInfo(Out("b.bmp")).Length, 1, 1024);
        }

        [Fact]
        public void WatermarksGoWhereTheMarkerWasDraggedWithTheChosenOpacity()
        {
            // Sets up a 4×4 blue mark on a 100×50 white image.
            string mark = Ui.Solid(Path.Combine(dir, "mark.png"), 4, 4, Color.Blue);
            string white = Ui.Solid(Path.Combine(dir, "white.png"), 100, 50, Color.White);

            ImageEditorDlg dlg = Run(d =>
            {
                Ui.Get<TextBox>(d, "WMImagePath").Text = mark;
                WMPosController pos = Ui.Get<WMPosController>(d, "WMPos");
                // Drags the marker by half the control's width and height. The checks expect the
                // mark to cover (51,26) but not (48,23), near the centre of 100×50.
                Ui.Call(pos, "WMPosController_MouseDown", pos, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Ui.Call(pos, "WMPosController_MouseMove", pos, new MouseEventArgs(MouseButtons.Left, 0, 5 + pos.Width / 2, 5 + pos.Height / 2, 0));
                Ui.Call(pos, "WMPosController_MouseUp", pos, new MouseEventArgs(MouseButtons.Left, 1, 5 + pos.Width / 2, 5 + pos.Height / 2, 0));
                // Opacity 100 leaves the mark's blue exact.
                Ui.Get<NumericUpDown>(d, "AlphaValue").Value = 100;
            }, new[] { white });
            Bitmap result = Ui.Read(Out("white.png"));
            Assert.Equal(Color.Blue.ToArgb(), result.GetPixel(51, 26).ToArgb());
            Assert.Equal(Color.White.ToArgb(), result.GetPixel(48, 23).ToArgb());

            Run(d =>
            {
                Ui.Get<TextBox>(d, "WMText").Text = "WM";
                // The text colour comes from this static field.
                utility.g_SelectedColor = Color.Red;
                Ui.Get<NumericUpDown>(d, "AlphaValue").Value = 60;
            }, new[] { white });
            Bitmap text = Ui.Read(Out("white.png"));
            // Only the top-left 30×20 pixels are scanned, and any pixel with G below 250 counts as
            // ink.
            var inked = Enumerable.Range(0, 30).SelectMany(x => Enumerable.Range(0, 20).Select(y => text.GetPixel(x, y))).Where(c => c.G < 250).ToList();
            Assert.NotEmpty(inked);
            // Red at 60 percent over white keeps R at 255 and gives G about 255×0.4 = 102, inside
            // 90 to 120.
            Assert.All(inked, c => Assert.InRange(c.G, 90, 120));
            Assert.All(inked, c => Assert.Equal(255, c.R));

            // Pressing 5 pixels past the centre and moving a quarter of the width to the right
            // turns iLeft from 50 into 75 while iTop stays 50, so iLeft follows percent of the
            // control width.
            WMPosController restored = Ui.Get<WMPosController>(Dialog(), "WMPos");
            restored.iLeft = 50;
            restored.iTop = 50;
            Ui.Call(restored, "WMPosController_MouseDown", restored, new MouseEventArgs(MouseButtons.Left, 1, restored.Width / 2 + 5, restored.Height / 2 + 5, 0));
            Ui.Call(restored, "WMPosController_MouseMove", restored, new MouseEventArgs(MouseButtons.Left, 0, restored.Width * 3 / 4 + 5, restored.Height / 2 + 5, 0));
            Assert.Equal(75, restored.iLeft);
            Assert.Equal(50, restored.iTop);
        }

        [Fact]
        public void ProgressShowsTheCountALinePerEntryAndTheEndCaption()
        {
            string[] entries = TwoFilesAndAFolder();
            ImageEditorDlg dlg = Run(d => { }, entries);
            ProgressPanel progress = Ui.Get<ProgressPanel>(dlg, "Progress");
            string log = Ui.Get<RichTextBox>(progress, "HistoryRecorder").Text;
            // The log must carry the count line with 3 and a line naming each entry.
            Assert.Contains("总共需要处理的文件数：3", log);
            Assert.All(entries, e => Assert.Contains(e, log));
            Assert.Equal("转换结束", progress.Text);
            // The bar counts three processed files.
            Assert.Equal(3, Ui.Get<ProgressBar>(progress, "FilesProgressBar").Value);
        }

    }
}

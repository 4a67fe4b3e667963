using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ImageEditor;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xImgInterface through ImgImpleFakeDll into the native stand-in stubs/ImgProviderKern.
    /// </summary>
    public class BatchEngineTests
    {
        readonly string dir = Ui.TempDir();
        readonly string output;

        public BatchEngineTests()
        {
            output = Path.Combine(dir, "out");
            Directory.CreateDirectory(output);
        }

        List<string> TwoFiles()
        {
            string a = Path.Combine(dir, "a.bmp"), b = Path.Combine(dir, "b.jpg");
            Ui.Pattern(40, 20).Save(a, ImageFormat.Bmp);
            Ui.Pattern(40, 20).Save(b, ImageFormat.Jpeg);
            return new List<string> { a, b };
        }

        Bitmap Result(string name)
        {
            using (var image = Image.FromFile(Path.Combine(output, name)))
                return new Bitmap(image);
        }

        int Run(System.Action<xImgInterface> add, xImgInterface.FILE_TYPE type = xImgInterface.FILE_TYPE.PNG, string watermark = null, string text = null)
        {
            var engine = new xImgInterface();
            engine.PushFileList(type, TwoFiles(), output, true, false, watermark, text);
            add(engine);
            return engine.DoImageModification();
        }

        [Fact]
        public void FormatConvertWritesEachFileInTheTargetType()
        {
            Run(e => e.AddFormatConvert(), xImgInterface.FILE_TYPE.GIF);
            foreach (string name in new[] { "a.GIF", "b.GIF" })
            {
                Assert.Equal("GIF8", new string(System.Text.Encoding.ASCII.GetChars(File.ReadAllBytes(Path.Combine(output, name)), 0, 4)));
                Assert.Equal(new Size(40, 20), Result(name).Size);
            }
        }

        [Fact]
        public void ScalesByPercentAndToABoxWithAndWithoutTheRatioLock()
        {
            Run(e => e.AddBasedOnPercent(50));
            Assert.Equal(new Size(20, 10), Result("a.PNG").Size);

            Run(e => e.AddBasedOnImgSize(30, 30, true));
            Assert.Equal(new Size(30, 15), Result("b.PNG").Size);

            Run(e => e.AddBasedOnImgSize(30, 30, false));
            Assert.Equal(new Size(30, 30), Result("a.PNG").Size);
        }

        [Fact]
        public void FileSizeRuleKeepsEachFileUnderTheLimit()
        {
            string big = Path.Combine(dir, "big.bmp");
            var noise = new Bitmap(300, 300);
            var random = new System.Random(1);
            for (int x = 0; x < 300; x++)
                for (int y = 0; y < 300; y++)
                    noise.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
            noise.Save(big, ImageFormat.Bmp);

            var engine = new xImgInterface();
            engine.PushFileList(xImgInterface.FILE_TYPE.JPEG, new List<string> { big }, output, true, false, null, null);
            engine.AddBasedOnFileSize(20);
            engine.DoImageModification();

            long size = new FileInfo(Path.Combine(output, "big.JPEG")).Length;
            Assert.InRange(size, 1, 20 * 1024);
        }

        [Fact]
        public void WatermarksAnImageAndATextAtTheirPositionWithTheirOpacity()
        {
            string mark = Ui.Solid(Path.Combine(dir, "mark.png"), 10, 10, Color.Red);
            Run(e => e.AddBasedOnImageWM(mark, 50, 50, 100), watermark: mark);
            Bitmap marked = Result("a.PNG");
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), marked.GetPixel(25, 12));
            Assert.Equal(Ui.Pattern(40, 20).GetPixel(5, 5), marked.GetPixel(5, 5));

            Run(e => e.AddBasedOnImageWM(mark, 0, 0, 50), watermark: mark);
            Color half = Result("a.PNG").GetPixel(0, 0);
            Assert.InRange(half.R, 120, 135);

            string plain = Ui.Solid(Path.Combine(dir, "plain.png"), 60, 30, Color.White);
            var engine = new xImgInterface();
            engine.PushFileList(xImgInterface.FILE_TYPE.PNG, new List<string> { plain }, output, true, false, null, "HI");
            engine.AddBasedOnStringWM("HI", 0, 0, 100, new Font(FontFamily.GenericSansSerif, 12), Color.Blue);
            engine.DoImageModification();
            Bitmap text = Result("plain.PNG");
            int blue = 0;
            for (int x = 0; x < 30; x++)
                for (int y = 0; y < 20; y++)
                    if (text.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb()) blue++;
            Assert.True(blue > 10);
            Assert.Equal(Color.White.ToArgb(), text.GetPixel(55, 25).ToArgb());
        }

        [Fact]
        public void AFolderInTheListIsProcessedIntoTheOutputFolder()
        {
            string folder = Path.Combine(dir, "folder");
            Directory.CreateDirectory(folder);
            Ui.Pattern(8, 4).Save(Path.Combine(folder, "x.png"), ImageFormat.Png);
            Ui.Pattern(8, 4).Save(Path.Combine(folder, "y.gif"), ImageFormat.Gif);
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not an image");

            var engine = new xImgInterface();
            engine.PushFileList(xImgInterface.FILE_TYPE.BMP, new List<string> { folder }, output, true, false, null, null);
            engine.AddBasedOnPercent(200);
            Assert.Equal(-1, engine.DoImageModification());

            Assert.Equal(new Size(16, 8), Result("x.bmp").Size);
            Assert.Equal(new Size(16, 8), Result("y.bmp").Size);
            Assert.Equal(2, Directory.GetFiles(output).Length);
        }

        [Fact]
        public void ConvertToSpecialTypeConvertsAListIntoAFolder()
        {
            xImgInterface.ConvertToSpecialType(xImgInterface.FILE_TYPE.ICO, TwoFiles(), output, true, false);
            byte[] ico = File.ReadAllBytes(Path.Combine(output, "a.ico"));
            Assert.Equal(new byte[] { 0, 0, 1, 0, 1, 0, 40, 20 }, ico.Take(8).ToArray());
            Assert.Equal(0x89, ico[22]);
            Assert.True(File.Exists(Path.Combine(output, "b.ico")));
        }

        [Fact]
        public void OverwriteOffKeepsAnExistingFileAndOnReplacesIt()
        {
            string existing = Path.Combine(output, "a.PNG");
            File.WriteAllText(existing, "kept");
            var engine = new xImgInterface();
            engine.PushFileList(xImgInterface.FILE_TYPE.PNG, TwoFiles(), output, false, false, null, null);
            engine.AddFormatConvert();
            engine.DoImageModification();
            Assert.Equal("kept", File.ReadAllText(existing));
            Assert.True(File.Exists(Path.Combine(output, "b.PNG")));

            Run(e => e.AddFormatConvert());
            Assert.Equal(new Size(40, 20), Result("a.PNG").Size);
        }

        [Fact]
        public void AnEmptyListOrNoMethodsRunsNothing()
        {
            var engine = new xImgInterface();
            engine.AddFormatConvert();
            Assert.Equal(0, engine.DoImageModification());
            Assert.Equal(0, engine.PushFileList(xImgInterface.FILE_TYPE.PNG, new List<string>(), output, true, false, null, null));

            var noMethods = new xImgInterface();
            noMethods.PushFileList(xImgInterface.FILE_TYPE.PNG, TwoFiles(), output, true, false, null, null);
            Assert.Equal(0, noMethods.DoImageModification());
            Assert.Empty(Directory.GetFiles(output));
        }
    }
}

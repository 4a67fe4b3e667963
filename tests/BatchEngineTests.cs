/*
 * Exercises xImgInterface without the UI. PushFileList gives the target type, the files, the
 * output folder and an overwrite flag, the Add methods choose the work, and DoImageModification
 * runs it. Each test writes into its own dir/out, which the constructor creates, and reads the
 * results back as bitmaps or raw bytes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ImageEditor;
using ImageEditor.PropCategory;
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

        Bitmap Result(string name) => Ui.Read(Path.Combine(output, name));

        /// <summary>
        /// Overwrite, the fourth argument, is on, so repeated runs replace their results.
        /// </summary>
        int Run(System.Action<xImgInterface> add, xImgInterface.FILE_TYPE type = xImgInterface.FILE_TYPE.PNG)
        {
            var engine = new xImgInterface();
            engine.PushFileList(type, TwoFiles(), output, true, false, null, null);
            add(engine);
            return engine.DoImageModification();
        }

        [Fact]
        public void FormatConvertWritesEachFileInTheTargetType()
        {
            Run(e => e.AddFormatConvert(), xImgInterface.FILE_TYPE.GIF);
            foreach (string name in new[] { "a.GIF", "b.GIF" })
            {
                // GIF files begin with the ASCII signature GIF8.
                Assert.Equal("GIF8", new string(System.Text.Encoding.ASCII.GetChars(File.ReadAllBytes(Path.Combine(output, name)), 0, 4)));
                Assert.Equal(new Size(40, 20), Result(name).Size);
            }
            // A string must survive the round trip through an unmanaged pointer.
            Assert.Equal("a.GIF", utility.PtrToString(utility.StringToPtr("a.GIF")));
        }

        [Fact]
        public void ConvertToSpecialTypeConvertsAListIntoAFolder()
        {
            xImgInterface.ConvertToSpecialType(xImgInterface.FILE_TYPE.ICO, TwoFiles(), output, true, false);
            byte[] ico = File.ReadAllBytes(Path.Combine(output, "a.ico"));
            // Checks the ICO header: reserved 0, type 1 for an icon, one image, then its width 40
            // and height 20.
            Assert.Equal(new byte[] { 0, 0, 1, 0, 1, 0, 40, 20 }, ico.Take(8).ToArray());
            // Offset 22 is just past the 6-byte header and one 16-byte directory entry. 0x89
            // starts the PNG signature, so the image is stored as PNG.
            Assert.Equal(0x89, ico[22]);
            Assert.True(File.Exists(Path.Combine(output, "b.ico")));
        }

        [Fact]
        public void OverwriteOffKeepsAnExistingFileAndOnReplacesIt()
        {
            // A text file named a.PNG shows that with overwrite off an existing output is left
            // alone, while b.PNG is still written.
            string existing = Path.Combine(output, "a.PNG");
            File.WriteAllText(existing, "kept");
            var engine = new xImgInterface();
            engine.PushFileList(xImgInterface.FILE_TYPE.PNG, TwoFiles(), output, false, false, null, null);
            engine.AddFormatConvert();
            engine.DoImageModification();
            Assert.Equal("kept", File.ReadAllText(existing));
            Assert.True(File.Exists(Path.Combine(output, "b.PNG")));

            // With overwrite on, the same name now holds the 40×20 image.
            Run(e => e.AddFormatConvert());
            Assert.Equal(new Size(40, 20), Result("a.PNG").Size);
        }

        [Fact]
        public void AnEmptyListOrNoMethodsRunsNothing()
        {
            var engine = new xImgInterface();
            // Methods without a file list do nothing and return 0. An empty list also returns 0,
            // and a list with no methods writes no files.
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

/*
 * Keeps one working bitmap, shows it in the picture box, runs the selected tab's filter on it, and
 * reads or writes it through file dialogs. Files ending in .ubi go through the UBI library; other
 * files use GDI+ loading, with FormatOf choosing the encoder on save. OpenImagePath and Saved are
 * properties whose setters rebuild the window title, so the title follows the current file and any
 * unsaved change. Apply replaces the bitmap and marks it unsaved; open, save and save-as mark it
 * saved, and reset reloads it from OpenImagePath.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UBIImageFormat;

namespace ImageEditor
{
    public partial class ImageEditorWindow : Form
    {
        /// <summary>
        /// Static, so it is shared by every window instance. Filters read from it, and Apply and
        /// LoadImage replace it along with the displayed image.
        /// </summary>
        public static Bitmap CurrentImage;
        private const string Version = "1.0.1";
        /// <summary>
        /// The setter rebuilds the title on every assignment, even when the path is unchanged.
        /// </summary>
        private string OpenImagePath { get { return openimagepath; } set { openimagepath = value; UpdateWindowTitle(); } }
        private string openimagepath = "";
        /// <summary>
        /// The setter returns early when the value is unchanged. Until a setter runs, the title
        /// stays as the Designer's "ImageEditor".
        /// </summary>
        private bool Saved { get { return saved; } set { if (saved == value) return; saved = value; UpdateWindowTitle(); } }
        private bool saved = true;

        public ImageEditorWindow() => InitializeComponent();
        private void ImageEditorWindow_Load(object sender, EventArgs e)
        {

        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new()
            {

                Filter = "Image files (*.png;*.ubi;*.jpg;*.jpeg;*.bmp;*.gif)|*.png;*.ubi;*.jpg;*.jpeg;*.bmp;*.gif",
                FilterIndex = 0,
                RestoreDirectory = true,
                CheckFileExists = true,
                CheckPathExists = true,
                AddExtension = true,
                DefaultExt = ".png",
                InitialDirectory = "",
                Title = "Open Image",
                ValidateNames = true
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // LoadImage takes the new path only once the file has loaded.
                LoadImage(openFileDialog.FileName);

                Saved = true;
            }
        }


        private void SaveFileMenuOption_Click(object sender, EventArgs e)
        {
            // An empty path means no file has been opened or saved yet. The dialog's starting name
            // is then derived from that empty path, so it opens blank.
            if (OpenImagePath == "")//If this is a new image then switch to SaveAs
            {
                SaveFileDialog saveFileDialog = new()
                {
                    Filter = "Image files (*.png;*.ubi;*.jpg;*.jpeg;*.bmp;*.gif)|*.png;*.ubi;*.jpg;*.jpeg;*.bmp;*.gif",
                    FilterIndex = 0,
                    RestoreDirectory = true,
                    CheckPathExists = true,
                    AddExtension = true,
                    DefaultExt = ".png",
                    InitialDirectory = "",
                    Title = "Save image",
                    ValidateNames = true,
                    FileName = Path.GetFileNameWithoutExtension(OpenImagePath),
                    OverwritePrompt = true,
                };

                if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

                // The path is set before writing, so if a UBI write fails, later plain Saves still
                // target this file.
                OpenImagePath = saveFileDialog.FileName;
            }


            // The extension is compared in lower case, so "A.UBI" also goes through UBI. Other
            // names go to FormatOf: "a.JPG" gives ".jpg" and JPEG, while an unknown extension such
            // as ".tif" is written as PNG data.
            if (Path.GetExtension(OpenImagePath).ToLowerInvariant() == ".ubi")
            {
                try
                {
                    UBIImageFormat.UBI.SaveImageToFile(OpenImagePath, UBIImageFormat.UBI.ImageToUBIImage(ImageDisplayBox.Image));
                }
                catch (Exception ex)
                {
                    // Returning here skips Saved = true, so the title keeps its '*'.
                    MessageBox.Show($"Error when saving image to file ({OpenImagePath}).\nException : {ex}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                ImageDisplayBox.Image.Save(OpenImagePath, FormatOf(OpenImagePath));
            }

            Saved = true;
        }

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            OperationProgressBar.Value = 0;

            OperationProgressBar.Value = 50;

            Bitmap bitmap;

            // Each case must match a tab Name set in the Designer exactly; a renamed tab falls
            // through to the default error.
            switch (FilterSelect.SelectedTab.Name)
            {
                case "ToGreyscalePage":

                    // The last branch also runs if neither of the first two buttons is checked.
                    if (AverageRadioButton.Checked)
                    {
                        bitmap = ImageFilters.ToGreyscale(CurrentImage, GreyscaleMode.Average);
                    }
                    else if (ColourimetricRadioButton.Checked)
                    {
                        bitmap = ImageFilters.ToGreyscale(CurrentImage, GreyscaleMode.Colourimetric);
                    }
                    else
                    {
                        bitmap = ImageFilters.ToGreyscale(CurrentImage, GreyscaleMode.ThreeWayDivide);
                    }
                    break;
                case "ToChromaPage":
                    // Alpha is fixed at 255. Each channel comes from an up-down control whose
                    // maximum is 255, and whose minimum is left at the default of 0.
                    bitmap = ImageFilters.ToMonoColour(CurrentImage, Color.FromArgb(255, (int)ToChromaRValue.Value, (int)ToChromaGValue.Value, (int)ToChromaBValue.Value));
                    break;
                case "Invert":
                    bitmap = ImageFilters.Invert(CurrentImage);
                    break;
                case "ChromaKey":
                    bitmap = ImageFilters.ChromaKey(CurrentImage, Color.FromArgb(255, (int)ChromaKeyRValue.Value, (int)ChromaKeyGValue.Value, (int)ChromaKeyBValue.Value));
                    break;
                case "FloorCeilingLuminenceSnap":
                    // The two percentages are decimals from 0 to 1 with six places, cast to float;
                    // their Designer defaults are 0.25 and 0.75.
                    bitmap = ImageFilters.FloorCeilingLuminenceSnap(CurrentImage,
                        Color.FromArgb(255, (int)FloorSnapColourRValue.Value, (int)FloorSnapColourGValue.Value, (int)FloorSnapColourBValue.Value),
                        Color.FromArgb(255, (int)CeilingSnapColourRValue.Value, (int)CeilingSnapColourGValue.Value, (int)CeilingSnapColourBValue.Value),
                        (float)FloorSnapPercentValue.Value, (float)CeilingSnapPercentValue.Value);
                    break;
                default:
                    // Resets the bar and returns without touching the image or the saved state.
                    MessageBox.Show("Invalid tab : " + FilterSelect.SelectedTab.Name, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    OperationProgressBar.Value = 0;
                    return;
            }

            GC.Collect();

            // Both are replaced so the next Apply works on this result, which lets filters be
            // stacked. Refresh repaints the box at once.
            CurrentImage = bitmap;
            ImageDisplayBox.Image = bitmap;
            ImageDisplayBox.Refresh();

            OperationProgressBar.Value = 100;

            // Adds the '*' to the title until the next save or load.
            Saved = false;
        }

        private void OptionsReset_Click(object sender, EventArgs e)
        {

            GC.Collect();

            // With no file behind the image there is nothing to reload, so Reset does nothing.
            if (OpenImagePath == "") return;

            // Re-reading the file discards every applied filter, and LoadImage also marks the
            // image saved.
            LoadImage(OpenImagePath);

            ImageDisplayBox.Image = CurrentImage;

        }

        private void LoadImage(string filename)
        {
            // This runs before the load is tried, so the '*' is cleared even when a UBI load fails
            // and returns.
            Saved = true;

            if (Path.GetExtension(filename).ToLowerInvariant() == ".ubi")
            {
                try
                {
                    // If this throws, the previous image and its path stay as they are.
                    CurrentImage = UBIImageFormat.UBI.LoadImageFromFile(filename).Bitmap;
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Error when opening file ({filename})\nException : {ex}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                // Copying into a new Bitmap and disposing the source releases GDI+'s lock on the
                // file, so the image can later be saved back over the same path.
                using (Image image = Image.FromFile(filename))
                    CurrentImage = new Bitmap(image);
            }

            // This is reached only after a successful load, so the display and the path change
            // together.
            ImageDisplayBox.Image = CurrentImage;
            OpenImagePath = filename;
        }

        /// <summary>
        /// The format that a file name's extension names; PNG for any other extension.
        /// </summary>
        private static ImageFormat FormatOf(string path) => Path.GetExtension(path).ToLowerInvariant() switch
        {
            ".jpg" or ".jpeg" => ImageFormat.Jpeg,
            ".bmp" => ImageFormat.Bmp,
            ".gif" => ImageFormat.Gif,
            _ => ImageFormat.Png
        };

        /// <summary>
        /// With unsaved changes and a file open, the title reads e.g. "Image Editor V1.0.1* -
        /// (a.png)". With no file, it stops after the version and the optional '*'.
        /// </summary>
        private void UpdateWindowTitle()
        {
            Text = "Image Editor V" + Version;
            if (!Saved) Text += '*';

            if (OpenImagePath == "")
                return;
            Text += " - (" + OpenImagePath + ')';
        }

        /// <summary>
        /// Prefilled with the current file's name without its extension. Unlike Save, it always
        /// asks for a file and only changes the path after the write succeeds.
        /// </summary>
        private void SaveAsMenu_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new()
            {
                Filter = "Image files (*.png;*.ubi;*.jpg;*.jpeg;*.bmp;*.gif)|*.png;*.ubi;*.jpg;*.jpeg;*.bmp;*.gif",
                FilterIndex = 0,
                RestoreDirectory = true,
                CheckPathExists = true,
                AddExtension = true,
                DefaultExt = ".png",
                InitialDirectory = "",
                Title = "Save image",
                ValidateNames = true,
                FileName = Path.GetFileNameWithoutExtension(OpenImagePath),
                OverwritePrompt = true,
            };

            if (saveFileDialog.ShowDialog() != DialogResult.OK) return;

            if (Path.GetExtension(saveFileDialog.FileName).ToLowerInvariant() == ".ubi")
            {
                try
                {
                    // The UBI library converts the displayed image before saving it. If that
                    // fails, the catch below leaves both the path and the saved state unchanged.
                    UBIImageFormat.UBI.SaveImageToFile(saveFileDialog.FileName, UBIImageFormat.UBI.ImageToUBIImage(ImageDisplayBox.Image));
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Error when saving image to file ({saveFileDialog.FileName}).\nException : {ex}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                // Encoded in the format named by the chosen extension, as in Save.
                ImageDisplayBox.Image.Save(saveFileDialog.FileName, FormatOf(saveFileDialog.FileName));
            }

            // The path is switched once the file is written, so later plain Saves go to the new file.
            OpenImagePath = saveFileDialog.FileName;
            Saved = true;
        }
    }
}

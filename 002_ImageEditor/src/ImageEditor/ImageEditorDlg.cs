/*
 * The form gathers the batch settings: output type, a size rule edited in a property grid, an
 * image and/or text watermark with font, colour, position and opacity, and an output folder.
 * StartBt_Click walks the file list and builds a fresh xImgInterface for each file. AddMethods
 * fills that interface from the current controls, then the file is processed and reported to the
 * progress panel. The watermark position arrives through WMPos's callback. The colour is shared
 * through utility.g_SelectedColor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ImageEditor.Controls;
using ImageEditor.PropCategory;

namespace ImageEditor
{
    /// <summary>
    /// 批量处理主窗口：左边是文件列表，右边是处理设置和进度。
    /// </summary>
    public partial class ImageEditorDlg : Form
    {
        /// <summary>
        /// These rule objects live as long as the form, so values edited in the grid survive
        /// switching rules. AddMethods reads them when processing starts.
        /// </summary>
        private CBaseOnPercent               m_basePercent = new CBaseOnPercent();
        private CBaseOnImageSize             m_baseImageSize = new CBaseOnImageSize();
        private CBaseOnFileSize              m_baseFileSize = new CBaseOnFileSize();
        /// <summary>
        /// Watermark position as whole percentages of the image, from WMPos's drag.
        /// </summary>
        private Point                        m_wmPosition = Point.Empty;
        /// <summary>
        /// Starts as the form's font in the constructor and changes only when the font dialog
        /// returns OK.
        /// </summary>
        private Font                         m_wmFont;

        public ImageEditorDlg(string[] args)
        {
            InitializeComponent();
            // If any setup step throws, the steps after it are skipped and the error is only
            // traced; the form still opens.
            try {
                m_wmFont = this.Font;
                // The button's text colour shows the watermark colour currently held in
                // utility.g_SelectedColor.
                WMColorBt.ForeColor = utility.g_SelectedColor;
                // The items are the enum values themselves, which lets StartBt_Click cast
                // SelectedItem straight back to FILE_TYPE.
                TypeCombo.DataSource = Enum.GetValues(typeof(xImgInterface.FILE_TYPE));
                // Setting index 0 raises SizeRuleCombo_SelectedIndexChanged, which empties the
                // grid and disables the lock check.
                SizeRuleCombo.SelectedIndex = 0;
                // WMPos gets the designer's starting value of 100 here, then every later change
                // through AlphaValue_ValueChanged.
                WMPos.AlphaValue = (int)AlphaValue.Value;
                WMPos.WMPosChangedEvent = new WaterMarkPosChanged_handler(this.WMPos_PosChanged);
                FileManager.fileLists = args;
            }
            catch (Exception ex) {
                Trace.WriteLine("ImageEditorDlg error: " + ex.Message);
            }
        }

        private void WMPos_PosChanged(object sender, WaterMarkPosArgs e)
        {
            m_wmPosition = new Point(e.X, e.Y);
        }

        private void AlphaValue_ValueChanged(object sender, EventArgs e)
        {
            WMPos.AlphaValue = (int)AlphaValue.Value;
        }

        /// <summary>
        /// The chosen size rule is edited in the property grid; the lock only applies to the image
        /// size rule.
        /// </summary>
        private void SizeRuleCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Positions match the combo items: 0 (no change) maps to null and clears the grid, 1
            // is percent, 2 is image size, 3 is file size.
            object[] rules = { null, m_basePercent, m_baseImageSize, m_baseFileSize };
            SizePropGrid.SelectedObject = rules[SizeRuleCombo.SelectedIndex];
            SizeLockCheck.Enabled = SizeRuleCombo.SelectedIndex == 2;
        }

        private void WMImageBt_Click(object sender, EventArgs e)
        {
            string path = utility.OpenDialogFileName(this);
            // An empty string means no file was chosen, and the existing path is kept.
            if (path != string.Empty) {
                WMImagePath.Text = path;
            }
        }

        private void WMFontBt_Click(object sender, EventArgs e)
        {
            using (FontDialog dialog = new FontDialog()) {
                dialog.Font = m_wmFont;
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    m_wmFont = dialog.Font;
                }
            }
        }

        private void WMColorBt_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog()) {
                dialog.Color = utility.g_SelectedColor;
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    // Storing the colour in the shared field makes the next dialog open on it, and
                    // AddMethods passes it to the text watermark.
                    utility.g_SelectedColor = dialog.Color;
                    WMColorBt.ForeColor = dialog.Color;
                }
            }
        }

        private void OutputBt_Click(object sender, EventArgs e)
        {
            string path = utility.GetPathByDialog(this);
            // Null means no folder was chosen, and the existing text is kept.
            if (path != null) {
                OutputPath.Text = path;
            }
        }

        /// <summary>
        /// Queues the chosen methods: the type conversion always, then the size rule and the
        /// watermarks that are set.
        /// </summary>
        private void AddMethods(xImgInterface imgInterface)
        {
            imgInterface.AddFormatConvert();
            // Index 0 (no change) matches no case, so no size step is queued.
            switch (SizeRuleCombo.SelectedIndex) {
                case 1:
                    imgInterface.AddBasedOnPercent(m_basePercent.Percent);
                    break;
                case 2:
                    imgInterface.AddBasedOnImgSize(m_baseImageSize.width, m_baseImageSize.height, SizeLockCheck.Checked);
                    break;
                case 3:
                    imgInterface.AddBasedOnFileSize(m_baseFileSize.FileSize);
                    break;
            }
            // Both watermarks can be queued together and then share the same position and opacity.
            if (WMImagePath.Text != string.Empty) {
                imgInterface.AddBasedOnImageWM(WMImagePath.Text, m_wmPosition.X, m_wmPosition.Y, WMPos.AlphaValue);
            }
            if (WMText.Text != string.Empty) {
                imgInterface.AddBasedOnStringWM(WMText.Text, m_wmPosition.X, m_wmPosition.Y, WMPos.AlphaValue, m_wmFont, utility.g_SelectedColor);
            }
        }

        /// <summary>
        /// Runs the list one entry at a time, so the progress panel can follow each one.
        /// </summary>
        private void StartBt_Click(object sender, EventArgs e)
        {
            try {
                string[] files = FileManager.fileLists;
                // An empty list only logs a message and returns before any folder prompt.
                if (files.Length == 0) {
                    Progress.AddHistroyString("文件列表为空，没有需要处理的文件");
                    return;
                }
                // With no output folder, the user is asked for one; cancelling ends the run
                // without any message.
                if (OutputPath.Text == string.Empty) {
                    string path = utility.GetPathByDialog(this);
                    if (path == null) {
                        return;
                    }
                    OutputPath.Text = path;
                }
                xImgInterface.FILE_TYPE type = (xImgInterface.FILE_TYPE)TypeCombo.SelectedItem;
                Progress.AddStartString("开始处理图片，输出到：" + OutputPath.Text);
                Progress.fileCount = files.Length;
                foreach (string file in files) {
                    // Each file gets a new interface, so queued methods never pile up across
                    // files. AddMethods runs again for every file.
                    xImgInterface imgInterface = new xImgInterface();
                    AddMethods(imgInterface);
                    // The list holds this one file, which lets Progress.FinishedOneStep report
                    // after each image.
                    imgInterface.PushFileList(type, new List<string> { file }, OutputPath.Text, CoverCheck.Checked, false, WMImagePath.Text, WMText.Text);
                    imgInterface.DoImageModification();
                    Progress.FinishedOneStep(file);
                }
                Progress.AddHistroyString("全部处理完成");
            }
            catch (Exception ex) {
                // An exception from any file ends the whole loop, so later files are skipped and
                // the completion line is not written.
                Trace.WriteLine("StartBt_Click error:" + ex.Message);
            }
        }
    }
}

namespace ImageEditor
{
    partial class ImageEditorDlg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.MainSplitter = new ImageEditor.SplitterControl();
            this.FileManager = new ImageEditor.Controls.FileMngr();
            this.SettingPanel = new System.Windows.Forms.Panel();
            this.TypeLabel = new System.Windows.Forms.Label();
            this.TypeCombo = new System.Windows.Forms.ComboBox();
            this.SizeLabel = new System.Windows.Forms.Label();
            this.SizeRuleCombo = new System.Windows.Forms.ComboBox();
            this.SizeLockCheck = new System.Windows.Forms.CheckBox();
            this.SizePropGrid = new System.Windows.Forms.PropertyGrid();
            this.WMImageLabel = new System.Windows.Forms.Label();
            this.WMImagePath = new System.Windows.Forms.TextBox();
            this.WMImageBt = new System.Windows.Forms.Button();
            this.WMTextLabel = new System.Windows.Forms.Label();
            this.WMText = new System.Windows.Forms.TextBox();
            this.WMFontBt = new System.Windows.Forms.Button();
            this.WMColorBt = new System.Windows.Forms.Button();
            this.WMPosLabel = new System.Windows.Forms.Label();
            this.WMPos = new ImageEditor.Controls.WMPosController();
            this.AlphaLabel = new System.Windows.Forms.Label();
            this.AlphaValue = new System.Windows.Forms.NumericUpDown();
            this.OutputLabel = new System.Windows.Forms.Label();
            this.OutputPath = new System.Windows.Forms.TextBox();
            this.OutputBt = new System.Windows.Forms.Button();
            this.CoverCheck = new System.Windows.Forms.CheckBox();
            this.StartBt = new System.Windows.Forms.Button();
            this.Progress = new ImageEditor.Controls.ProgressPanel();
            this.MainSplitter.Panel1.SuspendLayout();
            this.MainSplitter.Panel2.SuspendLayout();
            this.SettingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AlphaValue)).BeginInit();
            this.SuspendLayout();
            // 
            // MainSplitter
            // 
            this.MainSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainSplitter.Name = "MainSplitter";
            this.MainSplitter.Size = new System.Drawing.Size(900, 640);
            this.MainSplitter.SplitterDistance = 520;
            this.MainSplitter.CollapseToward = ImageEditor.Toword.RIGHT;
            this.MainSplitter.Panel1.Controls.Add(this.FileManager);
            this.MainSplitter.Panel2.Controls.Add(this.SettingPanel);
            this.MainSplitter.Panel2.Controls.Add(this.Progress);
            // 
            // FileManager
            // 
            this.FileManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileManager.Name = "FileManager";
            // 
            // SettingPanel
            // 
            this.SettingPanel.AutoScroll = true;
            this.SettingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SettingPanel.Name = "SettingPanel";
            this.SettingPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.TypeLabel, this.TypeCombo, this.SizeLabel, this.SizeRuleCombo, this.SizeLockCheck,
                this.SizePropGrid, this.WMImageLabel, this.WMImagePath, this.WMImageBt, this.WMTextLabel,
                this.WMText, this.WMFontBt, this.WMColorBt, this.WMPosLabel, this.WMPos, this.AlphaLabel,
                this.AlphaValue, this.OutputLabel, this.OutputPath, this.OutputBt, this.CoverCheck, this.StartBt});
            // 
            // TypeLabel, TypeCombo
            // 
            this.TypeLabel.Location = new System.Drawing.Point(8, 11);
            this.TypeLabel.Size = new System.Drawing.Size(80, 20);
            this.TypeLabel.Text = "目标格式：";
            this.TypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TypeCombo.Location = new System.Drawing.Point(90, 8);
            this.TypeCombo.Name = "TypeCombo";
            this.TypeCombo.Size = new System.Drawing.Size(150, 21);
            // 
            // SizeLabel, SizeRuleCombo, SizeLockCheck, SizePropGrid
            // 
            this.SizeLabel.Location = new System.Drawing.Point(8, 41);
            this.SizeLabel.Size = new System.Drawing.Size(80, 20);
            this.SizeLabel.Text = "尺寸调整：";
            this.SizeRuleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SizeRuleCombo.Items.AddRange(new object[] { "不调整", "按百分比", "按图片尺寸", "按文件大小" });
            this.SizeRuleCombo.Location = new System.Drawing.Point(90, 38);
            this.SizeRuleCombo.Name = "SizeRuleCombo";
            this.SizeRuleCombo.Size = new System.Drawing.Size(150, 21);
            this.SizeRuleCombo.SelectedIndexChanged += new System.EventHandler(this.SizeRuleCombo_SelectedIndexChanged);
            this.SizeLockCheck.Location = new System.Drawing.Point(250, 38);
            this.SizeLockCheck.Name = "SizeLockCheck";
            this.SizeLockCheck.Size = new System.Drawing.Size(110, 21);
            this.SizeLockCheck.Text = "锁定宽高比";
            this.SizePropGrid.HelpVisible = false;
            this.SizePropGrid.ToolbarVisible = false;
            this.SizePropGrid.Location = new System.Drawing.Point(8, 66);
            this.SizePropGrid.Name = "SizePropGrid";
            this.SizePropGrid.Size = new System.Drawing.Size(350, 90);
            // 
            // WMImageLabel, WMImagePath, WMImageBt
            // 
            this.WMImageLabel.Location = new System.Drawing.Point(8, 167);
            this.WMImageLabel.Size = new System.Drawing.Size(80, 20);
            this.WMImageLabel.Text = "水印图片：";
            this.WMImagePath.Location = new System.Drawing.Point(90, 164);
            this.WMImagePath.Name = "WMImagePath";
            this.WMImagePath.Size = new System.Drawing.Size(190, 20);
            this.WMImageBt.Location = new System.Drawing.Point(286, 162);
            this.WMImageBt.Name = "WMImageBt";
            this.WMImageBt.Size = new System.Drawing.Size(72, 24);
            this.WMImageBt.Text = "浏览...";
            this.WMImageBt.Click += new System.EventHandler(this.WMImageBt_Click);
            // 
            // WMTextLabel, WMText, WMFontBt, WMColorBt
            // 
            this.WMTextLabel.Location = new System.Drawing.Point(8, 197);
            this.WMTextLabel.Size = new System.Drawing.Size(80, 20);
            this.WMTextLabel.Text = "水印文字：";
            this.WMText.Location = new System.Drawing.Point(90, 194);
            this.WMText.Name = "WMText";
            this.WMText.Size = new System.Drawing.Size(110, 20);
            this.WMFontBt.Location = new System.Drawing.Point(206, 192);
            this.WMFontBt.Name = "WMFontBt";
            this.WMFontBt.Size = new System.Drawing.Size(72, 24);
            this.WMFontBt.Text = "字体...";
            this.WMFontBt.Click += new System.EventHandler(this.WMFontBt_Click);
            this.WMColorBt.Location = new System.Drawing.Point(286, 192);
            this.WMColorBt.Name = "WMColorBt";
            this.WMColorBt.Size = new System.Drawing.Size(72, 24);
            this.WMColorBt.Text = "颜色...";
            this.WMColorBt.Click += new System.EventHandler(this.WMColorBt_Click);
            // 
            // WMPosLabel, WMPos, AlphaLabel, AlphaValue
            // 
            this.WMPosLabel.Location = new System.Drawing.Point(8, 227);
            this.WMPosLabel.Size = new System.Drawing.Size(80, 20);
            this.WMPosLabel.Text = "水印位置：";
            this.WMPos.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.WMPos.Location = new System.Drawing.Point(90, 224);
            this.WMPos.Name = "WMPos";
            this.WMPos.Size = new System.Drawing.Size(200, 130);
            this.AlphaLabel.Location = new System.Drawing.Point(8, 367);
            this.AlphaLabel.Size = new System.Drawing.Size(80, 20);
            this.AlphaLabel.Text = "不透明度：";
            this.AlphaValue.Location = new System.Drawing.Point(90, 364);
            this.AlphaValue.Name = "AlphaValue";
            this.AlphaValue.Size = new System.Drawing.Size(70, 20);
            this.AlphaValue.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.AlphaValue.ValueChanged += new System.EventHandler(this.AlphaValue_ValueChanged);
            // 
            // OutputLabel, OutputPath, OutputBt, CoverCheck
            // 
            this.OutputLabel.Location = new System.Drawing.Point(8, 397);
            this.OutputLabel.Size = new System.Drawing.Size(80, 20);
            this.OutputLabel.Text = "输出目录：";
            this.OutputPath.Location = new System.Drawing.Point(90, 394);
            this.OutputPath.Name = "OutputPath";
            this.OutputPath.Size = new System.Drawing.Size(190, 20);
            this.OutputBt.Location = new System.Drawing.Point(286, 392);
            this.OutputBt.Name = "OutputBt";
            this.OutputBt.Size = new System.Drawing.Size(72, 24);
            this.OutputBt.Text = "浏览...";
            this.OutputBt.Click += new System.EventHandler(this.OutputBt_Click);
            this.CoverCheck.Location = new System.Drawing.Point(90, 422);
            this.CoverCheck.Name = "CoverCheck";
            this.CoverCheck.Size = new System.Drawing.Size(150, 21);
            this.CoverCheck.Text = "覆盖已有文件";
            // 
            // StartBt
            // 
            this.StartBt.Location = new System.Drawing.Point(250, 450);
            this.StartBt.Name = "StartBt";
            this.StartBt.Size = new System.Drawing.Size(108, 30);
            this.StartBt.Text = "开始处理";
            this.StartBt.Click += new System.EventHandler(this.StartBt_Click);
            // 
            // Progress
            // 
            this.Progress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Progress.Name = "Progress";
            this.Progress.Size = new System.Drawing.Size(370, 140);
            this.Progress.Text = "处理进度";
            // 
            // ImageEditorDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.MainSplitter);
            this.Name = "ImageEditorDlg";
            this.Text = "图片批量处理";
            this.MainSplitter.Panel1.ResumeLayout(false);
            this.MainSplitter.Panel2.ResumeLayout(false);
            this.SettingPanel.ResumeLayout(false);
            this.SettingPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AlphaValue)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private ImageEditor.SplitterControl MainSplitter;
        private ImageEditor.Controls.FileMngr FileManager;
        private System.Windows.Forms.Panel SettingPanel;
        private System.Windows.Forms.Label TypeLabel;
        private System.Windows.Forms.ComboBox TypeCombo;
        private System.Windows.Forms.Label SizeLabel;
        private System.Windows.Forms.ComboBox SizeRuleCombo;
        private System.Windows.Forms.CheckBox SizeLockCheck;
        private System.Windows.Forms.PropertyGrid SizePropGrid;
        private System.Windows.Forms.Label WMImageLabel;
        private System.Windows.Forms.TextBox WMImagePath;
        private System.Windows.Forms.Button WMImageBt;
        private System.Windows.Forms.Label WMTextLabel;
        private System.Windows.Forms.TextBox WMText;
        private System.Windows.Forms.Button WMFontBt;
        private System.Windows.Forms.Button WMColorBt;
        private System.Windows.Forms.Label WMPosLabel;
        private ImageEditor.Controls.WMPosController WMPos;
        private System.Windows.Forms.Label AlphaLabel;
        private System.Windows.Forms.NumericUpDown AlphaValue;
        private System.Windows.Forms.Label OutputLabel;
        private System.Windows.Forms.TextBox OutputPath;
        private System.Windows.Forms.Button OutputBt;
        private System.Windows.Forms.CheckBox CoverCheck;
        private System.Windows.Forms.Button StartBt;
        private ImageEditor.Controls.ProgressPanel Progress;
    }
}

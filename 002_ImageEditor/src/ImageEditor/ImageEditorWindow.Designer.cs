using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UBIImageFormat;

namespace ImageEditor
{
    partial class ImageEditorWindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private PictureBox ImageDisplayBox;
        private TabControl FilterSelect;
        private TabPage ToGreyscalePage;
        private TabPage ToChromaPage;
        private Button ApplyButton;
        private Label label1;
        private NumericUpDown ToChromaRValue;
        private NumericUpDown ToChromaBValue;
        private NumericUpDown ToChromaGValue;
        private ProgressBar OperationProgressBar;
        private RadioButton ColourimetricRadioButton;
        private RadioButton AverageRadioButton;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem OpenFileMenuOption;
        private ToolStripMenuItem SaveFileMenuOption;
        private MenuStrip menuStrip1;
        private RadioButton ThreeDivisionsRadioButton;
        private TabPage Invert;
        private TabPage FloorCeilingLuminenceSnap;
        private NumericUpDown FloorSnapPercentValue;
        private NumericUpDown CeilingSnapColourBValue;
        private NumericUpDown CeilingSnapColourGValue;
        private NumericUpDown CeilingSnapColourRValue;
        private NumericUpDown FloorSnapColourBValue;
        private NumericUpDown FloorSnapColourGValue;
        private NumericUpDown FloorSnapColourRValue;
        private NumericUpDown CeilingSnapPercentValue;
        private TabPage ChromaKey;
        private NumericUpDown ChromaKeyBValue;
        private NumericUpDown ChromaKeyGValue;
        private NumericUpDown ChromaKeyRValue;
        private Splitter splitter1;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem OptionsReset;
        private ToolStripMenuItem SaveAsMenu;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Label R;
            Label G;
            Label B;
            Label label2;
            Label label3;
            Label label4;
            Label label8;
            Label label5;
            Label label6;
            Label label7;
            Label label9;
            Label label10;
            Label label11;
            Label label12;
            Label label13;
            Label label14;
            Label label15;
            ImageDisplayBox = new PictureBox();
            FilterSelect = new TabControl();
            ToGreyscalePage = new TabPage();
            ColourimetricRadioButton = new RadioButton();
            AverageRadioButton = new RadioButton();
            ThreeDivisionsRadioButton = new RadioButton();
            label1 = new Label();
            ToChromaPage = new TabPage();
            ToChromaBValue = new NumericUpDown();
            ToChromaGValue = new NumericUpDown();
            ToChromaRValue = new NumericUpDown();
            Invert = new TabPage();
            FloorCeilingLuminenceSnap = new TabPage();
            CeilingSnapPercentValue = new NumericUpDown();
            FloorSnapPercentValue = new NumericUpDown();
            CeilingSnapColourBValue = new NumericUpDown();
            CeilingSnapColourGValue = new NumericUpDown();
            CeilingSnapColourRValue = new NumericUpDown();
            FloorSnapColourBValue = new NumericUpDown();
            FloorSnapColourGValue = new NumericUpDown();
            FloorSnapColourRValue = new NumericUpDown();
            ChromaKey = new TabPage();
            ChromaKeyBValue = new NumericUpDown();
            ChromaKeyGValue = new NumericUpDown();
            ChromaKeyRValue = new NumericUpDown();
            splitter1 = new Splitter();
            ApplyButton = new Button();
            OperationProgressBar = new ProgressBar();
            fileToolStripMenuItem = new ToolStripMenuItem();
            OpenFileMenuOption = new ToolStripMenuItem();
            SaveFileMenuOption = new ToolStripMenuItem();
            SaveAsMenu = new ToolStripMenuItem();
            menuStrip1 = new MenuStrip();
            optionsToolStripMenuItem = new ToolStripMenuItem();
            OptionsReset = new ToolStripMenuItem();
            R = new Label();
            G = new Label();
            B = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label8 = new Label();
            label5 = new Label();
            label6 = new Label();
            label7 = new Label();
            label9 = new Label();
            label10 = new Label();
            label11 = new Label();
            label12 = new Label();
            label13 = new Label();
            label14 = new Label();
            label15 = new Label();
            ((System.ComponentModel.ISupportInitialize)ImageDisplayBox).BeginInit();
            FilterSelect.SuspendLayout();
            ToGreyscalePage.SuspendLayout();
            ToChromaPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ToChromaBValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ToChromaGValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ToChromaRValue).BeginInit();
            FloorCeilingLuminenceSnap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)CeilingSnapPercentValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)FloorSnapPercentValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)CeilingSnapColourBValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)CeilingSnapColourGValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)CeilingSnapColourRValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)FloorSnapColourBValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)FloorSnapColourGValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)FloorSnapColourRValue).BeginInit();
            ChromaKey.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ChromaKeyBValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ChromaKeyGValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ChromaKeyRValue).BeginInit();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // R
            // 
            R.AutoSize = true;
            R.Location = new Point(6, 8);
            R.Name = "R";
            R.Size = new Size(14, 15);
            R.TabIndex = 4;
            R.Text = "R";
            // 
            // G
            // 
            G.AutoSize = true;
            G.Location = new Point(5, 37);
            G.Name = "G";
            G.Size = new Size(15, 15);
            G.TabIndex = 7;
            G.Text = "G";
            // 
            // B
            // 
            B.AutoSize = true;
            B.Location = new Point(6, 66);
            B.Name = "B";
            B.Size = new Size(14, 15);
            B.TabIndex = 8;
            B.Text = "B";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(142, 29);
            label2.Name = "label2";
            label2.Size = new Size(14, 15);
            label2.TabIndex = 14;
            label2.Text = "B";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(75, 29);
            label3.Name = "label3";
            label3.Size = new Size(15, 15);
            label3.TabIndex = 13;
            label3.Text = "G";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(9, 29);
            label4.Name = "label4";
            label4.Size = new Size(14, 15);
            label4.TabIndex = 10;
            label4.Text = "R";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(7, 9);
            label8.Name = "label8";
            label8.Size = new Size(73, 15);
            label8.TabIndex = 21;
            label8.Text = "Floor Colour";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(9, 62);
            label5.Name = "label5";
            label5.Size = new Size(83, 15);
            label5.TabIndex = 28;
            label5.Text = "Ceiling Colour";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(144, 82);
            label6.Name = "label6";
            label6.Size = new Size(14, 15);
            label6.TabIndex = 27;
            label6.Text = "B";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(77, 82);
            label7.Name = "label7";
            label7.Size = new Size(15, 15);
            label7.TabIndex = 26;
            label7.Text = "G";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(11, 82);
            label9.Name = "label9";
            label9.Size = new Size(14, 15);
            label9.TabIndex = 25;
            label9.Text = "R";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(3, 149);
            label11.Name = "label11";
            label11.Size = new Size(121, 15);
            label11.TabIndex = 34;
            label11.Text = "To Ceiling Percentage";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(3, 118);
            label10.Name = "label10";
            label10.Size = new Size(111, 15);
            label10.TabIndex = 32;
            label10.Text = "To Floor Percentage";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(9, 0);
            label12.Name = "label12";
            label12.Size = new Size(26, 15);
            label12.TabIndex = 28;
            label12.Text = "Key";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(144, 20);
            label13.Name = "label13";
            label13.Size = new Size(14, 15);
            label13.TabIndex = 27;
            label13.Text = "B";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(77, 20);
            label14.Name = "label14";
            label14.Size = new Size(15, 15);
            label14.TabIndex = 26;
            label14.Text = "G";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(11, 20);
            label15.Name = "label15";
            label15.Size = new Size(14, 15);
            label15.TabIndex = 25;
            label15.Text = "R";
            // 
            // ImageDisplayBox
            // 
            ImageDisplayBox.BackgroundImage = Properties.Resources.TransparentAtlas;
            ImageDisplayBox.BorderStyle = BorderStyle.Fixed3D;
            ImageDisplayBox.Location = new Point(12, 38);
            ImageDisplayBox.Name = "ImageDisplayBox";
            ImageDisplayBox.Size = new Size(511, 511);
            ImageDisplayBox.SizeMode = PictureBoxSizeMode.Zoom;
            ImageDisplayBox.TabIndex = 0;
            ImageDisplayBox.TabStop = false;
            // 
            // FilterSelect
            // 
            FilterSelect.Controls.Add(ToGreyscalePage);
            FilterSelect.Controls.Add(ToChromaPage);
            FilterSelect.Controls.Add(Invert);
            FilterSelect.Controls.Add(FloorCeilingLuminenceSnap);
            FilterSelect.Controls.Add(ChromaKey);
            FilterSelect.Location = new Point(529, 38);
            FilterSelect.Name = "FilterSelect";
            FilterSelect.SelectedIndex = 0;
            FilterSelect.Size = new Size(243, 453);
            FilterSelect.TabIndex = 0;
            // 
            // ToGreyscalePage
            // 
            ToGreyscalePage.Controls.Add(ColourimetricRadioButton);
            ToGreyscalePage.Controls.Add(AverageRadioButton);
            ToGreyscalePage.Controls.Add(ThreeDivisionsRadioButton);
            ToGreyscalePage.Controls.Add(label1);
            ToGreyscalePage.Location = new Point(4, 24);
            ToGreyscalePage.Name = "ToGreyscalePage";
            ToGreyscalePage.Padding = new Padding(3);
            ToGreyscalePage.Size = new Size(235, 425);
            ToGreyscalePage.TabIndex = 0;
            ToGreyscalePage.Text = "To Greyscale";
            ToGreyscalePage.UseVisualStyleBackColor = true;
            // 
            // ColourimetricRadioButton
            // 
            ColourimetricRadioButton.AutoSize = true;
            ColourimetricRadioButton.Location = new Point(6, 46);
            ColourimetricRadioButton.Name = "ColourimetricRadioButton";
            ColourimetricRadioButton.Size = new Size(98, 19);
            ColourimetricRadioButton.TabIndex = 3;
            ColourimetricRadioButton.Text = "Colourimetric";
            ColourimetricRadioButton.UseVisualStyleBackColor = true;
            // 
            // AverageRadioButton
            // 
            AverageRadioButton.AutoSize = true;
            AverageRadioButton.Checked = true;
            AverageRadioButton.Location = new Point(6, 21);
            AverageRadioButton.Name = "AverageRadioButton";
            AverageRadioButton.Size = new Size(68, 19);
            AverageRadioButton.TabIndex = 2;
            AverageRadioButton.TabStop = true;
            AverageRadioButton.Text = "Average";
            AverageRadioButton.UseVisualStyleBackColor = true;
            // 
            // ThreeDivisionsRadioButton
            // 
            ThreeDivisionsRadioButton.AutoSize = true;
            ThreeDivisionsRadioButton.Location = new Point(6, 71);
            ThreeDivisionsRadioButton.Name = "ThreeDivisionsRadioButton";
            ThreeDivisionsRadioButton.Size = new Size(110, 19);
            ThreeDivisionsRadioButton.TabIndex = 4;
            ThreeDivisionsRadioButton.Text = "Three Way Divide";
            ThreeDivisionsRadioButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(6, 3);
            label1.Name = "label1";
            label1.Size = new Size(110, 15);
            label1.TabIndex = 1;
            label1.Text = "Conversion Mode : ";
            // 
            // ToChromaPage
            // 
            ToChromaPage.Controls.Add(B);
            ToChromaPage.Controls.Add(G);
            ToChromaPage.Controls.Add(ToChromaBValue);
            ToChromaPage.Controls.Add(ToChromaGValue);
            ToChromaPage.Controls.Add(R);
            ToChromaPage.Controls.Add(ToChromaRValue);
            ToChromaPage.Location = new Point(4, 24);
            ToChromaPage.Name = "ToChromaPage";
            ToChromaPage.Padding = new Padding(3);
            ToChromaPage.Size = new Size(235, 425);
            ToChromaPage.TabIndex = 1;
            ToChromaPage.Text = "To Chroma";
            ToChromaPage.UseVisualStyleBackColor = true;
            // 
            // ToChromaBValue
            // 
            ToChromaBValue.Location = new Point(26, 64);
            ToChromaBValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            ToChromaBValue.Name = "ToChromaBValue";
            ToChromaBValue.Size = new Size(176, 23);
            ToChromaBValue.TabIndex = 6;
            ToChromaBValue.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // ToChromaGValue
            // 
            ToChromaGValue.Location = new Point(26, 35);
            ToChromaGValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            ToChromaGValue.Name = "ToChromaGValue";
            ToChromaGValue.Size = new Size(176, 23);
            ToChromaGValue.TabIndex = 5;
            ToChromaGValue.Value = new decimal(new int[] { 162, 0, 0, 0 });
            // 
            // ToChromaRValue
            // 
            ToChromaRValue.Location = new Point(26, 6);
            ToChromaRValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            ToChromaRValue.Name = "ToChromaRValue";
            ToChromaRValue.Size = new Size(176, 23);
            ToChromaRValue.TabIndex = 3;
            ToChromaRValue.Value = new decimal(new int[] { 182, 0, 0, 0 });
            // 
            // Invert
            // 
            Invert.Location = new Point(4, 24);
            Invert.Name = "Invert";
            Invert.Size = new Size(235, 425);
            Invert.TabIndex = 2;
            Invert.Text = "Invert";
            Invert.UseVisualStyleBackColor = true;
            // 
            // FloorCeilingLuminenceSnap
            // 
            FloorCeilingLuminenceSnap.Controls.Add(label11);
            FloorCeilingLuminenceSnap.Controls.Add(CeilingSnapPercentValue);
            FloorCeilingLuminenceSnap.Controls.Add(label10);
            FloorCeilingLuminenceSnap.Controls.Add(FloorSnapPercentValue);
            FloorCeilingLuminenceSnap.Controls.Add(CeilingSnapColourBValue);
            FloorCeilingLuminenceSnap.Controls.Add(CeilingSnapColourGValue);
            FloorCeilingLuminenceSnap.Controls.Add(label5);
            FloorCeilingLuminenceSnap.Controls.Add(label6);
            FloorCeilingLuminenceSnap.Controls.Add(label7);
            FloorCeilingLuminenceSnap.Controls.Add(label9);
            FloorCeilingLuminenceSnap.Controls.Add(CeilingSnapColourRValue);
            FloorCeilingLuminenceSnap.Controls.Add(FloorSnapColourBValue);
            FloorCeilingLuminenceSnap.Controls.Add(FloorSnapColourGValue);
            FloorCeilingLuminenceSnap.Controls.Add(label8);
            FloorCeilingLuminenceSnap.Controls.Add(label2);
            FloorCeilingLuminenceSnap.Controls.Add(label3);
            FloorCeilingLuminenceSnap.Controls.Add(label4);
            FloorCeilingLuminenceSnap.Controls.Add(FloorSnapColourRValue);
            FloorCeilingLuminenceSnap.Location = new Point(4, 24);
            FloorCeilingLuminenceSnap.Name = "FloorCeilingLuminenceSnap";
            FloorCeilingLuminenceSnap.Size = new Size(235, 425);
            FloorCeilingLuminenceSnap.TabIndex = 3;
            FloorCeilingLuminenceSnap.Text = "Floor Ceiling Luminence Snap";
            FloorCeilingLuminenceSnap.UseVisualStyleBackColor = true;
            // 
            // CeilingSnapPercentValue
            // 
            CeilingSnapPercentValue.DecimalPlaces = 6;
            CeilingSnapPercentValue.Location = new Point(131, 147);
            CeilingSnapPercentValue.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            CeilingSnapPercentValue.Name = "CeilingSnapPercentValue";
            CeilingSnapPercentValue.Size = new Size(71, 23);
            CeilingSnapPercentValue.TabIndex = 33;
            CeilingSnapPercentValue.Value = new decimal(new int[] { 75, 0, 0, 131072 });
            // 
            // FloorSnapPercentValue
            // 
            FloorSnapPercentValue.DecimalPlaces = 6;
            FloorSnapPercentValue.Location = new Point(131, 118);
            FloorSnapPercentValue.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            FloorSnapPercentValue.Name = "FloorSnapPercentValue";
            FloorSnapPercentValue.Size = new Size(73, 23);
            FloorSnapPercentValue.TabIndex = 31;
            FloorSnapPercentValue.Value = new decimal(new int[] { 25, 0, 0, 131072 });
            // 
            // CeilingSnapColourBValue
            // 
            CeilingSnapColourBValue.Location = new Point(164, 80);
            CeilingSnapColourBValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            CeilingSnapColourBValue.Name = "CeilingSnapColourBValue";
            CeilingSnapColourBValue.Size = new Size(40, 23);
            CeilingSnapColourBValue.TabIndex = 30;
            CeilingSnapColourBValue.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // CeilingSnapColourGValue
            // 
            CeilingSnapColourGValue.Location = new Point(98, 80);
            CeilingSnapColourGValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            CeilingSnapColourGValue.Name = "CeilingSnapColourGValue";
            CeilingSnapColourGValue.Size = new Size(40, 23);
            CeilingSnapColourGValue.TabIndex = 29;
            CeilingSnapColourGValue.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // CeilingSnapColourRValue
            // 
            CeilingSnapColourRValue.Location = new Point(31, 80);
            CeilingSnapColourRValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            CeilingSnapColourRValue.Name = "CeilingSnapColourRValue";
            CeilingSnapColourRValue.Size = new Size(40, 23);
            CeilingSnapColourRValue.TabIndex = 24;
            CeilingSnapColourRValue.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // FloorSnapColourBValue
            // 
            FloorSnapColourBValue.Location = new Point(162, 27);
            FloorSnapColourBValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            FloorSnapColourBValue.Name = "FloorSnapColourBValue";
            FloorSnapColourBValue.Size = new Size(40, 23);
            FloorSnapColourBValue.TabIndex = 23;
            FloorSnapColourBValue.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // FloorSnapColourGValue
            // 
            FloorSnapColourGValue.Location = new Point(96, 27);
            FloorSnapColourGValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            FloorSnapColourGValue.Name = "FloorSnapColourGValue";
            FloorSnapColourGValue.Size = new Size(40, 23);
            FloorSnapColourGValue.TabIndex = 22;
            FloorSnapColourGValue.Value = new decimal(new int[] { 162, 0, 0, 0 });
            // 
            // FloorSnapColourRValue
            // 
            FloorSnapColourRValue.Location = new Point(29, 27);
            FloorSnapColourRValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            FloorSnapColourRValue.Name = "FloorSnapColourRValue";
            FloorSnapColourRValue.Size = new Size(40, 23);
            FloorSnapColourRValue.TabIndex = 9;
            FloorSnapColourRValue.Value = new decimal(new int[] { 182, 0, 0, 0 });
            // 
            // ChromaKey
            // 
            ChromaKey.Controls.Add(ChromaKeyBValue);
            ChromaKey.Controls.Add(ChromaKeyGValue);
            ChromaKey.Controls.Add(label12);
            ChromaKey.Controls.Add(label13);
            ChromaKey.Controls.Add(label14);
            ChromaKey.Controls.Add(label15);
            ChromaKey.Controls.Add(ChromaKeyRValue);
            ChromaKey.Controls.Add(splitter1);
            ChromaKey.Location = new Point(4, 24);
            ChromaKey.Name = "ChromaKey";
            ChromaKey.Size = new Size(235, 425);
            ChromaKey.TabIndex = 4;
            ChromaKey.Text = "Chroma Key";
            ChromaKey.UseVisualStyleBackColor = true;
            // 
            // ChromaKeyBValue
            // 
            ChromaKeyBValue.Location = new Point(164, 18);
            ChromaKeyBValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            ChromaKeyBValue.Name = "ChromaKeyBValue";
            ChromaKeyBValue.Size = new Size(40, 23);
            ChromaKeyBValue.TabIndex = 30;
            // 
            // ChromaKeyGValue
            // 
            ChromaKeyGValue.Location = new Point(98, 18);
            ChromaKeyGValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            ChromaKeyGValue.Name = "ChromaKeyGValue";
            ChromaKeyGValue.Size = new Size(40, 23);
            ChromaKeyGValue.TabIndex = 29;
            ChromaKeyGValue.Value = new decimal(new int[] { 255, 0, 0, 0 });
            // 
            // ChromaKeyRValue
            // 
            ChromaKeyRValue.Location = new Point(31, 18);
            ChromaKeyRValue.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            ChromaKeyRValue.Name = "ChromaKeyRValue";
            ChromaKeyRValue.Size = new Size(40, 23);
            ChromaKeyRValue.TabIndex = 24;
            // 
            // splitter1
            // 
            splitter1.Location = new Point(0, 0);
            splitter1.Name = "splitter1";
            splitter1.Size = new Size(3, 425);
            splitter1.TabIndex = 0;
            splitter1.TabStop = false;
            // 
            // ApplyButton
            // 
            ApplyButton.Location = new Point(533, 497);
            ApplyButton.Name = "ApplyButton";
            ApplyButton.Size = new Size(235, 23);
            ApplyButton.TabIndex = 8;
            ApplyButton.Text = "Apply to Image";
            ApplyButton.UseVisualStyleBackColor = true;
            ApplyButton.Click += ApplyButton_Click;
            // 
            // OperationProgressBar
            // 
            OperationProgressBar.Location = new Point(533, 526);
            OperationProgressBar.Name = "OperationProgressBar";
            OperationProgressBar.Size = new Size(235, 23);
            OperationProgressBar.TabIndex = 9;
            // 
            // fileToolStripMenuItem
            // 
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { OpenFileMenuOption, SaveFileMenuOption, SaveAsMenu });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new Size(37, 20);
            fileToolStripMenuItem.Text = "File";
            // 
            // OpenFileMenuOption
            // 
            OpenFileMenuOption.Name = "OpenFileMenuOption";
            OpenFileMenuOption.ShortcutKeys = Keys.Control | Keys.O;
            OpenFileMenuOption.Size = new Size(195, 22);
            OpenFileMenuOption.Text = "Open";
            OpenFileMenuOption.Click += openToolStripMenuItem_Click;
            // 
            // SaveFileMenuOption
            // 
            SaveFileMenuOption.Name = "SaveFileMenuOption";
            SaveFileMenuOption.ShortcutKeys = Keys.Control | Keys.S;
            SaveFileMenuOption.Size = new Size(195, 22);
            SaveFileMenuOption.Text = "Save";
            SaveFileMenuOption.Click += SaveFileMenuOption_Click;
            // 
            // SaveAsMenu
            // 
            SaveAsMenu.Name = "SaveAsMenu";
            SaveAsMenu.ShortcutKeys = Keys.Control | Keys.Shift | Keys.S;
            SaveAsMenu.Size = new Size(195, 22);
            SaveAsMenu.Text = "Save As...";
            SaveAsMenu.Click += SaveAsMenu_Click;
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, optionsToolStripMenuItem });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(784, 24);
            menuStrip1.TabIndex = 6;
            menuStrip1.Text = "menuStrip1";
            // 
            // optionsToolStripMenuItem
            // 
            optionsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { OptionsReset });
            optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            optionsToolStripMenuItem.Size = new Size(61, 20);
            optionsToolStripMenuItem.Text = "Options";
            // 
            // OptionsReset
            // 
            OptionsReset.Name = "OptionsReset";
            OptionsReset.ShortcutKeys = Keys.Control | Keys.R;
            OptionsReset.Size = new Size(179, 22);
            OptionsReset.Text = "Reset Image";
            OptionsReset.Click += OptionsReset_Click;
            // 
            // ImageEditorWindow
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(784, 561);
            Font = new Font("Segoe UI", 9F);
            Controls.Add(OperationProgressBar);
            Controls.Add(ApplyButton);
            Controls.Add(FilterSelect);
            Controls.Add(ImageDisplayBox);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
            Name = "ImageEditorWindow";
            Text = "ImageEditor";
            Load += ImageEditorWindow_Load;
            ((System.ComponentModel.ISupportInitialize)ImageDisplayBox).EndInit();
            FilterSelect.ResumeLayout(false);
            ToGreyscalePage.ResumeLayout(false);
            ToGreyscalePage.PerformLayout();
            ToChromaPage.ResumeLayout(false);
            ToChromaPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ToChromaBValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)ToChromaGValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)ToChromaRValue).EndInit();
            FloorCeilingLuminenceSnap.ResumeLayout(false);
            FloorCeilingLuminenceSnap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CeilingSnapPercentValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)FloorSnapPercentValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)CeilingSnapColourBValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)CeilingSnapColourGValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)CeilingSnapColourRValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)FloorSnapColourBValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)FloorSnapColourGValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)FloorSnapColourRValue).EndInit();
            ChromaKey.ResumeLayout(false);
            ChromaKey.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)ChromaKeyBValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)ChromaKeyGValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)ChromaKeyRValue).EndInit();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}

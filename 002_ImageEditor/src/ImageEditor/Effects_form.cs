/*
 * A dialog that applies whole-image effects to the shared ImageEditor.image and has the main form
 * repaint it. Every effect handler follows the same order: show the wait cursor, call
 * ImageSaver.AddCopy while the unfiltered image is still current, replace the image with the
 * ApplyPixelFilter result, restore the cursor, and force owner.panel1 to repaint. The brightness
 * controls are a NumericUpDown and a TrackBar. Both are limited to -255..255 and each one copies
 * its value into the other.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace ImageEditor
{
    public class Effects_form : Form
    {
        /// <summary>
        /// The main form passed to the constructor; each effect handler repaints its panel1 after
        /// changing the image.
        /// </summary>
        public Form1 owner;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private TrackBar tbarDeltaB;
        private NumericUpDown nDeltaB;
        private Label label1;
        private Button bChangeBrithness;
        private Button bInverseColors;
        private Button bBlakNWhite;
        private Button bClose;
        private Button bEmboss;
        private Button bBlur;
        private Button button2;

        public Effects_form(Form1 f)
        {
            InitializeComponent();
            this.owner = f;
        }
        private void bChangeBrithness_Click(object sender, EventArgs e)
        {
            // Cast from decimal; the designer limits keep it within -255..255.
            int delta_brightness = (int)nDeltaB.Value;
            this.Cursor = Cursors.WaitCursor;
            ImageSaver.AddCopy();
            ImageEditor.image = ImageEditor.ApplyPixelFilter(ImageEditor.image, PixelFilter.BRIGHTNESS, delta_brightness);
            this.Cursor = Cursors.Default;
            // Both controls return to 0 after applying, so clicking again does not re-apply the
            // previous delta by accident.
            nDeltaB.Value = 0;
            tbarDeltaB.Value = 0;
            // Invalidate only marks the panel dirty; Update then repaints it at once, so the new
            // image shows before the handler returns.
            owner.panel1.Invalidate();
            owner.panel1.Update();
        }

        private void tbarDeltaB_Scroll(object sender, EventArgs e)
        {
            // Scroll fires only on user movement, so the trackbar setting the box and the box
            // setting the trackbar back do not loop.
            nDeltaB.Value = tbarDeltaB.Value;
        }

        private void nDeltaB_ValueChanged(object sender, EventArgs e)
        {
            tbarDeltaB.Value = (int)nDeltaB.Value;
        }

        private void bInverseColors_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ImageSaver.AddCopy();
            ImageEditor.image = ImageEditor.ApplyPixelFilter(ImageEditor.image,
                PixelFilter.INVERT, null);
            this.Cursor = Cursors.Default;
            owner.panel1.Invalidate();
            owner.panel1.Update();
        }

        private void bBlakNWhite_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ImageSaver.AddCopy();
            ImageEditor.image = ImageEditor.ApplyPixelFilter(ImageEditor.image,
                PixelFilter.BLACKNWHITE, null);
            this.Cursor = Cursors.Default;
            owner.panel1.Invalidate();
            owner.panel1.Update();
        }

        private void bClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void bEmboss_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ImageSaver.AddCopy();
            ImageEditor.image = ImageEditor.ApplyPixelFilter(ImageEditor.image, PixelFilter.EMBOSS, null);
            this.Cursor = Cursors.Default;
            owner.panel1.Invalidate();
            owner.panel1.Update();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ImageSaver.AddCopy();
            ImageEditor.image = ImageEditor.ApplyPixelFilter(ImageEditor.image, PixelFilter.CLEAN, null);
            this.Cursor = Cursors.Default;
            owner.panel1.Invalidate();
            owner.panel1.Update();
        }

        private void bBlur_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            ImageSaver.AddCopy();
            ImageEditor.image = ImageEditor.ApplyPixelFilter(ImageEditor.image, PixelFilter.BLUR, null);
            this.Cursor = Cursors.Default;
            owner.panel1.Invalidate();
            owner.panel1.Update();

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.bChangeBrithness = new System.Windows.Forms.Button();
            this.tbarDeltaB = new System.Windows.Forms.TrackBar();
            this.nDeltaB = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.bInverseColors = new System.Windows.Forms.Button();
            this.bBlakNWhite = new System.Windows.Forms.Button();
            this.bClose = new System.Windows.Forms.Button();
            this.bEmboss = new System.Windows.Forms.Button();
            this.bBlur = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarDeltaB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nDeltaB)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.bChangeBrithness);
            this.groupBox1.Controls.Add(this.tbarDeltaB);
            this.groupBox1.Controls.Add(this.nDeltaB);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(224, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(223, 110);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Изменить яркость";
            // 
            // bChangeBrithness
            // 
            this.bChangeBrithness.Location = new System.Drawing.Point(101, 77);
            this.bChangeBrithness.Name = "bChangeBrithness";
            this.bChangeBrithness.Size = new System.Drawing.Size(105, 23);
            this.bChangeBrithness.TabIndex = 3;
            this.bChangeBrithness.Text = "Применить";
            this.bChangeBrithness.UseVisualStyleBackColor = true;
            this.bChangeBrithness.Click += new System.EventHandler(this.bChangeBrithness_Click);
            // 
            // tbarDeltaB
            // 
            this.tbarDeltaB.Location = new System.Drawing.Point(14, 44);
            this.tbarDeltaB.Maximum = 255;
            this.tbarDeltaB.Minimum = -255;
            this.tbarDeltaB.Name = "tbarDeltaB";
            this.tbarDeltaB.Size = new System.Drawing.Size(190, 40);
            this.tbarDeltaB.TabIndex = 2;
            this.tbarDeltaB.TickStyle = System.Windows.Forms.TickStyle.None;
            this.tbarDeltaB.Scroll += new System.EventHandler(this.tbarDeltaB_Scroll);
            // 
            // nDeltaB
            // 
            this.nDeltaB.Location = new System.Drawing.Point(90, 17);
            this.nDeltaB.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nDeltaB.Minimum = new decimal(new int[] {
            255,
            0,
            0,
            -2147483648});
            this.nDeltaB.Name = "nDeltaB";
            this.nDeltaB.Size = new System.Drawing.Size(71, 20);
            this.nDeltaB.TabIndex = 1;
            this.nDeltaB.ValueChanged += new System.EventHandler(this.nDeltaB_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "delta:";
            // 
            // bInverseColors
            // 
            this.bInverseColors.Location = new System.Drawing.Point(8, 11);
            this.bInverseColors.Name = "bInverseColors";
            this.bInverseColors.Size = new System.Drawing.Size(199, 23);
            this.bInverseColors.TabIndex = 1;
            this.bInverseColors.Text = "Обратить цвета";
            this.bInverseColors.UseVisualStyleBackColor = true;
            this.bInverseColors.Click += new System.EventHandler(this.bInverseColors_Click);
            // 
            // bBlakNWhite
            // 
            this.bBlakNWhite.Location = new System.Drawing.Point(8, 41);
            this.bBlakNWhite.Name = "bBlakNWhite";
            this.bBlakNWhite.Size = new System.Drawing.Size(200, 24);
            this.bBlakNWhite.TabIndex = 2;
            this.bBlakNWhite.Text = "Преобразовать в черно-белое";
            this.bBlakNWhite.UseVisualStyleBackColor = true;
            this.bBlakNWhite.Click += new System.EventHandler(this.bBlakNWhite_Click);
            // 
            // bClose
            // 
            this.bClose.Location = new System.Drawing.Point(365, 139);
            this.bClose.Name = "bClose";
            this.bClose.Size = new System.Drawing.Size(87, 23);
            this.bClose.TabIndex = 3;
            this.bClose.Text = "Закрыть";
            this.bClose.UseVisualStyleBackColor = true;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // bEmboss
            // 
            this.bEmboss.Location = new System.Drawing.Point(9, 71);
            this.bEmboss.Name = "bEmboss";
            this.bEmboss.Size = new System.Drawing.Size(198, 25);
            this.bEmboss.TabIndex = 4;
            this.bEmboss.Text = "Тиснение";
            this.bEmboss.UseVisualStyleBackColor = true;
            this.bEmboss.Click += new System.EventHandler(this.bEmboss_Click);
            // 
            // bBlur
            // 
            this.bBlur.Location = new System.Drawing.Point(12, 138);
            this.bBlur.Name = "bBlur";
            this.bBlur.Size = new System.Drawing.Size(193, 25);
            this.bBlur.TabIndex = 5;
            this.bBlur.Text = "Размытие";
            this.bBlur.UseVisualStyleBackColor = true;
            this.bBlur.Click += new System.EventHandler(this.bBlur_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(12, 104);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(195, 25);
            this.button2.TabIndex = 6;
            this.button2.Text = "Удаление помех";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Effects_form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 183);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.bBlur);
            this.Controls.Add(this.bEmboss);
            this.Controls.Add(this.bClose);
            this.Controls.Add(this.bBlakNWhite);
            this.Controls.Add(this.bInverseColors);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Effects_form";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Эффекты";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbarDeltaB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nDeltaB)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

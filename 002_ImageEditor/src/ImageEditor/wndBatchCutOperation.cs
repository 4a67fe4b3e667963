/*
 * A modal dialog that edits a BatchCutOperation: the cut direction and a relative cut position.
 * The constructor copies the values from the given operation into the controls but does not keep
 * that object. OK builds a new operation in the public field, and Cancel or a bad value leaves
 * that field null. A caller reads operation after the dialog closes, and null means no valid
 * choice was made.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ImageEditor
{
    public class wndBatchCutOperation : Form
    {
        ///<summary> 
         /// Требуется переменная конструктора.
         ///</summary>
        private System.ComponentModel.IContainer components;

        public wndBatchCutOperation(BatchCutOperation oper)
        {
            InitializeComponent();
            this.cbVertical.Checked = oper.fVertical;
            this.tbEdge.Text = oper.cutting_edge.ToString();
        }

        /// <summary>
        /// Stays null until OK succeeds, including when the dialog is closed without pressing OK.
        /// </summary>
        public BatchCutOperation operation;
        private CheckBox cbVertical;
        private Label label1;
        private Button bOK;
        private Button bCancel;
        private TextBox tbEdge;
        private TextBox tbInfo;

        private void bCancel_Click(object sender, EventArgs e)
        {
            operation = null;
            this.Close();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            try
            {
                operation = new BatchCutOperation();
                operation.fVertical = cbVertical.Checked;
                // The text is parsed with the current culture, so the decimal separator follows
                // system settings.
                operation.cutting_edge = float.Parse(tbEdge.Text);
                // The bounds are strict: 0.5 passes, while 0 and 1 are both rejected.
                if ((operation.cutting_edge <= 0f) || (operation.cutting_edge >= 1f))
                    throw new Exception("Значение должно быть от 0 до 1");
                this.Close();
            }
            catch (Exception ex)
            {
                // A failed parse or range check clears any partly filled operation, and the dialog
                // stays open so the value can be corrected.
                operation = null;
                MessageBox.Show(this, "Неверное значение параметра:" + Environment.NewLine + ex.Message, "Ошибка");
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Метод для поддержки конструктора. Не следует изменять
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(wndBatchCutOperation));
            this.cbVertical = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.tbEdge = new System.Windows.Forms.TextBox();
            this.tbInfo = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cbVertical
            // 
            this.cbVertical.AutoSize = true;
            this.cbVertical.Location = new System.Drawing.Point(12, 29);
            this.cbVertical.Name = "cbVertical";
            this.cbVertical.Size = new System.Drawing.Size(193, 17);
            this.cbVertical.TabIndex = 0;
            this.cbVertical.Text = "Разрезать вертикальной линией";
            this.cbVertical.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(257, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Положение разрезающей линии (относительное)";
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(106, 235);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(99, 27);
            this.bOK.TabIndex = 2;
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(258, 235);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(99, 27);
            this.bCancel.TabIndex = 2;
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // tbEdge
            // 
            this.tbEdge.Location = new System.Drawing.Point(282, 65);
            this.tbEdge.Name = "tbEdge";
            this.tbEdge.Size = new System.Drawing.Size(112, 20);
            this.tbEdge.TabIndex = 3;
            // 
            // tbInfo
            // 
            this.tbInfo.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbInfo.Location = new System.Drawing.Point(12, 100);
            this.tbInfo.Multiline = true;
            this.tbInfo.Name = "tbInfo";
            this.tbInfo.ReadOnly = true;
            this.tbInfo.Size = new System.Drawing.Size(469, 117);
            this.tbInfo.TabIndex = 4;
            this.tbInfo.Text = resources.GetString("tbInfo.Text");
            // 
            // wndBatchCutOperation
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(493, 274);
            this.ControlBox = false;
            this.Controls.Add(this.tbInfo);
            this.Controls.Add(this.tbEdge);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbVertical);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wndBatchCutOperation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Разрезать изображение на две части";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

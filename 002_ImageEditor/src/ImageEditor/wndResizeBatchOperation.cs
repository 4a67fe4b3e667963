/*
 * Edits a BatchResizeOperation: the constructor copies the given operation into the controls, and
 * OK parses every box back into a new object, checks only what the chosen mode uses, and then
 * closes. The caller reads operation afterwards. It is null after Cancel, and after bad input the
 * form shows the error and stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor
{
    public class wndResizeBatchOperation : Form
    {
        /// <summary>
        /// The constructor only reads its argument and leaves this null, so it is set only by a
        /// valid OK.
        /// </summary>
        public BatchResizeOperation operation;
        private RadioButton rbScale;
        private RadioButton rbSize;
        private Label label1;
        private Label label2;
        private TextBox tbXScale;
        private TextBox tbYScale;
        private Label label3;
        private Label label4;
        private TextBox tbNewX;
        private TextBox tbNewY;
        private CheckBox cbSaveProportions;
        private RadioButton rbWidthKnown;
        private RadioButton rbHeightKnown;
        private Button bOK;
        private Button bCancel;

        public wndResizeBatchOperation(BatchResizeOperation oper)
        {
            InitializeComponent();
            this.rbScale.Checked = oper.fScale;
            this.rbSize.Checked = !oper.fScale;
            // ToString here and float.Parse on OK both use the current culture, so the text
            // round-trips.
            this.tbXScale.Text = oper.x_scale.ToString();
            this.tbYScale.Text = oper.y_scale.ToString();
            this.tbNewX.Text = oper.new_x.ToString();
            this.tbNewY.Text = oper.new_y.ToString();
            this.cbSaveProportions.Checked = oper.fSaveProportions;
            this.rbWidthKnown.Checked = oper.fWidthKnown;
            this.rbHeightKnown.Checked = !oper.fWidthKnown;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            operation = null;
            this.Close();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            try
            {
                operation = new BatchResizeOperation();
                operation.fScale = rbScale.Checked;
                operation.fSaveProportions = cbSaveProportions.Checked;
                operation.fWidthKnown = rbWidthKnown.Checked;
                // All four numbers are parsed whatever the mode, so text that is not a number
                // still fails even in a box the mode does not use.
                operation.x_scale = float.Parse(tbXScale.Text);
                operation.y_scale = float.Parse(tbYScale.Text);
                operation.new_x = int.Parse(tbNewX.Text);
                operation.new_y = int.Parse(tbNewY.Text);
                // Only the values that the chosen mode uses are checked: with proportions kept,
                // just the known side.
                if (operation.fScale && (operation.x_scale <= 0 || operation.y_scale <= 0))
                    throw new Exception("Масштаб должен быть больше нуля");
                // Without proportions both sides count, so 10 and 0 give 0 and are refused. With
                // proportions by width, 10 and 0 give 10 and pass.
                int smallest = !operation.fSaveProportions ? Math.Min(operation.new_x, operation.new_y)
                    : operation.fWidthKnown ? operation.new_x : operation.new_y;
                if (!operation.fScale && smallest <= 0)
                    throw new Exception("Ширина и высота должны быть больше нуля");
                this.Close();
            }
            catch (Exception ex)
            {
                // Drops the half-filled object so the caller never sees it. Close is skipped, so
                // the user can correct the values.
                operation = null;
                MessageBox.Show(this, "Неверное значение параметра:" + Environment.NewLine + ex.Message, "Ошибка");
            }
        }

        /// <summary>
        /// The known-side pair sits in pnlKnown because radio buttons group by parent. On the form
        /// itself they would share a group with rbScale and rbSize.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbScale = new RadioButton();
            this.rbSize = new RadioButton();
            this.label1 = new Label();
            this.label2 = new Label();
            this.tbXScale = new TextBox();
            this.tbYScale = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.tbNewX = new TextBox();
            this.tbNewY = new TextBox();
            this.cbSaveProportions = new CheckBox();
            this.rbWidthKnown = new RadioButton();
            this.rbHeightKnown = new RadioButton();
            this.bOK = new Button();
            this.bCancel = new Button();
            Panel pnlKnown = new Panel();
            this.SuspendLayout();
            // 
            // rbScale, label1, label2, tbXScale, tbYScale
            // 
            this.rbScale.AutoSize = true;
            this.rbScale.Location = new Point(12, 12);
            this.rbScale.Name = "rbScale";
            this.rbScale.Text = "Изменить масштаб";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(30, 42);
            this.label1.Text = "по X:";
            this.tbXScale.Location = new Point(80, 39);
            this.tbXScale.Name = "tbXScale";
            this.tbXScale.Size = new Size(80, 20);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(180, 42);
            this.label2.Text = "по Y:";
            this.tbYScale.Location = new Point(230, 39);
            this.tbYScale.Name = "tbYScale";
            this.tbYScale.Size = new Size(80, 20);
            // 
            // rbSize, label3, label4, tbNewX, tbNewY
            // 
            this.rbSize.AutoSize = true;
            this.rbSize.Location = new Point(12, 75);
            this.rbSize.Name = "rbSize";
            this.rbSize.Text = "Изменить до размера";
            this.label3.AutoSize = true;
            this.label3.Location = new Point(30, 105);
            this.label3.Text = "ширина:";
            this.tbNewX.Location = new Point(80, 102);
            this.tbNewX.Name = "tbNewX";
            this.tbNewX.Size = new Size(80, 20);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(180, 105);
            this.label4.Text = "высота:";
            this.tbNewY.Location = new Point(230, 102);
            this.tbNewY.Name = "tbNewY";
            this.tbNewY.Size = new Size(80, 20);
            // 
            // cbSaveProportions, rbWidthKnown, rbHeightKnown
            // 
            this.cbSaveProportions.AutoSize = true;
            this.cbSaveProportions.Location = new Point(30, 135);
            this.cbSaveProportions.Name = "cbSaveProportions";
            this.cbSaveProportions.Text = "Сохранять пропорции, подгоняя";
            pnlKnown.Location = new Point(50, 158);
            pnlKnown.Size = new Size(300, 25);
            pnlKnown.Controls.Add(this.rbWidthKnown);
            pnlKnown.Controls.Add(this.rbHeightKnown);
            this.rbWidthKnown.AutoSize = true;
            this.rbWidthKnown.Location = new Point(0, 2);
            this.rbWidthKnown.Name = "rbWidthKnown";
            this.rbWidthKnown.Text = "по ширине";
            this.rbHeightKnown.AutoSize = true;
            this.rbHeightKnown.Location = new Point(130, 2);
            this.rbHeightKnown.Name = "rbHeightKnown";
            this.rbHeightKnown.Text = "по высоте";
            // 
            // bOK, bCancel
            // 
            this.bOK.Location = new Point(106, 198);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(99, 27);
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(218, 198);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(99, 27);
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new EventHandler(this.bCancel_Click);
            // 
            // wndResizeBatchOperation
            // 
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(340, 240);
            this.ControlBox = false;
            this.Controls.AddRange(new Control[] { this.rbScale, this.label1, this.tbXScale, this.label2, this.tbYScale,
                this.rbSize, this.label3, this.tbNewX, this.label4, this.tbNewY, this.cbSaveProportions, pnlKnown,
                this.bOK, this.bCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wndResizeBatchOperation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Изменить размер изображения";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

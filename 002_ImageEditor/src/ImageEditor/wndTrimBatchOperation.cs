/*
 * Edits the four pixel margins of a BatchTrimOperation: the constructor shows the given values,
 * and OK parses each one as an integer, rejects any negative one and only then closes. A parse or
 * range error is shown, and the form stays open for correction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor
{
    /// <summary>
    /// The caller reads oper after the dialog closes; it is null on Cancel and set only after a
    /// valid OK.
    /// </summary>
    public class wndTrimBatchOperation : Form
    {
        public BatchTrimOperation oper;
        private TextBox tbLeft;
        private TextBox tbRight;
        private TextBox tbTop;
        private TextBox tbBottom;
        private Button bOK;
        private Button bCancel;

        public wndTrimBatchOperation(BatchTrimOperation operation)
        {
            InitializeComponent();
            this.tbLeft.Text = operation.left.ToString();
            this.tbRight.Text = operation.right.ToString();
            this.tbTop.Text = operation.top.ToString();
            this.tbBottom.Text = operation.bottom.ToString();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            oper = null;
            this.Close();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            try
            {
                oper = new BatchTrimOperation();
                oper.left = int.Parse(tbLeft.Text);
                oper.right = int.Parse(tbRight.Text);
                oper.top = int.Parse(tbTop.Text);
                oper.bottom = int.Parse(tbBottom.Text);
                // Zero passes; only negative margins are refused.
                if (oper.left < 0 || oper.right < 0 || oper.top < 0 || oper.bottom < 0)
                    throw new Exception("Поля не могут быть отрицательными");
                this.Close();
            }
            catch (Exception ex)
            {
                oper = null;
                MessageBox.Show(this, "Неверное значение параметра:" + Environment.NewLine + ex.Message, "Ошибка");
            }
        }

        /// <summary>
        /// Each margin gets one row, 30 pixels below the last. Its label sits 3 pixels lower than
        /// its box, e.g. 75 against 72 in the third row.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbLeft = new TextBox();
            this.tbRight = new TextBox();
            this.tbTop = new TextBox();
            this.tbBottom = new TextBox();
            this.bOK = new Button();
            this.bCancel = new Button();
            this.SuspendLayout();
            // 
            // The four margins, in pixels
            // 
            string[] captions = { "Слева:", "Справа:", "Сверху:", "Снизу:" };
            TextBox[] boxes = { this.tbLeft, this.tbRight, this.tbTop, this.tbBottom };
            string[] names = { "tbLeft", "tbRight", "tbTop", "tbBottom" };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label label = new Label();
                label.AutoSize = true;
                label.Location = new Point(19, 15 + 30 * i);
                label.Text = captions[i];
                boxes[i].Location = new Point(100, 12 + 30 * i);
                boxes[i].Name = names[i];
                boxes[i].Size = new Size(80, 20);
                this.Controls.Add(label);
                this.Controls.Add(boxes[i]);
            }
            // 
            // bOK, bCancel
            // 
            this.bOK.Location = new Point(12, 135);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(99, 27);
            this.bOK.Text = "ОК";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            this.bCancel.DialogResult = DialogResult.Cancel;
            this.bCancel.Location = new Point(124, 135);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new Size(99, 27);
            this.bCancel.Text = "Отмена";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new EventHandler(this.bCancel_Click);
            // 
            // wndTrimBatchOperation
            // 
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new Size(240, 175);
            this.ControlBox = false;
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wndTrimBatchOperation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Обрезать поля (в пикселях)";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Modal dialog that shows the given width and height in two text boxes; OK parses them into
 * ReturnedSize and closes with DialogResult.OK, while any other close keeps the Cancel result set
 * in the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor
{
    public partial class dlgImageSize : Form
    {
        public Size ReturnedSize = new Size();
        public dlgImageSize(int w,int h)
        {
            InitializeComponent();
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            tbWidth.Text = w.ToString();
            tbHeight.Text = h.ToString();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // If either value is not a valid integer, the error is shown and the dialog stays
            // open; Width may already hold the new value.
            try
            {
                ReturnedSize.Width = int.Parse(tbWidth.Text);
                ReturnedSize.Height = int.Parse(tbHeight.Text);
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception er)
            {
                MessageBox.Show(this, er.Message, "Ошибка");
            }
        }
    }
}

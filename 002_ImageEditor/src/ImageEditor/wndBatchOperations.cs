/*
 * Builds an ordered list of image operations and applies it to every image in a source folder.
 * bAdd_Click asks the chosen prototype's editor for a configured operation. bRun_Click checks the
 * inputs, collects the folder's images and hands each one to ProcessFile. ProcessFile feeds the
 * bitmaps through the operations in list order; an operation may turn one bitmap into several. The
 * results are saved under the source name in the output folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace ImageEditor
{
    /// <summary>
    /// Пакетная обработка: выбранные операции по порядку применяются к каждому изображению папки,
    /// результаты сохраняются в выходную папку в формате исходного файла.
    /// </summary>
    public class wndBatchOperations : Form
    {
        /// <summary>
        /// Order matches the cbOperation items, because bAdd_Click indexes this array with the
        /// combo's SelectedIndex. The prototypes themselves are never added to the list.
        /// </summary>
        private BatchOperation[] prototypes = { new BatchResizeOperation(), new BatchTrimOperation(),
            new BatchCutOperation(), new BatchTrimToSizeOperation(), new BatchGrayOperation() };
        private ComboBox cbOperation;
        private Button bAdd;
        private ListBox lbOperations;
        private Button bRemove;
        private Label label1;
        private TextBox tbSource;
        private Button bSource;
        private Label label2;
        private TextBox tbOutput;
        private Button bOutput;
        private Button bRun;
        private Label lResult;

        public wndBatchOperations()
        {
            InitializeComponent();
            cbOperation.SelectedIndex = 0;
        }

        private void bAdd_Click(object sender, EventArgs e)
        {
            BatchOperation prototype = prototypes[cbOperation.SelectedIndex];
            // A null result counts as cancelled and adds nothing, except for the grey operation,
            // which gets a fresh instance below.
            BatchOperation oper = prototype.InvokeEditor(this);
            // Операция без собственного редактора добавляется как есть
            if (oper == null && prototype is BatchGrayOperation)
                oper = new BatchGrayOperation();
            if (oper != null)
                lbOperations.Items.Add(oper);
        }

        private void bRemove_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the click does nothing then.
            if (lbOperations.SelectedIndex >= 0)
                lbOperations.Items.RemoveAt(lbOperations.SelectedIndex);
        }

        private void bSource_Click(object sender, EventArgs e)
        {
            ChooseFolder(tbSource);
        }

        private void bOutput_Click(object sender, EventArgs e)
        {
            ChooseFolder(tbOutput);
        }

        private void ChooseFolder(TextBox tb)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The dialog opens at the path already in the text box.
            dlg.SelectedPath = tb.Text;
            if (dlg.ShowDialog(this) == DialogResult.OK)
                tb.Text = dlg.SelectedPath;
            dlg.Dispose();
        }

        private void bRun_Click(object sender, EventArgs e)
        {
            try
            {
                // Validation failures throw into the catch below, which shows the message, so
                // nothing is processed.
                if (lbOperations.Items.Count == 0)
                    throw new Exception("Не выбрано ни одной операции");
                if (!Directory.Exists(tbSource.Text) || !Directory.Exists(tbOutput.Text))
                    throw new Exception("Укажите существующие исходную и выходную папки");
                List<string> files = new List<string>();
                FileManager.GetDirectoryImages(tbSource.Text, files);
                int count = 0;
                foreach (string file in files)
                {
                    // Adds the saved count, which can exceed the file count: 3 files through a
                    // split into two parts gives "Обработано файлов: 3, сохранено: 6".
                    count += ProcessFile(file);
                }
                lResult.Text = "Обработано файлов: " + files.Count + ", сохранено: " + count;
            }
            catch (Exception ex)
            {
                // An error in any file stops the loop there, and lResult keeps its old text.
                MessageBox.Show(this, ex.Message, "Ошибка");
            }
        }

        /// <summary>
        /// Returns the number of images saved. An operation that returns several bitmaps passes all
        /// of them on; several results are saved as name_1, name_2 and so on.
        /// </summary>
        private int ProcessFile(string file)
        {
            List<Bitmap> images = new List<Bitmap>();
            ImageFormat format;
            // The format is read before src is disposed, and a copy is kept so the source file is
            // released once the using block ends.
            using (Bitmap src = new Bitmap(file))
            {
                format = src.RawFormat;
                images.Add(new Bitmap(src));
            }
            foreach (BatchOperation oper in lbOperations.Items)
            {
                List<Bitmap> results = new List<Bitmap>();
                foreach (Bitmap bmp in images)
                {
                    results.AddRange(oper.Perform(bmp));
                    // Each input is disposed once its operation has run, so Perform must return
                    // new bitmaps rather than its input.
                    bmp.Dispose();
                }
                images = results;
            }
            string name = Path.GetFileNameWithoutExtension(file);
            string ext = Path.GetExtension(file);
            for (int i = 0; i < images.Count; i++)
            {
                // Two results from "a.jpg" are saved as a_1.jpg and a_2.jpg, while a single result
                // keeps the name a.jpg. If no results remain, nothing is saved and 0 is returned.
                string suffix = images.Count > 1 ? "_" + (i + 1) : "";
                // Saved with the source's extension and in the source's own format.
                images[i].Save(Path.Combine(tbOutput.Text, name + suffix + ext), format);
                images[i].Dispose();
            }
            return images.Count;
        }

        private void InitializeComponent()
        {
            this.cbOperation = new ComboBox();
            this.bAdd = new Button();
            this.lbOperations = new ListBox();
            this.bRemove = new Button();
            this.label1 = new Label();
            this.tbSource = new TextBox();
            this.bSource = new Button();
            this.label2 = new Label();
            this.tbOutput = new TextBox();
            this.bOutput = new Button();
            this.bRun = new Button();
            this.lResult = new Label();
            this.SuspendLayout();
            // 
            // cbOperation, bAdd
            // 
            this.cbOperation.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbOperation.Items.AddRange(new object[] { "Изменить размер", "Обрезать поля", "Разрезать на две части",
                "Обрезать до размера", "Преобразовать в черно-белый" });
            this.cbOperation.Location = new Point(12, 12);
            this.cbOperation.Name = "cbOperation";
            this.cbOperation.Size = new Size(300, 21);
            this.bAdd.Location = new Point(325, 10);
            this.bAdd.Name = "bAdd";
            this.bAdd.Size = new Size(99, 25);
            this.bAdd.Text = "Добавить...";
            this.bAdd.Click += new EventHandler(this.bAdd_Click);
            // 
            // lbOperations, bRemove
            // 
            this.lbOperations.Location = new Point(12, 45);
            this.lbOperations.Name = "lbOperations";
            this.lbOperations.Size = new Size(300, 120);
            this.bRemove.Location = new Point(325, 45);
            this.bRemove.Name = "bRemove";
            this.bRemove.Size = new Size(99, 25);
            this.bRemove.Text = "Удалить";
            this.bRemove.Click += new EventHandler(this.bRemove_Click);
            // 
            // label1, tbSource, bSource
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 180);
            this.label1.Text = "Исходная папка:";
            this.tbSource.Location = new Point(120, 177);
            this.tbSource.Name = "tbSource";
            this.tbSource.Size = new Size(260, 20);
            this.bSource.Location = new Point(390, 175);
            this.bSource.Name = "bSource";
            this.bSource.Size = new Size(34, 24);
            this.bSource.Text = "...";
            this.bSource.Click += new EventHandler(this.bSource_Click);
            // 
            // label2, tbOutput, bOutput
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 210);
            this.label2.Text = "Выходная папка:";
            this.tbOutput.Location = new Point(120, 207);
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.Size = new Size(260, 20);
            this.bOutput.Location = new Point(390, 205);
            this.bOutput.Name = "bOutput";
            this.bOutput.Size = new Size(34, 24);
            this.bOutput.Text = "...";
            this.bOutput.Click += new EventHandler(this.bOutput_Click);
            // 
            // lResult, bRun
            // 
            this.lResult.Location = new Point(12, 245);
            this.lResult.Name = "lResult";
            this.lResult.Size = new Size(200, 30);
            this.bRun.Location = new Point(325, 242);
            this.bRun.Name = "bRun";
            this.bRun.Size = new Size(99, 27);
            this.bRun.Text = "Выполнить";
            this.bRun.Click += new EventHandler(this.bRun_Click);
            // 
            // wndBatchOperations
            // 
            this.ClientSize = new Size(436, 282);
            this.Controls.AddRange(new Control[] { this.cbOperation, this.bAdd, this.lbOperations, this.bRemove,
                this.label1, this.tbSource, this.bSource, this.label2, this.tbOutput, this.bOutput,
                this.lResult, this.bRun });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wndBatchOperations";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Пакетная обработка изображений";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

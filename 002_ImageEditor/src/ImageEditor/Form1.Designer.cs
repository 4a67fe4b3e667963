using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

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
            this.menuStrip1 = new MenuStrip();
            this.toolStrip1 = new ToolStrip();
            this.statusStrip1 = new StatusStrip();
            this.lStatus = new ToolStripStatusLabel();
            this.pnlLeft = new Panel();
            this.pnlPalette = new Panel();
            this.panel1 = new Panel();
            this.hScroll = new HScrollBar();
            this.vScroll = new VScrollBar();
            this.miCancelAction = new ToolStripMenuItem("Отменить", null, this.miCancelAction_Click);
            this.miRestoreAction = new ToolStripMenuItem("Вернуть", null, this.miRestoreAction_Click);
            this.tbbCancelAction = new ToolStripButton("Отменить", null, this.miCancelAction_Click);
            this.tbbReturn = new ToolStripButton("Вернуть", null, this.miRestoreAction_Click);
            this.miFillShape = new ToolStripMenuItem("Заливать фигуры", null, this.miFillShape_Click);
            this.miFixedProportion = new ToolStripMenuItem("Фиксированная пропорция выделения...", null, this.miFixedProportion_Click);
            this.miTransparent = new ToolStripMenuItem("Прозрачная вставка", null, this.miTransparent_Click);
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            ToolStripMenuItem miFile = new ToolStripMenuItem("Файл");
            miFile.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Новый", null, this.miNew_Click),
                new ToolStripMenuItem("Открыть...", null, this.miOpen_Click),
                new ToolStripMenuItem("Сохранить", null, this.miSave_Click),
                new ToolStripMenuItem("Сохранить как...", null, this.miSaveAs_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem("Предыдущий файл", null, this.miPrevFile_Click),
                new ToolStripMenuItem("Следующий файл", null, this.miNextFile_Click),
                new ToolStripMenuItem("Предыдущий кадр", null, this.miPrevFrame_Click),
                new ToolStripMenuItem("Следующий кадр", null, this.miNextFrame_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem("Пакетная обработка...", null, this.miBatch_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem("Выход", null, this.miExit_Click)});
            ToolStripMenuItem miEdit = new ToolStripMenuItem("Правка");
            miEdit.DropDownItems.AddRange(new ToolStripItem[] {
                this.miCancelAction,
                this.miRestoreAction,
                new ToolStripSeparator(),
                new ToolStripMenuItem("Вырезать", null, this.miCut_Click),
                new ToolStripMenuItem("Копировать", null, this.miCopy_Click),
                new ToolStripMenuItem("Вставить", null, this.miPaste_Click),
                new ToolStripMenuItem("Выделить все", null, this.miSelectAll_Click),
                new ToolStripMenuItem("Обрезать по выделению", null, this.miCrop_Click),
                new ToolStripMenuItem("Удалить", null, this.miDelete_Click),
                new ToolStripMenuItem("Текст...", null, this.miText_Click)});
            ToolStripMenuItem miImage = new ToolStripMenuItem("Изображение");
            miImage.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Размер изображения...", null, this.miImageSize_Click),
                new ToolStripMenuItem("Размер холста...", null, this.miCanvasSize_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem("Повернуть на 90°", null, this.miRotate90_Click),
                new ToolStripMenuItem("Повернуть на 180°", null, this.miRotate180_Click),
                new ToolStripMenuItem("Повернуть на 270°", null, this.miRotate270_Click),
                new ToolStripMenuItem("Повернуть на угол...", null, this.miRotateAngle_Click),
                new ToolStripMenuItem("Отразить по вертикали", null, this.miReflectVert_Click),
                new ToolStripMenuItem("Отразить по горизонтали", null, this.miReflectHorz_Click),
                new ToolStripSeparator(),
                new ToolStripMenuItem("Эффекты...", null, this.miEffects_Click),
                new ToolStripMenuItem("Муар...", null, this.miMuar_Click)});
            ToolStripMenuItem miView = new ToolStripMenuItem("Вид");
            miView.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("По размеру окна", null, this.miFit_Click),
                new ToolStripMenuItem("100 %", null, this.miActualSize_Click),
                new ToolStripMenuItem("Увеличить", null, this.miZoomIn_Click),
                new ToolStripMenuItem("Уменьшить", null, this.miZoomOut_Click)});
            ToolStripMenuItem miOptions = new ToolStripMenuItem("Параметры");
            miOptions.DropDownItems.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Толщина линии...", null, this.miLineWidth_Click),
                this.miFillShape,
                this.miFixedProportion,
                this.miTransparent,
                new ToolStripMenuItem("Цвет фона...", null, this.miBkColor_Click)});
            this.menuStrip1.Items.AddRange(new ToolStripItem[] { miFile, miEdit, miImage, miView, miOptions });
            // 
            // toolStrip1: undo, redo and a button per tool
            // 
            this.toolStrip1.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.toolStrip1.Items.Add(this.tbbCancelAction);
            this.toolStrip1.Items.Add(this.tbbReturn);
            this.toolStrip1.Items.Add(new ToolStripSeparator());
            string[] toolNames = { "Указатель", "Выделение", "Перемещение", "Карандаш", "Кисть", "Прямоугольник",
                "Эллипс", "Линия", "Заливка", "Ластик", "Многоугольник", "Кривая" };
            for (int i = 0; i < toolNames.Length; i++)
            {
                ToolStripButton tbb = new ToolStripButton(toolNames[i], null, this.tbbTool_Click);
                tbb.Tag = (ToolType)i;
                this.toolStrip1.Items.Add(tbb);
            }
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.Add(this.lStatus);
            // 
            // pnlLeft: palette
            // 
            this.pnlLeft.Dock = DockStyle.Left;
            this.pnlLeft.Width = 150;
            this.pnlLeft.Controls.Add(this.pnlPalette);
            this.pnlPalette.Location = new Point(5, 5);
            this.pnlPalette.Name = "pnlPalette";
            this.pnlPalette.Size = new Size(140, 60);
            this.pnlPalette.Paint += new PaintEventHandler(this.pnlPalette_Paint);
            this.pnlPalette.MouseDown += new MouseEventHandler(this.pnlPalette_MouseDown);
            // 
            // panel1: the drawing surface, with its scroll bars
            // 
            this.panel1.BackColor = SystemColors.AppWorkspace;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.Paint += new PaintEventHandler(this.panel1_Paint);
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseMove += new MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new MouseEventHandler(this.panel1_MouseUp);
            this.panel1.MouseDoubleClick += new MouseEventHandler(this.panel1_MouseDoubleClick);
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            this.hScroll.Dock = DockStyle.Bottom;
            this.hScroll.Scroll += new ScrollEventHandler(this.Scroll_Scroll);
            this.vScroll.Dock = DockStyle.Right;
            this.vScroll.Scroll += new ScrollEventHandler(this.Scroll_Scroll);
            // 
            // Form1
            // 
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.vScroll);
            this.Controls.Add(this.hScroll);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "Графический редактор";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MenuStrip menuStrip1;
        private ToolStrip toolStrip1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel lStatus;
        private Panel pnlLeft;
        private Panel pnlPalette;
        public Panel panel1;
        private HScrollBar hScroll;
        private VScrollBar vScroll;
        public ToolStripMenuItem miCancelAction;
        public ToolStripMenuItem miRestoreAction;
        public ToolStripButton tbbCancelAction;
        public ToolStripButton tbbReturn;
        private ToolStripMenuItem miFillShape;
        private ToolStripMenuItem miFixedProportion;
        private ToolStripMenuItem miTransparent;
    }
}

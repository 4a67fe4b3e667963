/*
 * Drives the editor's main window: each menu, toolbar, palette and mouse handler forwards to
 * static state and operations on ImageEditor, ToolParams, FileManager and ImageSaver, then usually
 * calls RefreshImage to resync the scroll bars, the status text and the drawing panel. Handlers
 * that change pixels call ImageSaver.AddCopy first. Where a selection is involved, they call
 * ImageEditor.CorrectSelection just before the operation. Replacing the whole image by new, open
 * or file switching is followed by ImageSaver.Clear. Drawing on panel1 is a press-move-release
 * sequence guarded by fMouseDown and dispatched on ImageEditor.tool.type: pencil and brush paint
 * during moves, line, rectangle, ellipse and drag are previewed in panel1_Paint and finished on
 * release, and polygon and curve collect points until a double click.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ImageEditor
{
    /// <summary>
    /// Главное окно редактора: меню, панель инструментов, палитра, поле рисования и строка
    /// состояния.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Palette drawn into pnlPalette and hit-tested by its mouse handler; one instance lives as
        /// long as the form.
        /// </summary>
        private ColorControl palette = new ColorControl();
        /// <summary>
        /// True from a left press on a loaded image until the next release; move, release and the
        /// shape preview in panel1_Paint act only while it is set.
        /// </summary>
        private bool fMouseDown = false;

        public Form1()
        {
            InitializeComponent();
            // ImageSaver is given this window before the Clear call below and before any handler
            // can run.
            ImageSaver.f = this;
            ToolParams.font = new Font(FontFamily.GenericSansSerif, 14);
            // Clear runs once at start-up, as it does after each new, opened or switched image.
            ImageSaver.Clear();
            // Fills the status label before the first paint; with no image loaded it shows the
            // fixed no-image text.
            UpdateStatus();
        }

        // Обновление окна после любого изменения изображения
        private void RefreshImage()
        {
            // Scroll bars are updated first because they may clamp pos_x/pos_y, and the repaint
            // below must use the clamped offset.
            UpdateScrollBars();
            UpdateStatus();
            panel1.Invalidate();
            // Update paints synchronously, so the result is on screen before the handler returns
            // instead of whenever the paint message is processed.
            panel1.Update();
        }

        /// <summary>
        /// Each maximum is the scaled image size minus the panel size, floored at 0: an
        /// 800-pixel-wide image at scale 2 in a 1000-pixel panel gives 1600 - 1000 = 600, while an
        /// image that fits gives 0 and no scrolling.
        /// </summary>
        private void UpdateScrollBars()
        {
            if (!ImageEditor.IsLoaded) return;
            hScroll.Maximum = Math.Max(0, (int)(ImageEditor.image.Width * ImageEditor.scale) - panel1.Width);
            vScroll.Maximum = Math.Max(0, (int)(ImageEditor.image.Height * ImageEditor.scale) - panel1.Height);
            // With LargeChange 1 a WinForms scroll bar can be dragged all the way to Maximum,
            // since its reachable top is Maximum - LargeChange + 1.
            hScroll.LargeChange = vScroll.LargeChange = 1;
            // The current offset is clamped into the new range, e.g. pos_x 700 after zooming out
            // to a maximum of 600 becomes 600. It is then written back to ImageEditor so drawing
            // and scroll bars agree.
            hScroll.Value = Math.Min(hScroll.Maximum, Math.Max(0, (int)ImageEditor.pos_x));
            vScroll.Value = Math.Min(vScroll.Maximum, Math.Max(0, (int)ImageEditor.pos_y));
            ImageEditor.pos_x = hScroll.Value;
            ImageEditor.pos_y = vScroll.Value;
        }

        private void UpdateStatus()
        {
            if (!ImageEditor.IsLoaded)
            {
                lStatus.Text = "Нет изображения";
                return;
            }
            // An empty filename marks an image that was never saved; otherwise only the name part
            // of the path is shown.
            string name = ImageEditor.filename == "" ? "(новый)" : Path.GetFileName(ImageEditor.filename);
            // Frames are shown 1-based, so CurrentFrame 0 of 3 frames reads as frame 1 of 3.
            lStatus.Text = name + "   " + ImageEditor.image.Width + " x " + ImageEditor.image.Height + "   "
                + FileManager.FormatToString(ImageEditor.Format) + "   "
                + FileManager.PixelFormatToString(ImageEditor.pformat) + "   кадр "
                + (ImageEditor.CurrentFrame + 1) + " из " + ImageEditor.CountFrames;
        }

        /// <summary>
        /// Запрашивает строку у пользователя; null, если он отказался.
        /// </summary>
        private string AskValue(string caption, string value)
        {
            // Builds a modal dialog on the fly; only the OK button sets DialogResult.OK, so
            // closing it any other way returns null, while OK with an empty box returns an empty
            // string.
            Form dlg = new Form();
            TextBox tb = new TextBox();
            Button bOK = new Button();
            dlg.Text = caption;
            dlg.ClientSize = new Size(300, 70);
            dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
            tb.SetBounds(10, 10, 280, 20);
            tb.Text = value;
            bOK.SetBounds(200, 38, 90, 24);
            bOK.Text = "ОК";
            bOK.DialogResult = DialogResult.OK;
            dlg.Controls.Add(tb);
            dlg.Controls.Add(bOK);
            // AcceptButton makes Enter confirm the same way as clicking OK.
            dlg.AcceptButton = bOK;
            string result = dlg.ShowDialog(this) == DialogResult.OK ? tb.Text : null;
            dlg.Dispose();
            return result;
        }

        // Файл -------------------------------------------------------------
        private void miNew_Click(object sender, EventArgs e)
        {
            ImageEditor.NewBitmap();
            // ImageSaver.Clear follows the new bitmap, as in every handler that replaces the whole
            // image.
            ImageSaver.Clear();
            RefreshImage();
        }

        private void miOpen_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Изображения|*.bmp;*.jpg;*.jpeg;*.jpe;*.gif;*.png;*.tif;*.tiff;*.dib|Все файлы|*.*";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                OpenImage(dlg.FileName);
            }
            dlg.Dispose();
        }

        private void OpenImage(string file)
        {
            try
            {
                // Clear is inside the try, so on a failed open it is skipped; RefreshImage below
                // runs in both cases.
                FileManager.OpenFile(file);
                ImageSaver.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Не удалось открыть файл:" + Environment.NewLine + ex.Message, "Ошибка");
            }
            RefreshImage();
        }

        private void miSave_Click(object sender, EventArgs e)
        {
            if (!ImageEditor.IsLoaded) return;
            // An image without a filename goes through Save As, so a path and format get chosen.
            if (ImageEditor.filename == "")
            {
                miSaveAs_Click(sender, e);
                return;
            }
            SaveImage(ImageEditor.filename);
        }

        private void miSaveAs_Click(object sender, EventArgs e)
        {
            if (!ImageEditor.IsLoaded) return;
            SaveFileDialog dlg = new SaveFileDialog();
            // Типы в порядке FileManager.formats, начиная с индекса 2: фильтр выбирает формат
            // открытого изображения
            dlg.Filter = "BMP|*.bmp|JPEG|*.jpg|GIF|*.gif|PNG|*.png|TIFF|*.tif";
            // The format index maps to the 1-based FilterIndex by subtracting 1: index 2 selects
            // BMP and index 3 selects JPEG, following the order given above.
            int index = FileManager.GetFormatIndex(ImageEditor.Format);
            // For a non-positive index the dialog keeps its default filter and extension.
            if (index > 0)
            {
                dlg.FilterIndex = index - 1;
                dlg.DefaultExt = FileManager.def_extensions[index];
            }
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                SaveImage(dlg.FileName);
            }
            dlg.Dispose();
        }

        private void SaveImage(string file)
        {
            try
            {
                // The format comes from the extension of the chosen file name, not from the
                // selected filter entry.
                System.Drawing.Imaging.ImageFormat format = ImageEditor.GetExtFormat(Path.GetExtension(file));
                ImageEditor.Save(file, format);
                // filename and Format change only if Save did not throw, so a failed save keeps
                // the old path in the status line.
                ImageEditor.filename = file;
                ImageEditor.Format = format;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Не удалось сохранить файл:" + Environment.NewLine + ex.Message, "Ошибка");
            }
            UpdateStatus();
        }

        private void miPrevFile_Click(object sender, EventArgs e)
        {
            // Switching files replaces the image, so ImageSaver.Clear follows, as after opening.
            FileManager.PrevFile();
            ImageSaver.Clear();
            RefreshImage();
        }

        private void miNextFile_Click(object sender, EventArgs e)
        {
            FileManager.NextFile();
            ImageSaver.Clear();
            RefreshImage();
        }

        private void StepFrame(int step)
        {
            // Frames are reread from the file on disk, so an image with no filename is skipped.
            if (!ImageEditor.IsLoaded || ImageEditor.filename == "") return;
            // The requested frame is CurrentFrame plus the step, e.g. frame 0 with step -1
            // requests -1; unlike file switching, no ImageSaver.Clear follows.
            ImageEditor.LoadBitmap(ImageEditor.filename, ImageEditor.CurrentFrame + step);
            RefreshImage();
        }

        private void miPrevFrame_Click(object sender, EventArgs e)
        {
            StepFrame(-1);
        }

        private void miNextFrame_Click(object sender, EventArgs e)
        {
            StepFrame(1);
        }

        private void miBatch_Click(object sender, EventArgs e)
        {
            // The batch window is modal, gets no reference to this form, and is disposed once it
            // closes.
            wndBatchOperations wnd = new wndBatchOperations();
            wnd.ShowDialog(this);
            wnd.Dispose();
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        // Правка -----------------------------------------------------------
        private void miCancelAction_Click(object sender, EventArgs e)
        {
            // The undo menu item and toolbar button both land here, and the redo pair lands in
            // miRestoreAction_Click.
            ImageSaver.RestoreCopy();
            RefreshImage();
        }

        private void miRestoreAction_Click(object sender, EventArgs e)
        {
            ImageSaver.Return();
            RefreshImage();
        }

        private bool HasSelection()
        {
            // A selection counts only once both its start and its end are set.
            return ImageEditor.IsLoaded && ImageEditor.IsSelectedStart && ImageEditor.IsSelectedEnd;
        }

        private void miCut_Click(object sender, EventArgs e)
        {
            // Each selection edit checks HasSelection, calls AddCopy, then CorrectSelection
            // immediately before the operation.
            if (!HasSelection()) return;
            ImageSaver.AddCopy();
            ImageEditor.CorrectSelection();
            ImageEditor.Cut();
            RefreshImage();
        }

        private void miCopy_Click(object sender, EventArgs e)
        {
            // Copy leaves the image unchanged, so it calls neither AddCopy nor RefreshImage;
            // unlike Cut it does not check HasSelection.
            ImageEditor.CorrectSelection();
            ImageEditor.Copy();
        }

        private void miPaste_Click(object sender, EventArgs e)
        {
            // Paste needs a loaded image and an image on the clipboard; otherwise nothing happens,
            // AddCopy included.
            if (!ImageEditor.IsLoaded || !Clipboard.ContainsImage()) return;
            ImageSaver.AddCopy();
            ImageEditor.CorrectSelection();
            ImageEditor.Paste();
            RefreshImage();
        }

        private void miSelectAll_Click(object sender, EventArgs e)
        {
            // Only an invalidate is needed, since the pixels themselves do not change.
            ImageEditor.SelectAll();
            panel1.Invalidate();
        }

        private void miCrop_Click(object sender, EventArgs e)
        {
            if (!HasSelection()) return;
            ImageSaver.AddCopy();
            ImageEditor.CorrectSelection();
            ImageEditor.CropImage();
            RefreshImage();
        }

        private void miDelete_Click(object sender, EventArgs e)
        {
            // RefreshImage runs even when EraseSelection returned early for lack of a selection.
            EraseSelection();
            RefreshImage();
        }

        private void EraseSelection()
        {
            // Shared by the Delete item and the eraser's mouse release.
            if (!HasSelection()) return;
            ImageSaver.AddCopy();
            ImageEditor.CorrectSelection();
            ImageEditor.EraseArea();
        }

        private void miText_Click(object sender, EventArgs e)
        {
            if (!ImageEditor.IsLoaded) return;
            string text = AskValue("Текст", "");
            // Cancel (null) and an empty entry both stop before AddCopy.
            if (string.IsNullOrEmpty(text)) return;
            ImageSaver.AddCopy();
            ImageEditor.CorrectSelection();
            ImageEditor.DrawText(text);
            RefreshImage();
        }

        // Изображение ------------------------------------------------------
        // Размер изображения (с растяжением) или холста, из dlgImageSize
        private void ChangeSize(bool canvas)
        {
            if (!ImageEditor.IsLoaded) return;
            // The dialog opens with the current width and height.
            dlgImageSize dlg = new dlgImageSize(ImageEditor.image.Width, ImageEditor.image.Height);
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            Size size = dlg.ReturnedSize;
            // Zero or negative sizes are refused before AddCopy, so a rejected entry never reaches
            // ImageSaver.
            if (size.Width <= 0 || size.Height <= 0)
            {
                MessageBox.Show(this, "Ширина и высота должны быть больше нуля", "Ошибка");
                return;
            }
            ImageSaver.AddCopy();
            // The canvas menu item passes true, the image size item false.
            if (canvas)
                ImageEditor.SetImageSize(size.Width, size.Height);
            else
                ImageEditor.ResizeImage(size.Width, size.Height);
            RefreshImage();
        }

        private void miImageSize_Click(object sender, EventArgs e)
        {
            ChangeSize(false);
        }

        private void miCanvasSize_Click(object sender, EventArgs e)
        {
            ChangeSize(true);
        }

        private void Rotate(double angle)
        {
            if (!ImageEditor.IsLoaded) return;
            // The fixed items pass 90, 180 or 270 degrees; a free angle comes from
            // miRotateAngle_Click.
            ImageSaver.AddCopy();
            ImageEditor.Rotate(angle);
            RefreshImage();
        }

        private void miRotate90_Click(object sender, EventArgs e)
        {
            Rotate(90);
        }

        private void miRotate180_Click(object sender, EventArgs e)
        {
            Rotate(180);
        }

        private void miRotate270_Click(object sender, EventArgs e)
        {
            Rotate(270);
        }

        private void miRotateAngle_Click(object sender, EventArgs e)
        {
            if (!ImageEditor.IsLoaded) return;
            string value = AskValue("Угол поворота, градусы", "45");
            double angle;
            if (value == null) return;
            // double.TryParse uses the current culture, so the decimal separator follows system
            // settings; the default 45 parses either way.
            if (!double.TryParse(value, out angle))
            {
                MessageBox.Show(this, "Неверное значение угла", "Ошибка");
                return;
            }
            Rotate(angle);
        }

        private void Reflect(bool vert)
        {
            if (!ImageEditor.IsLoaded) return;
            ImageSaver.AddCopy();
            ImageEditor.Reflect(vert);
            RefreshImage();
        }

        private void miReflectVert_Click(object sender, EventArgs e)
        {
            Reflect(true);
        }

        private void miReflectHorz_Click(object sender, EventArgs e)
        {
            Reflect(false);
        }

        private void miEffects_Click(object sender, EventArgs e)
        {
            if (!ImageEditor.IsLoaded) return;
            // The effects form receives this window, and the refresh runs whatever it changed or
            // left alone.
            Effects_form wnd = new Effects_form(this);
            wnd.ShowDialog(this);
            RefreshImage();
        }

        private void miMuar_Click(object sender, EventArgs e)
        {
            if (!ImageEditor.IsLoaded) return;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Второе изображение";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                ApplyMuar(dlg.FileName);
            }
            dlg.Dispose();
        }

        private void ApplyMuar(string file)
        {
            // The default is written with 0.5f.ToString() in the current culture, so it parses
            // back through float.TryParse with the same separator.
            string value = AskValue("Коэффициент смешивания (0..1)", 0.5f.ToString());
            float f;
            if (value == null) return;
            // Both ends are allowed: 0 and 1 pass, while 1.2 or -0.1 are refused.
            if (!float.TryParse(value, out f) || f < 0 || f > 1)
            {
                MessageBox.Show(this, "Коэффициент должен быть от 0 до 1", "Ошибка");
                return;
            }
            MuarParams mp = new MuarParams();
            mp.f = f;
            // 32-битная копия: LockBits в ImageBits не работает с изображениями с палитрой
            using (Bitmap second = new Bitmap(file))
                mp.bmp2 = new Bitmap(second);
            // AddCopy follows validation and the loading of the second file, so a refused factor
            // or cancelled prompt leaves ImageSaver untouched.
            ImageSaver.AddCopy();
            // The filter returns a new bitmap that replaces ImageEditor.image.
            ImageEditor.image = ImageEditor.ApplyPixelFilter(ImageEditor.image, PixelFilter.MUAR, mp);
            // The 32-bit copy of the second image is disposed once the filter has returned.
            mp.bmp2.Dispose();
            RefreshImage();
        }

        // Вид --------------------------------------------------------------
        private void miFit_Click(object sender, EventArgs e)
        {
            ImageEditor.FitToWindow(panel1.Width, panel1.Height);
            // After fitting, scrolling returns to the top-left corner.
            ImageEditor.pos_x = ImageEditor.pos_y = 0;
            RefreshImage();
        }

        private void miActualSize_Click(object sender, EventArgs e)
        {
            ImageEditor.ScaleImage(1.0f);
            RefreshImage();
        }

        private void miZoomIn_Click(object sender, EventArgs e)
        {
            // Each step doubles or halves scale, e.g. 1 → 2 → 4 when zooming in or 1 → 0.5 when
            // zooming out; RefreshImage then clamps the offset to the new range.
            ImageEditor.ScaleImage(ImageEditor.scale * 2);
            RefreshImage();
        }

        private void miZoomOut_Click(object sender, EventArgs e)
        {
            ImageEditor.ScaleImage(ImageEditor.scale / 2);
            RefreshImage();
        }

        private void Scroll_Scroll(object sender, ScrollEventArgs e)
        {
            // Both bars share this handler, so both offsets are copied whichever bar moved.
            ImageEditor.pos_x = hScroll.Value;
            ImageEditor.pos_y = vScroll.Value;
            panel1.Invalidate();
        }

        private void panel1_Resize(object sender, EventArgs e)
        {
            // Resizing the panel changes the visible area and therefore each scroll bar's maximum.
            UpdateScrollBars();
        }

        // Параметры --------------------------------------------------------
        private void miLineWidth_Click(object sender, EventArgs e)
        {
            string value = AskValue("Толщина линии", ToolParams.width.ToString());
            int width;
            if (value == null) return;
            // Only positive integers are stored; 0, negatives or text such as 2.5 are refused.
            if (!int.TryParse(value, out width) || width <= 0)
            {
                MessageBox.Show(this, "Толщина должна быть целым положительным числом", "Ошибка");
                return;
            }
            ToolParams.width = width;
        }

        private void miFillShape_Click(object sender, EventArgs e)
        {
            ToolParams.FillShape = !ToolParams.FillShape;
            // The check mark is set from the flag after toggling, so the two stay in step.
            miFillShape.Checked = ToolParams.FillShape;
        }

        private void miFixedProportion_Click(object sender, EventArgs e)
        {
            // When the mode is on, a click turns it off without asking; when it is off, the ratio
            // is asked for first.
            if (ImageEditor.fFixedProportion)
            {
                ImageEditor.fFixedProportion = false;
                miFixedProportion.Checked = false;
                return;
            }
            string value = AskValue("Пропорция (ширина / высота)", ImageEditor.proportion.ToString());
            float proportion;
            if (value == null) return;
            // The ratio is width over height, e.g. 1.5 for a 300 x 200 shape, and must be above 0.
            if (!float.TryParse(value, out proportion) || proportion <= 0)
            {
                MessageBox.Show(this, "Пропорция должна быть положительным числом", "Ошибка");
                return;
            }
            ImageEditor.proportion = proportion;
            // The flag is set only after a valid ratio has been stored.
            ImageEditor.fFixedProportion = true;
            miFixedProportion.Checked = true;
        }

        private void miTransparent_Click(object sender, EventArgs e)
        {
            ImageEditor.TransparentBackground = !ImageEditor.TransparentBackground;
            miTransparent.Checked = ImageEditor.TransparentBackground;
        }

        private void miBkColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            // The dialog opens at the current colour; Cancel leaves GlobalBkColor unchanged.
            dlg.Color = ImageEditor.GlobalBkColor;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                ImageEditor.GlobalBkColor = dlg.Color;
            }
            dlg.Dispose();
        }

        // Палитра ----------------------------------------------------------
        private void pnlPalette_Paint(object sender, PaintEventArgs e)
        {
            palette.Draw(e.Graphics);
        }

        // Левая кнопка выбирает цвет рисования, правая - цвет заливки
        private void pnlPalette_MouseDown(object sender, MouseEventArgs e)
        {
            // SelectColorAt runs for any button before the colour is read; buttons other than
            // right set the drawing colour.
            palette.SelectColorAt(e.X, e.Y);
            if (e.Button == MouseButtons.Right)
                ToolParams.bgcolor = palette.GetColorAt(e.X, e.Y);
            else
                ToolParams.color = palette.GetColorAt(e.X, e.Y);
            // Repaints the palette so the new choice is shown.
            pnlPalette.Invalidate();
        }

        // Инструменты ------------------------------------------------------
        private void tbbTool_Click(object sender, EventArgs e)
        {
            // Tag holds the ToolType set in InitializeComponent from the button's position in the
            // tool list. A new GraphicTool replaces the old one, along with any points it had
            // collected.
            ImageEditor.tool = new GraphicTool((ToolType)((ToolStripButton)sender).Tag);
            foreach (ToolStripItem item in toolStrip1.Items)
            {
                // Undo and redo buttons have no Tag, so only tool buttons change their check mark.
                if (item is ToolStripButton && item.Tag != null)
                    ((ToolStripButton)item).Checked = item == sender;
            }
            panel1.Invalidate();
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // The image is drawn first so the preview lands on top of it.
            ImageEditor.DrawBitmap(e.Graphics, e.ClipRectangle);
            switch (ImageEditor.tool.type)
            {
                case ToolType.LINE:
                case ToolType.RECT:
                case ToolType.ELLIPSE:
                case ToolType.DRAG:
                    // The preview is drawn only while the button is held; pencil and brush need
                    // none because they paint into the image during moves.
                    if (fMouseDown) ImageEditor.tool.PreviewTool(e.Graphics);
                    break;
            }
        }

        private void ApplyTool()
        {
            // A Graphics is made on the current ImageEditor.image on each call, since other
            // handlers assign a new bitmap there, and it is disposed right after drawing.
            Graphics g = Graphics.FromImage(ImageEditor.image);
            ImageEditor.tool.ApplyTool(g);
            g.Dispose();
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button on a loaded image starts anything.
            if (!ImageEditor.IsLoaded || e.Button != MouseButtons.Left) return;
            GraphicTool tool = ImageEditor.tool;
            // pt is in image coordinates; selection and erase instead pass the raw window
            // coordinates to ImageEditor.
            PointF pt = ImageEditor.WndToImage(new PointF(e.X, e.Y));
            fMouseDown = true;
            switch (tool.type)
            {
                case ToolType.SELECTION:
                case ToolType.ERASE:
                    ImageEditor.SetSelectionStart(e.X, e.Y);
                    break;
                case ToolType.DRAG:
                    // Выделенная область уходит в буфер обмена и вставляется там, где её отпустят
                    ImageEditor.CorrectSelection();
                    // A press outside the selection leaves the image untouched and skips the
                    // refresh.
                    if (!ImageEditor.IsPointInSelection(ref pt)) return;
                    tool.PtStart = ImageEditor.SelectionStart;
                    // A selection from (10,20) to (110,70) gives a dragged piece 100 wide and 50
                    // high.
                    tool.width = (int)(ImageEditor.SelectionEnd.X - ImageEditor.SelectionStart.X);
                    tool.height = (int)(ImageEditor.SelectionEnd.Y - ImageEditor.SelectionStart.Y);
                    ImageSaver.AddCopy();
                    ImageEditor.Cut();
                    GraphicTool.MouseDownEvent(e);
                    break;
                case ToolType.PENCIL:
                case ToolType.BRUSH:
                    // For pencil and brush, AddCopy is called once per stroke here, not on each
                    // move.
                    ImageSaver.AddCopy();
                    GraphicTool.MouseDownEvent(e);
                    break;
                case ToolType.LINE:
                case ToolType.RECT:
                case ToolType.ELLIPSE:
                    // These three shapes start here without an AddCopy call in this method.
                    GraphicTool.MouseDownEvent(e);
                    break;
                case ToolType.POLYGON:
                case ToolType.CURVE:
                    // Второе нажатие двойного щелчка завершает фигуру, а не добавляет точку
                    if (e.Clicks > 1) return;
                    tool.ListPoints.Add(pt);
                    // CountPoints is kept equal to the number of stored points.
                    tool.CountPoints = tool.ListPoints.Count;
                    break;
                case ToolType.FILL:
                    // Clicks past the right or bottom edge are ignored, and coordinates are
                    // truncated to a pixel, e.g. (12.7, 3.2) becomes (12, 3).
                    if (pt.X >= ImageEditor.image.Width || pt.Y >= ImageEditor.image.Height) return;
                    ImageSaver.AddCopy();
                    ImageEditor.Fill(new Point((int)pt.X, (int)pt.Y), ToolParams.color);
                    break;
            }
            RefreshImage();
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves with no press in progress are ignored.
            if (!ImageEditor.IsLoaded || !fMouseDown) return;
            GraphicTool tool = ImageEditor.tool;
            switch (tool.type)
            {
                case ToolType.SELECTION:
                case ToolType.ERASE:
                    ImageEditor.SetSelectionEnd(e.X, e.Y);
                    break;
                case ToolType.PENCIL:
                case ToolType.BRUSH:
                case ToolType.LINE:
                case ToolType.RECT:
                case ToolType.ELLIPSE:
                case ToolType.DRAG:
                    // A count of zero means this press started no stroke or shape.
                    if (tool.CountPoints == 0) return;
                    tool.point2 = ImageEditor.WndToImage(new PointF(e.X, e.Y));
                    // Each move replaces point2 with the latest position and marks two points
                    // present.
                    tool.CountPoints = 2;
                    // Карандаш и кисть рисуют сразу, остальные показываются в panel1_Paint
                    if (tool.type == ToolType.PENCIL || tool.type == ToolType.BRUSH) ApplyTool();
                    break;
                default:
                    // Other tools ignore movement and skip the repaint.
                    return;
            }
            panel1.Invalidate();
            panel1.Update();
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            if (!ImageEditor.IsLoaded || !fMouseDown) return;
            // Cleared first, so the following paint draws no preview.
            fMouseDown = false;
            GraphicTool tool = ImageEditor.tool;
            switch (tool.type)
            {
                case ToolType.SELECTION:
                    ImageEditor.SetSelectionEnd(e.X, e.Y);
                    break;
                case ToolType.ERASE:
                    ImageEditor.SetSelectionEnd(e.X, e.Y);
                    // The eraser erases the rectangle just dragged out, then clears the selection.
                    EraseSelection();
                    ImageEditor.ClearSelection();
                    break;
                case ToolType.PENCIL:
                case ToolType.BRUSH:
                    // Zeroing the count makes the guard in panel1_MouseMove skip moves until a new
                    // stroke sets it again.
                    tool.CountPoints = 0;
                    break;
                case ToolType.LINE:
                case ToolType.RECT:
                case ToolType.ELLIPSE:
                case ToolType.DRAG:
                    if (tool.CountPoints == 0) break;
                    // Shift is read from the keyboard state at release; it selects
                    // MouseUpEvent_Shift for line, rectangle and ellipse, never for drag.
                    if ((Control.ModifierKeys & Keys.Shift) != 0 && tool.type != ToolType.DRAG)
                        GraphicTool.MouseUpEvent_Shift(e);
                    else
                        GraphicTool.MouseUpEvent(e);
                    break;
            }
            RefreshImage();
        }

        private void panel1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!ImageEditor.IsLoaded) return;
            // Only polygon and curve finish on a double click; the second press of that double
            // click adds no point in panel1_MouseDown.
            if (ImageEditor.tool.type != ToolType.POLYGON && ImageEditor.tool.type != ToolType.CURVE) return;
            // Draws the collected points into the image.
            ApplyTool();
            RefreshImage();
        }
    }
}

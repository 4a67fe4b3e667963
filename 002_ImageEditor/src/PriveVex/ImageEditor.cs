/*
 * Turns a PictureBox into a small image editor that is driven by the left mouse button and by the
 * action chosen in CurrentAction. The user can draw or drag a selection rectangle, shift the whole
 * picture, rotate it, pick a pixel colour into the pen, or draw freehand. OnMouseDown records the
 * start point and sets the action state to Start. OnMouseMove updates the end point and calls the
 * matching procedure, which draws into the image or reshapes the selection. OnMouseUp sets the
 * state back to End. Pen, Move, first-time Rotate and ScaleImage call SaveUndo first; it copies
 * the image into LastImage and onto a bounded undo list, and Move, Rotate and ScaleImage then
 * redraw from that unchanged copy at each step, so changes never build on each other. OnPaint only
 * overlays the dotted selection border and the pen's outline circle; these never go into the
 * image.
 */
using System;
using System.Linq;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing;

//使用条件：缩放的图像作为备份
namespace PriveVex
{
	public class ImageEditor : System.Windows.Forms.PictureBox
	{

        /// <summary>
        /// Backing delegates for the public events. The add and remove accessors below forward to
        /// these fields, and each raiser checks its field for null before invoking it.
        /// </summary>
        private PenColorChangedEventHandler PenColorChangedEvent;
        private ImageChangedEventHandler ImageChangedEvent;
        private PenWidthChangedEventHandler PenWidthChangedEvent;
        private SeletedRectFinishEventHandler SeletedRectFinishEvent;
        private Cursor Cursor_ColorPicker;
        private Cursor Cursor_Rotate;
        private Cursor Cursor_OpenHand;
        private Cursor Cursor_CloseHand;
        private Cursor Cursor_Select;
        private Cursor Cursor_Pen;
        /// <summary>
        /// Container for designer components; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public event PenColorChangedEventHandler PenColorChanged
        {
            add { PenColorChangedEvent += value; }
            remove { PenColorChangedEvent -= value; }
        }

        public event ImageChangedEventHandler ImageChanged
        {
            add { ImageChangedEvent += value; }
            remove { ImageChangedEvent -= value; }
        }

        public event PenWidthChangedEventHandler PenWidthChanged
        {
            add { PenWidthChangedEvent += value; }
            remove { PenWidthChangedEvent -= value; }
        }

        public delegate void PenColorChangedEventHandler(object Sender, EventArgs e);
        /// <summary>
        /// Carries the action about to become current. It reaches OnActionChanging while
        /// m_CurrentAction still holds the previous action.
        /// </summary>
        public class ActionChangeEventArgs : System.EventArgs
        {
            public PaintAction Action;
            public ActionChangeEventArgs(PaintAction Value)
            {
                this.Action = Value;
            }
        }
        public delegate void ImageChangedEventHandler(object Sender, EventArgs e);

        //框选事件
        public delegate void SeletedRectFinishEventHandler(object Sender, SeletedRectEventArgs e);

        public event SeletedRectFinishEventHandler SeletedRectFinish
        {
            add { SeletedRectFinishEvent += value; }
            remove { SeletedRectFinishEvent -= value; }
        }

        /// <summary>
        /// Carries the selection rectangle at mouse release. Rectangle is a struct, so a handler
        /// that changes Rect does not change the control's own selection.
        /// </summary>
        public class SeletedRectEventArgs : System.EventArgs
        {
            public Rectangle Rect;
            public SeletedRectEventArgs(Rectangle ArgRect)
            {
                this.Rect = new Rectangle();
                this.Rect = ArgRect;
            }
        }
        public delegate void PenWidthChangedEventHandler(object Sender, EventArgs e);


        #region 动作变换事件代码
        /// <summary>
        /// Runs from the CurrentAction setter before the new value is stored, so m_CurrentAction
        /// here is still the action being left. It runs even when the new action equals the old
        /// one. It ends any gesture in progress, resets rotation when leaving Rotate, and sets the
        /// persistent Cursor for the incoming action.
        /// </summary>
        public virtual void OnActionChanging(System.Object Sender, ActionChangeEventArgs e)
        {
            // Ending the state stops the next mouse move from continuing a drag that began under
            // the previous action.
            m_ActionState = PaintActionState.End;
            switch (m_CurrentAction)
            {
                case PaintAction.Rotate:
                    // A zero angle makes the next Rotate mouse-down call SaveUndo again, so a
                    // later rotation starts from a fresh snapshot and not from the old accumulated
                    // angle.
                    m_RotateAngle = 0;
                    break;
            }

            switch (e.Action)
            {
                case PaintAction.Pen:
                    this.Cursor = this.Cursor_Pen;
                    break;
                case PaintAction.PickColor:
                    this.Cursor = Cursor_ColorPicker;
                    break;
                case PaintAction.Move:
                    this.Cursor = Cursor_OpenHand;
                    break;
                default:
                    this.Cursor = Cursors.Arrow;
                    break;
            }
            // The repaint is processed after the setter has stored the new action, so OnPaint
            // drops the old overlay and draws the new one.
            this.Invalidate();
        }
        #endregion

        #region 框选区域固定大小
        /// <summary>
        /// 输出图像框选区域大小
        /// </summary>
        private int m_PvpSelectSize;
        /// <summary>
        /// Side length of the square used in fixed-selection mode. In that mode, setting it moves
        /// the selection back to the origin; for example, 150 gives (0, 0, 150, 150). Outside fixed
        /// mode only the stored size changes, and it is used later by the Image setter.
        /// </summary>
        public int PvpSelectSize
        {
            get { return m_PvpSelectSize; }
            set
            {
                m_PvpSelectSize = value;

                if (m_IsFixedSelectRect)
                {
                    m_SelectRect = new Rectangle(0, 0, m_PvpSelectSize, m_PvpSelectSize);
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// 是否设置框选区域为固定大小
        /// </summary>
        private bool m_IsFixedSelectRect;
        /// <summary>
        /// When true, a click outside the selection no longer starts a new one, so the selection
        /// can only be dragged. Setting it repaints but leaves the current rectangle unchanged.
        /// </summary>
        public bool IsFixedSelectRect
        {
            get { return m_IsFixedSelectRect; }
            set
            {
                m_IsFixedSelectRect = value;
                Invalidate();
            }
        }

        //框线的面板
        private Rectangle m_MoveRect;

        /// <summary>
        /// 设置或者返回框线的颜色
        /// </summary>
        public Color SelectRectSideColor
        {
            // Reads and writes the border pen itself, so a change takes effect at the next repaint
            // of the selection.
            get { return m_DrawSelectRectSidePen.Color; }
            set { m_DrawSelectRectSidePen.Color = value; }
        }



        /// <summary>
        /// 设置或者返回框线的宽度
        /// </summary>
        public float SelectRectSideWidth
        {
            get { return m_DrawSelectRectSidePen.Width; }
            set
            {
                // The old border area is invalidated before the width changes. Any exception from
                // that call is ignored and the width is still applied.
                try { this.Invalidate(m_SelectRect); }
                catch (Exception ex)
                { }

                m_DrawSelectRectSidePen.Width = value; 
            }
        }

        #endregion
        #region 框选相关操作


        /// <summary>
        /// 当前激活状态下进行的动作
        /// </summary>
        private PaintAction m_CurrentAction;

        /// <summary>
        /// 返回或者设置当前激活状态下进行的动作
        /// </summary>
        public PaintAction CurrentAction
        {
            get { return m_CurrentAction; }
            set
            {
                // The change hook runs before the field is written; OnActionChanging relies on
                // this order to see the old action.
                OnActionChanging(this, new ActionChangeEventArgs(value));
                m_CurrentAction = value;
            }
        }

        /// <summary>
        /// 鼠标操作状态
        /// </summary>
        private PaintActionState m_ActionState;

        /// <summary>
        /// Dotted pen for the selection border. It is used only in OnPaint and never draws into the
        /// image.
        /// </summary>
        private Pen m_DrawSelectRectSidePen;
        /// <summary>
        /// True while a mouse-down inside the selection is moving it instead of drawing a new one.
        /// It is cleared on left-button release in Select.
        /// </summary>
        private bool DragingFlag;
        /// <summary>
        /// Gesture points in control coordinates, which the code also uses as image pixel
        /// coordinates. Select dragging, Rotate and Pen drawing move the start point up to the end
        /// point after each step, so they work with per-move deltas. Move keeps the mouse-down
        /// point, so its offset is the total since the press.
        /// </summary>
        private Point m_StartPoint;
        private Point m_EndPoint;

        /// <summary>
        /// 返回或者设置用户选择的区域
        /// </summary>
        public Rectangle SelectRect
        {
            get { return m_SelectRect; }
            set
            {
                // The old rectangle is always invalidated, and the new one is added when it
                // differs. This erases the old border and draws the new one even if the two do not
                // overlap.
                Region RectBoundary = new Region(m_SelectRect);
                if (m_SelectRect!=value)
                {
                    m_SelectRect = value;
                    RectBoundary.Union(value);

                }
                this.Invalidate(RectBoundary);   //刷新
            }
        }
        private Rectangle m_SelectRect;

        /// <summary>
        /// Consulted only by SelectActionProc while a new selection is being drawn.
        /// </summary>
        private bool m_RestrictSquare;
        /// <summary>
        /// 设置或者返回一个值指示在框选区域时是否限制正方形
        /// </summary>
        public bool RestrictSquare
        {
            get { return m_RestrictSquare; }
            set { m_RestrictSquare = value; }
        }
        #endregion
        #region 旋转相关
        /// <summary>
        /// 旋转控制矩阵
        /// </summary>
        private Rectangle m_RotateRect;
        /// <summary>
        /// Rotation in degrees applied to LastImage since the current rotation began; zero means no
        /// rotation is in progress.
        /// </summary>
        private float m_RotateAngle;

        #endregion
        #region 编辑操作

        /// <summary>
        /// Undo and redo stacks of Image objects, with the most recent entry last. SaveUndo limits
        /// the undo stack to m_MaxUndoCount entries.
        /// </summary>
        private ArrayList UndoList;
        private ArrayList RedoList;
        private int m_MaxUndoCount;
        /// <summary>
        /// Snapshot taken by SaveUndo, and the same object it places on the undo stack. Move,
        /// Rotate and ScaleImage read from it as the unchanged source. Undo and Redo replace it
        /// with a fresh copy of the restored image.
        /// </summary>
        private System.Drawing.Image LastImage;
        #endregion

        #region 绘制相关代码

        /// <summary>
        /// 铅笔
        /// </summary>
        private Pen m_DrawPen;

        /// <summary>
        /// 返回或者设置铅笔绘制的颜色属性
        /// </summary>
        public Color PenColor
        {
            // Raises PenColorChanged on every assignment, even when the colour does not change.
            // PickColor assigns through this property, so listeners also see picked colours.
            get { return m_DrawPen.Color; }
            set
            {
                m_DrawPen.Color = value;
                if (PenColorChangedEvent != null)
                    PenColorChangedEvent(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// 返回或者设置铅笔绘制线的宽度属性
        /// </summary>
        public float PenWidth
        {
            // Raises PenWidthChanged on every assignment. The width also sets the dot size and the
            // outline circle in the Pen mouse handlers.
            get { return m_DrawPen.Width; }
            set
            {
                m_DrawPen.Width = value;
                if (PenWidthChangedEvent != null)
                    this.PenWidthChangedEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 铅笔最后一次绘制的矩形区域，用于提高重绘效率
        /// </summary>
        private Rectangle m_LastArcRect;
        #endregion
        #region 实例化
        /// <summary>
        /// Hides PictureBox.Image with new, so this reset logic runs only for assignments made
        /// through an ImageEditor reference. The constructor, Undo and Redo write base.Image
        /// directly so that the history is kept.
        /// </summary>
        public new Image Image
        {
            get
            {
                return base.Image;
            }
            set
            {
                base.Image = value;
                UndoList.Clear();
                RedoList.Clear();
                // Going through the property runs OnActionChanging, which ends any gesture and
                // sets the Select cursor.
                this.CurrentAction = PaintAction.Select;
                m_SelectRect = new Rectangle(0, 0, 0, 0);
                // Handlers run before a fixed selection is placed, so at that moment they see an
                // empty selection.
                if (ImageChangedEvent != null)
                    ImageChangedEvent(this, new EventArgs());

                if (value == null)
                    return;
                else
                {
                    // A fixed selection is centred horizontally at the top edge. Math.Round rounds
                    // halves to even: a 641-pixel-wide image with size 200 gives X = Round(220.5)
                    // = 220, so the result is (220, 0, 200, 200).
                    if (IsFixedSelectRect)
                        m_SelectRect = new Rectangle((int)System.Math.Round((value.Width - PvpSelectSize) / 2d), 0, PvpSelectSize, PvpSelectSize);
                }
            }

        }
        #region 图片的选定区域
        /// <summary>
        /// 返回选择的图片
        /// </summary>
        public Image SelectImage
        {
            // Returns null unless the current action is Select. Otherwise it copies the selected
            // pixels into a new Bitmap the size of SelectRect, which the caller then owns. If the
            // Bitmap constructor throws, for example on a zero-width selection, the method returns
            // null. A failure after construction returns the bitmap as it stands.
            get
            {
                if (m_CurrentAction != PaintAction.Select)
                    return null;
                else
                {
                    Bitmap SelectImage = default(Bitmap);
                    try
                    {
                        SelectImage = new Bitmap(this.SelectRect.Width, this.SelectRect.Height);
                        Graphics gp = Graphics.FromImage(SelectImage);
                        // The source rectangle is the selection taken as image pixel coordinates,
                        // and the destination fills the new bitmap from its origin.
                        gp.DrawImage(this.Image, new Rectangle(0, 0, this.SelectRect.Width, this.SelectRect.Height), this.SelectRect, GraphicsUnit.Pixel);
                        gp.Dispose();
                    }
                    catch (Exception ex)
                    {
                    }

                    return SelectImage;
                }
            }
        }

        #endregion

        /// <summary>
        /// 创建组件并对组件初始化
        /// </summary>
        #endregion
        #region 程序代码

        #region 构造
        public ImageEditor()
            : base()
        {
            // The undo stack holds at most ten snapshots.
            UndoList = new ArrayList();
            RedoList = new ArrayList();
            m_MaxUndoCount = 10;
            // Starts with no action, so mouse input does nothing until CurrentAction is set or an
            // Image is assigned through the property, which switches to Select.
            m_CurrentAction = PaintAction.None;
            m_ActionState = PaintActionState.End;

            // Selection border starts as a one-pixel dotted black line, and the pen starts black
            // and two pixels wide.
            m_DrawSelectRectSidePen = new Pen(Color.Black, 1);
            m_DrawSelectRectSidePen.DashStyle = DashStyle.Dot;
            DragingFlag = false;
            m_RestrictSquare = false;
            m_IsFixedSelectRect = false;
            m_PvpSelectSize = 200;

            m_DrawPen = new Pen(Color.Black, 2);
            m_LastArcRect = Rectangle.Empty;
            m_RotateAngle = 0;

            // Builds the colour-picker cursor from the handle of a resource image.
            Cursor_ColorPicker = new Cursor(PriveVex.Properties.Resources.ColorPicker.Handle);
            // Writes the base property so the history-clearing setter is not run while the lists
            // are being set up.
            base.Image = null;
        }
        #endregion

        /// <summary>
        /// Standard dispose pattern: managed components are released only when disposing is true,
        /// and the base class always gets the call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        [System.Diagnostics.DebuggerStepThrough()]

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Sets Cursor.Current, which lasts only until Windows Forms next updates the cursor,
        /// unlike the Cursor property set in OnActionChanging. A null cursor leaves the current one
        /// unchanged.
        /// </summary>
        private void SetCurrentCursor(Cursor cur)
        {
            if (cur != null)
                System.Windows.Forms.Cursor.Current = cur;

        }

        #region 功能代码

        #region 撤消和重做

        /// <summary>
        /// Pushes a copy of the current image as an undo step. When the stack already holds
        /// m_MaxUndoCount entries, the oldest is disposed and removed first; with ten entries, the
        /// eleventh save drops entry 0. Any new edit clears the redo stack. Callers reach it only
        /// with a non-null Image.
        /// </summary>
        private void SaveUndo()
        {
            if (UndoList.Count == m_MaxUndoCount)
            {
                ((System.Drawing.Image)UndoList[0]).Dispose();
                UndoList.RemoveAt(0);
            }
            if (RedoList.Count > 0)
                RedoList.Clear();
            // A copy is needed because edits draw into this.Image in place. The copy keeps the
            // pre-edit pixels for undo and serves as the source for Move, Rotate and ScaleImage.
            LastImage = new Bitmap( this.Image); 
            UndoList.Add(LastImage);
        }

        /// <summary>
        /// Pops the latest snapshot and shows it through base.Image, so the history is not cleared.
        /// The displayed image object itself is pushed onto the redo stack, not a copy. Exceptions
        /// are ignored.
        /// </summary>
        public void Undo()
        {
            if (UndoList.Count > 0)
            {
                try
                {
                    Image temp = (Image)UndoList[UndoList.Count - 1];
                    UndoList.RemoveAt(UndoList.Count - 1);
                    RedoList.Add(this.Image);
                    base.Image = temp;
                    //最后一个记录的图片改成编辑后的效果
                    LastImage = new Bitmap(temp);

                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Mirror of Undo: the latest redo image is shown, and the current image object is pushed
        /// straight onto the undo stack. Exceptions are ignored.
        /// </summary>
        public void Redo()
        {
            if (RedoList.Count > 0)
            {
                try
                {
                    Image temp = (Image)RedoList[RedoList.Count - 1];
                    RedoList.RemoveAt(RedoList.Count - 1);
                    UndoList.Add(this.Image);
                    base.Image = temp;
                    //最后一个记录的图片改成编辑后的效果
                    LastImage = new Bitmap(temp);
                }
                catch (Exception ex)
                {
                }
            }
        }
        #endregion



        /// <summary>
        /// Updates m_SelectRect for one mouse move in Select. While dragging, it shifts the
        /// rectangle by the step delta and clamps it inside the image. Otherwise, unless the size
        /// is fixed, it rebuilds the rectangle from the anchored start point to the clamped,
        /// optionally squared end point.
        /// </summary>
        private void SelectActionProc()
        {
            Point NewStart = default(Point);
            Point NewEnd = default(Point);
            if (DragingFlag)
            {
                SetCurrentCursor(Cursor_CloseHand);
                // Example: start (50, 50) and end (53, 48) give an offset of (3, -2). The start
                // then moves to the end, so the next move measures only the new motion.
                Point offPoint = new Point(this.m_EndPoint.X - this.m_StartPoint.X, this.m_EndPoint.Y - this.m_StartPoint.Y);
                this.m_StartPoint = this.m_EndPoint;
                this.m_SelectRect.Offset(offPoint);

                // Clamping keeps the rectangle inside the image. In a 400-pixel-wide image, a
                // 100-wide rectangle pushed to X = 320 is set back to X = 300.
                if (this.m_SelectRect.X < 0)
                    this.m_SelectRect.X = 0;
                else
                {
                    if (this.m_SelectRect.X + this.m_SelectRect.Width > Image.Width)
                        this.m_SelectRect.X = Image.Width - this.m_SelectRect.Width;
                }

                if (this.m_SelectRect.Y < 0)
                    this.m_SelectRect.Y = 0;
                else
                {
                    if (this.m_SelectRect.Y + this.m_SelectRect.Height > Image.Height)
                        this.m_SelectRect.Y = Image.Height - this.m_SelectRect.Height;
                }
            }
            else if (!IsFixedSelectRect)
            {

                // In fixed mode no new rectangle is drawn, so a move that is not a drag leaves the
                // selection unchanged.
                SetCurrentCursor(Cursor_Select);   //光标图

                #region 如果选择限定为方形      【以差值较小的为半径】
                // The end point is limited to the last pixel column and row; in a 300-pixel-wide
                // image, a pointer at X = 350 becomes 299.
                if (this.m_EndPoint.X < 0)
                    this.m_EndPoint.X = 0;
                if (this.m_EndPoint.X > Image.Width - 1)
                    this.m_EndPoint.X = Image.Width - 1;
                if (this.m_EndPoint.Y < 0)
                    this.m_EndPoint.Y = 0;
                if (this.m_EndPoint.Y > Image.Height - 1)
                    this.m_EndPoint.Y = Image.Height - 1;

                // The shorter of the horizontal and vertical spans wins, and the longer one is
                // pulled toward the start by the difference. For start (10, 10) and end (70, 40),
                // dx is 60 and dy is 30, so X drops by 30 to give end (40, 40). When the spans are
                // equal, the difference is zero and nothing changes.
                if (this.m_RestrictSquare)
                    if (Math.Abs(this.m_EndPoint.Y - this.m_StartPoint.Y) < Math.Abs(this.m_EndPoint.X - this.m_StartPoint.X))
                        if (this.m_EndPoint.X - this.m_StartPoint.X > 0)
                            this.m_EndPoint.X -= Math.Abs(Math.Abs(this.m_EndPoint.X - this.m_StartPoint.X) - Math.Abs(this.m_EndPoint.Y - this.m_StartPoint.Y));
                        else
                            this.m_EndPoint.X += Math.Abs(Math.Abs(this.m_EndPoint.X - this.m_StartPoint.X) - Math.Abs(this.m_EndPoint.Y - this.m_StartPoint.Y));

                    else
                    {
                        if (this.m_EndPoint.Y - this.m_StartPoint.Y > 0)
                            this.m_EndPoint.Y -= Math.Abs(Math.Abs(this.m_EndPoint.X - this.m_StartPoint.X) - Math.Abs(this.m_EndPoint.Y - this.m_StartPoint.Y));
                        else
                            this.m_EndPoint.Y += Math.Abs(Math.Abs(this.m_EndPoint.X - this.m_StartPoint.X) - Math.Abs(this.m_EndPoint.Y - this.m_StartPoint.Y));
                    }
                #endregion
                #region 计算起始点


                // Ordering the coordinates keeps the width and height non-negative whatever the
                // drag direction. Start (40, 40) and end (10, 10) give (10, 10, 30, 30).
                if (this.m_StartPoint.X < this.m_EndPoint.X)
                {
                    NewStart.X = this.m_StartPoint.X;
                    NewEnd.X = this.m_EndPoint.X;
                }
                else
                {
                    NewEnd.X = this.m_StartPoint.X;
                    NewStart.X = this.m_EndPoint.X;
                }

                if (this.m_StartPoint.Y < this.m_EndPoint.Y)
                {
                    NewStart.Y = this.m_StartPoint.Y;
                    NewEnd.Y = this.m_EndPoint.Y;
                }
                else
                {
                    NewEnd.Y = this.m_StartPoint.Y;
                    NewStart.Y = this.m_EndPoint.Y;
                }
                this.m_SelectRect = Rectangle.FromLTRB(NewStart.X, NewStart.Y, NewEnd.X, NewEnd.Y);
                #endregion
            }
            
        }

        /// <summary>
        /// 处理移动响应
        /// </summary>
        private void MoveActionProc()
        {
            // Shifts the whole picture by the total offset since mouse-down, redrawing it from
            // LastImage. Example: in a 200x100 image, start (50, 50) and end (70, 60) give an
            // offset of (20, 10). The destination is (20, 10, 180, 90), the source is (0, 0, 180,
            // 90), and the top 10 rows and left 20 columns are filled white.
            SetCurrentCursor(Cursor_CloseHand);
            Graphics gp = Graphics.FromImage(this.Image);
            try
            {
                Rectangle NegtiveRect = new Rectangle(0, 0, Image.Width, Image.Height);
                Rectangle OffsetRect = new Rectangle(m_EndPoint.X - m_StartPoint.X, m_EndPoint.Y - m_StartPoint.Y, Image.Width, Image.Height);
                NegtiveRect.Intersect(OffsetRect);             //两个区域的交集

                Rectangle NewRect = new Rectangle(NegtiveRect.X, NegtiveRect.Y, NegtiveRect.Width, NegtiveRect.Height);
                NewRect.Offset(m_StartPoint.X - m_EndPoint.X, m_StartPoint.Y - m_EndPoint.Y);

                Rectangle ImageRect = new Rectangle(0, 0, Image.Width, Image.Height);
                Region TransRegion = new Region(ImageRect);
                TransRegion.Exclude(NegtiveRect);           //图像矩形和负矩形的差集

                //以白色画出空白区域
                gp.FillRegion(Brushes.White, TransRegion);

                gp.DrawImage(LastImage, NegtiveRect, NewRect, GraphicsUnit.Pixel);   
            }
            catch (Exception ex)
            {
            }
            finally
            {
                gp.Dispose();
            }

            // The parent's client area is intersected with the control's bounds in parent
            // coordinates, and the result is moved into client coordinates for the invalidation.
            Rectangle RefeshRect = new Rectangle(0, 0, this.Parent.Width, this.Parent.Height);
            Rectangle ControlRect = new Rectangle(this.Left, this.Top, this.Width, this.Height);
            RefeshRect.Intersect(ControlRect);
            RefeshRect.Offset(-this.Left, -this.Top);
            this.Invalidate(RefeshRect);
        }

        /// <summary>
        /// 处理旋转动作响应
        /// </summary>
        private void RotateActionProc()
        {
            // Rotates LastImage about its centre into the image. Each move adds the horizontal
            // step divided by 3 to the angle, so a 30-pixel drag to the right adds 10 degrees and
            // a drag to the left subtracts. The canvas keeps its size, so rotated corners are cut
            // off and the uncovered area stays white.
            SetCurrentCursor(Cursor_Rotate);
            Graphics gp;

            try
            {
                gp = System.Drawing.Graphics.FromImage(this.Image);
                // Clearing to white first removes the previous rotation step, because each step
                // redraws the full snapshot.
                gp.FillRectangle(Brushes.White, new Rectangle(new Point(0, 0), this.Image.Size));
                //计算旋转中心
                PointF RotateCenter = new PointF(LastImage.Width / 2, LastImage.Height / 2);
                Matrix RotateMatrix = new Matrix();

                //调整
                m_RotateAngle += (m_EndPoint.X - m_StartPoint.X) / 3f;
                m_StartPoint = m_EndPoint;
                RotateMatrix.RotateAt(m_RotateAngle, RotateCenter, MatrixOrder.Append);

                gp.ResetTransform();
                gp.Transform = RotateMatrix;
                gp.DrawImage(LastImage, 0, 0, LastImage.Width, LastImage.Height);
                gp.Dispose();
            }
            catch (Exception ex)
            {
            }
            // Invalidates the image area in control coordinates, consistent with drawing the image
            // at the origin.
            this.Invalidate(new Rectangle(0, 0, Image.Width, Image.Height));
        }

        /// <summary>
        /// 缩放图像
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void ScaleImage(float x, float y)
        {
            // Redraws the snapshot scaled by x and y into the same-size canvas on a white
            // background. For a 400x300 image, 0.5 fills only the top-left 200x150 area, and 2
            // shows only the top-left quarter of the original enlarged. An exact (1, 1) or a null
            // Image does nothing, and exceptions are ignored.
            if (x == 1 && y == 1)
                return;
            if (Image == null)
                return;
            // Each scale call is one undo step, and LastImage becomes the unscaled source for it.
            SaveUndo();
            try
            {
                Graphics gp = Graphics.FromImage(this.Image);
                gp.Clear(Color.White);
                gp.InterpolationMode = InterpolationMode.HighQualityBicubic;          //插值法使用高质量双三次插值

                gp.ScaleTransform(x, y);
                gp.DrawImage(LastImage, 0, 0, LastImage.Width, LastImage.Height);
                gp.Dispose();
                this.Invalidate();
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region 响应代码

        /// <summary>
        /// Draws the action-specific overlay after the base class has painted the image. The
        /// overlays exist only on screen.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) //Ctrl里继承下来的响应事件
        {
            base.OnPaint(e);
            if (Image == null)
                return;

            switch (m_CurrentAction)
            {
                case PaintAction.None:  //画面中操作
                    break;
                case PaintAction.Move:
                    break;
                case PaintAction.SelectedMove:
                    break;
                case PaintAction.Select:
                    // An empty selection draws no border, and a clip area that misses the
                    // selection draws nothing.
                    if (m_SelectRect.Height == 0 && m_SelectRect.Width == 0)
                        break;
                    if (e.ClipRectangle.IntersectsWith(m_SelectRect))
                    {
                        Rectangle DrawRect = default(Rectangle);
                        DrawRect = e.ClipRectangle;
                        DrawRect.Intersect(m_SelectRect);
                        e.Graphics.SetClip(DrawRect);
                        // As with DrawArc below, the width and height are reduced by 1, so the right
                        // and bottom sides fall inside m_SelectRect and its clip.
                        e.Graphics.DrawRectangle(m_DrawSelectRectSidePen, m_SelectRect.X, m_SelectRect.Y, m_SelectRect.Width - 1, m_SelectRect.Height - 1);
                    }
                    break;
                case PaintAction.Rotate:
                    break;
                case PaintAction.Zoom:
                    break;
                case PaintAction.Pen:
                    // Outline colour is the RGB inverse of the pen, so it shows against strokes of
                    // that colour: red (255, 0, 0) gives cyan (0, 255, 255).
                    Color encolor = Color.FromArgb(255, 255 - m_DrawPen.Color.R, 255 - m_DrawPen.Color.G, 255 - m_DrawPen.Color.B);
                    Pen p = new Pen(encolor, 1);
                    // An Empty box, set after the pointer leaves, means no circle is drawn.
                    if (!m_LastArcRect.Equals(Rectangle.Empty))
                    {
                        Rectangle NewRect = default(Rectangle);
                        NewRect = m_LastArcRect;
                        NewRect.Width = m_LastArcRect.Width - 1;
                        NewRect.Height = m_LastArcRect.Height - 1;
                        e.Graphics.DrawArc(p, NewRect, 0, 360);
                    }
                    p.Dispose();
                    break;
            }
        }

        /// <summary>
        /// Starts a gesture only for the left button, with an image present and the point inside
        /// the image rectangle. Any exception during that check also cancels the press. The start
        /// and end points both begin at the press position.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;
            if (Image == null)
                return;

            #region 限制不在图片范围，退出
            try
            {
                Rectangle ImageRect = new Rectangle(0, 0, Image.Width, Image.Height);
                if (!ImageRect.Contains(e.X, e.Y))
                    return;
            }
            catch (Exception ex)
            {
                return;
            }
            #endregion
            
            m_StartPoint = new Point(e.X, e.Y);
            this.m_EndPoint = this.m_StartPoint;
            switch (m_CurrentAction)
            {
                case PaintAction.None:
                    break;
                case PaintAction.Move:
                    SetCurrentCursor(this.Cursor_CloseHand);
                    m_ActionState = PaintActionState.Start;
                    // The snapshot taken here is the source that MoveActionProc redraws from
                    // throughout the drag.
                    SaveUndo();
                    break;
                case PaintAction.SelectedMove:
                    if (this.SelectRect.Contains(e.X, e.Y))
                        SetCurrentCursor(Cursors.NoMove2D);
                    break;
                case PaintAction.Select:  //按下左键 
                    // A press inside the selection starts dragging it. A press outside clears it,
                    // unless the size is fixed, and invalidates the old area; the new rectangle
                    // then grows from this anchor in OnMouseMove. In fixed mode an outside press
                    // leaves the state at End, so no gesture starts.
                    if (this.m_SelectRect.Contains(e.X, e.Y))
                    {
                        SetCurrentCursor(this.Cursor_CloseHand);
                        m_ActionState = PaintActionState.Start;
                        this.DragingFlag = true;
                    }
                    else
                    {
                        if (IsFixedSelectRect)
                            break;
                        SetCurrentCursor(this.Cursor_Select);
                        Rectangle NullRect = new Rectangle(0, 0, 0, 0);

                        Rectangle LastSelectRect = this.m_SelectRect;
                        m_SelectRect = NullRect;
                        Region LastSelectRangion = new Region(LastSelectRect);
                        this.Invalidate(LastSelectRangion);
                    }
                    m_ActionState = PaintActionState.Start;
                    break;
                case PaintAction.Rotate:
                    SetCurrentCursor(Cursor_Rotate);
                    m_ActionState = PaintActionState.Start;
                    // A snapshot is taken only when no rotation is in progress, so every drag
                    // until the action changes keeps adding to one angle from the same LastImage
                    // and forms one undo step.
                    if (m_RotateAngle == 0)
                       SaveUndo();
                    break;
                case PaintAction.Zoom:
                    break;
                case PaintAction.PickColor:
                    // The picked colour goes through PenColor, so PenColorChanged is raised.
                    this.PenColor = ((Bitmap)Image).GetPixel(e.X, e.Y);
                    break;
                case PaintAction.Pen:
                    m_ActionState = PaintActionState.Start;
                    SaveUndo();
                    Graphics gp = Graphics.FromImage(this.Image);
                    // A click alone leaves a dot the pen's width across, centred on the point. A
                    // width of 2 at (100, 100) gives (99, 99, 2, 2).
                    Rectangle ArcRect = new Rectangle((int)System.Math.Round((double)((float)(this.m_EndPoint.X - m_DrawPen.Width / 2f))), (int)System.Math.Round((double)((float)(this.m_EndPoint.Y - m_DrawPen.Width / 2f))), (int)System.Math.Round((decimal)m_DrawPen.Width), (int)System.Math.Round((decimal)m_DrawPen.Width));
                    gp.FillEllipse(m_DrawPen.Brush, ArcRect);
                    gp.Dispose();
                    this.Invalidate(ArcRect);
                    break;
            }
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (Image == null)
                return;

            // The end point is updated on every move, even with no button down, because the pen
            // circle and the hover cursors need the current position.
            m_EndPoint = new Point(e.X, e.Y);

            switch (m_CurrentAction)
            {
                case PaintAction.None:
                    break;
                case PaintAction.Move:
                    if (m_ActionState == PaintActionState.Start)
                        MoveActionProc();
                    break;
                case PaintAction.SelectedMove:
                    if (m_SelectRect.Contains(e.X, e.Y))
                        System.Windows.Forms.Cursor.Current = (Cursors.NoMove2D);
                    break;
                case PaintAction.Select: 
                    // Hovering inside the selection shows the open-hand cursor.
                    if (m_SelectRect.Contains(m_EndPoint))  //激活
                       SetCurrentCursor(this.Cursor_OpenHand);
                    if (m_ActionState == PaintActionState.Start)
                    {
                        // The union of the rectangles before and after the update is repainted,
                        // which covers both erasing the old border and drawing the new one.
                        Region ChangeRange = new Region(this.m_SelectRect);
                        SelectActionProc();
                        ChangeRange.Union(this.m_SelectRect);
                        this.Invalidate(ChangeRange);
                    }
                    break;
                case PaintAction.Rotate:
                    if (m_ActionState == PaintActionState.Start)
                        RotateActionProc();
                    break;
                case PaintAction.Zoom:
                    break;
                case PaintAction.Pen:
                    // The repaint path starts with the old circle box. The new box is one pixel
                    // wider than the pen: width 2 at (100, 100) gives an offset of Round(1.5) = 2
                    // and a size of 3, so the box is (98, 98, 3, 3).
                    GraphicsPath path = new GraphicsPath();
                    path.AddRectangle(m_LastArcRect);
                    this.m_LastArcRect = new Rectangle(m_EndPoint.X - (int)System.Math.Round((double)((float)((m_DrawPen.Width + 1f) / 2f))), m_EndPoint.Y - (int)System.Math.Round((double)((float)((m_DrawPen.Width + 1f) / 2f))), (int)System.Math.Round((decimal)m_DrawPen.Width) + 1, (int)System.Math.Round((decimal)m_DrawPen.Width) + 1);
                    // With no stroke active, only the circle moves, and the union of its old and
                    // new boxes is repainted.
                    if (m_ActionState != PaintActionState.Start)
                    {
                        path.AddRectangle(m_LastArcRect);
                        this.Invalidate(new Region(path.GetBounds()));
                    }
                    else
                    {
                        // While drawing, a segment from the previous point to this one plus a
                        // round dot at its end are drawn into the image, and the start advances so
                        // the next segment joins on.
                        Graphics gp = Graphics.FromImage(this.Image);
                        gp.DrawLine(m_DrawPen, this.m_StartPoint.X, this.m_StartPoint.Y, this.m_EndPoint.X, this.m_EndPoint.Y);
                        Rectangle rectangle = new Rectangle(this.m_EndPoint.X - (int)System.Math.Round((double)(m_DrawPen.Width / 2f)), this.m_EndPoint.Y - (int)System.Math.Round((double)(m_DrawPen.Width / 2f)), (int)System.Math.Round((decimal)m_DrawPen.Width), (int)System.Math.Round((decimal)m_DrawPen.Width));
                        gp.FillEllipse(m_DrawPen.Brush, rectangle);
                        gp.Dispose();
                        path.AddRectangle(rectangle);

                        this.m_StartPoint = this.m_EndPoint;
                        this.Invalidate(new Region(path.GetBounds()));
                    }
                    break;
            }
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;
            if (Image == null)
                return;

            // Every left-button release ends the gesture before the action-specific handling runs.
            m_ActionState = PaintActionState.End;
            switch (m_CurrentAction)
            {
                case PaintAction.None:
                    break;
                case PaintAction.Move:

                    break;
                case PaintAction.SelectedMove:
                    break;
                case PaintAction.Select:
                    // Raised on every left-button release in Select, including simple clicks and
                    // fixed-mode presses that started nothing.
                    if (SeletedRectFinishEvent != null)
                        SeletedRectFinishEvent(this, new SeletedRectEventArgs(m_SelectRect)); //触发选择区域后事件
                    if (DragingFlag)
                        DragingFlag = false;
                    break;
                case PaintAction.Rotate:
                    break;
                case PaintAction.Zoom:
                    break;
                case PaintAction.Pen:
                    // Repaints the circle area so the overlay is drawn against the final stroke.
                    this.Invalidate(m_LastArcRect);
                    break;
            }
        }

        /// <summary>
        /// In Pen mode, clears the outline box and repaints its former area so the circle
        /// disappears when the pointer leaves the control.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            switch (m_CurrentAction)
            {
                case PaintAction.Pen:
                    Region RepaintRange = new Region(m_LastArcRect);
                    m_LastArcRect = Rectangle.Empty;
                    this.Invalidate(RepaintRange);
                    break;
            }
        }


        #endregion
        #endregion

    }

	/// <summary>
	/// Start marks a left-button gesture in progress that mouse moves should continue; End marks no
	/// gesture.
	/// </summary>
	public enum PaintActionState
	{
		Start,
		End
	}

	/// <summary>
	/// Actions selectable through CurrentAction. In this control only Select, Move, Rotate,
	/// PickColor and Pen change the image or the selection on mouse input, and SelectedMove changes
	/// only the cursor.
	/// </summary>
	public enum PaintAction
	{
		None,   //图片中发生操作
		Select,  //画面中检测
		Move,   //移动图像
        //画面中发生操作  
		SelectedMove,  //移动选取的区域
        //发生变幻效果
		Zoom,      //缩放
		Rotate,    //旋转
		ExpandsCanvas,  //扩充画布
        //绘图
		PickColor,   //吸出颜色
		Pen      //铅笔
	}
}

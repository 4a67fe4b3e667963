/*
 * Lets the user drag a translucent red square over a picture box to choose a watermark position,
 * kept as whole percentages of the control's width and height. m_rectShape holds the square in
 * pixels and m_TopLeft holds the same corner in percent. The iLeft and iTop setters convert
 * percent to pixels, while a drag moves the pixels and CaculatePosition converts back and raises
 * WMPosChangedEvent. A mouse press inside the square records m_LastClickPt, each left-button move
 * shifts the square by the distance since that point, and releasing the button clears it.
 * AlphaValue maps a 0–100 percentage onto the 0–255 alpha used for painting.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor.Controls
{
    /// <summary>
    /// 水印位置控制
    /// </summary>
    public class WMPosController : PictureBox
    {
        #region Private members
        /// <summary>
        /// The marker's top-left as whole percentages of the control size, from a drag or from the
        /// iTop and iLeft setters, which also place the rectangle at that share of the size.
        /// </summary>
        private Point m_TopLeft = Point.Empty;
        /// <summary>
        /// Square in client pixels, 30 by 30; only its position changes afterwards, and its size
        /// stays as set here.
        /// </summary>
        private Rectangle m_rectShape = new Rectangle(0, 0, 30, 30);
        /// <summary>
        /// Last pointer position during a drag; Point.Empty means no drag is in progress, so a
        /// press exactly at (0,0) cannot start one.
        /// </summary>
        private Point m_LastClickPt = Point.Empty;
        /// <summary>
        /// Stored as raw alpha 0–255, not as the percentage AlphaValue exposes; the initial 50
        /// reads back through AlphaValue as 19.
        /// </summary>
        private int m_iAlphaValue = 50;
        #endregion
        #region 自动生成部分
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            this.BackColor = SystemColors.Window;
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.WMPosController_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WMPosController_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.WMPosController_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Public delegate field raised by CaculatePosition after each drag step with the new
        /// percentage position; setting iLeft or iTop does not raise it.
        /// </summary>
        public WaterMarkPosChanged_handler WMPosChangedEvent;
        #endregion

        public WMPosController()
        {
            InitializeComponent();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            DrawRectangle(pe.Graphics);
        }
        public int iTop
        {
            set
            {
                this.m_TopLeft.Y = value;
                // Converts percent to pixels with truncation: 25 with a Height of 200 gives 50.
                // Height is read at this moment, so a later resize does not move the square.
                this.m_rectShape.Y = ( int )( value * 1.0 / 100 * this.Height);
                this.Refresh();
            }
            get
            {
                return this.m_TopLeft.Y;
            }
        }
        public int iLeft
        {
            set
            {
                this.m_TopLeft.X = value;
                this.m_rectShape.X = ( int )( value * 1.0 / 100 * this.Width);
                this.Refresh();
            }
            get
            {
                return this.m_TopLeft.X;
            }
        }
        public int AlphaValue
        {
            set
            {
                // Converts percent to alpha with truncation: 50 becomes 127, which the getter
                // reads back as 49.
                this.m_iAlphaValue = ( int )( value * 1.0 / 100 * 255);
                this.Refresh();
            }
            get
            {
                return ( int )( this.m_iAlphaValue * 1.0 / 255 * 100);
            }
        }
        private void DrawRectangle(Graphics g)
        {
            try
            {
                if( g != null )
                {
                    Color c = Color.FromArgb(this.m_iAlphaValue, Color.Red);
                    Brush b = new SolidBrush(c);
                    g.FillRectangle(b, this.m_rectShape);
                    b.Dispose();
                }
            }
            catch( Exception ex )
            {
                Trace.WriteLine("DrawRectangle error:" + ex.Message);
            }
        }
        #region 处理光标
        public void WMPosController_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    Point pt = new Point(e.X, e.Y);
                    // Only a left press inside the square starts a drag; any other press clears
                    // the drag point.
                    if (this.m_rectShape.Contains(pt))
                    {
                        m_LastClickPt = pt;
                        return;
                    }
                }
                Trace.WriteLine("WMPosController_MouseDown no tach");
                m_LastClickPt = Point.Empty;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("WMPosController_MouseDown error:" + ex.Message);
            }
        }
        public void WMPosController_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                this.m_LastClickPt = Point.Empty;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("WMPosController_MouseUp error:" + ex.Message);
            }
        }
        public void WMPosController_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (m_LastClickPt != Point.Empty)
                    {
                        Point ptCur = new Point(e.X, e.Y);
                        // Moves by the distance since the previous move, not since the press, then
                        // updates the reference point so no distance is applied twice. The square
                        // is not clamped, so it can be dragged past the control's edges.
                        m_rectShape.X += ptCur.X - m_LastClickPt.X;
                        m_rectShape.Y += ptCur.Y - m_LastClickPt.Y;
                        this.m_LastClickPt = ptCur;
                        // Repaints before CaculatePosition fires the event, so listeners are
                        // notified after the square has been redrawn.
                        this.Refresh();
                        this.CaculatePosition();
                    }
                }
                else
                    this.m_LastClickPt = Point.Empty;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("WMPosController_MouseMove error:" + ex.Message);
            }
        }
        #endregion

        private void CaculatePosition()
        {
            // Converts pixels back to truncated percent: X 50 on a Width of 200 gives 25; a square
            // dragged past an edge yields values below 0 or above 100.
            this.m_TopLeft.X = ( int )( this.m_rectShape.X * 1.0 / this.Width * 100);
            this.m_TopLeft.Y = ( int )( this.m_rectShape.Y * 1.0 / this.Height * 100);
            if( WMPosChangedEvent != null )
            {
                WMPosChangedEvent(this, new WaterMarkPosArgs(this.m_TopLeft));
            }
        }
    }
    public delegate void WaterMarkPosChanged_handler(object sender, WaterMarkPosArgs e);
    /// <summary>
    /// Holds the percentage X and Y given to WMPosChangedEvent handlers; the Point constructor
    /// takes both coordinates from the point.
    /// </summary>
    public class WaterMarkPosArgs : EventArgs
    {
        #region 构造函数
        public WaterMarkPosArgs(int x, int y)
        {
            this.m_iX = x;
            this.m_iY = y;
        }
        public WaterMarkPosArgs(Point pt)
        {
            this.m_iX = pt.X;
            this.m_iY = pt.Y;
        }
        #endregion
        #region 属性及私有变量定义
        private int m_iX;
        private int m_iY;
        public int X
        {
            set
            {
                m_iX = value;
            }
            get
            {
                return m_iX;
            }
        }
        public int Y
        {
            set
            {
                m_iY = value;
            }
            get
            {
                return this.m_iY;
            }
        }
        #endregion

    }
}

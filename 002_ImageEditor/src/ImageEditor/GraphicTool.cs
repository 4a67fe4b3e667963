/*
 * Drawing tools driven by mouse events on the editor's current tool (ImageEditor.tool). A mouse
 * press stores point1 in image coordinates and sets CountPoints to 1. A release, provided a press
 * was recorded, stores point2, sets CountPoints to 2 and calls ApplyTool on a Graphics over
 * ImageEditor.image. ApplyTool draws in image coordinates, and for shape, drag, polygon and curve
 * tools it first calls ImageSaver.AddCopy so the step can be undone. PreviewTool draws the same
 * shapes converted to window coordinates, with no history copy and without resetting the points,
 * so it can be repeated while the mouse moves. Colours, pen width and the fill flag come from the
 * static ToolParams shared by both paths.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ImageEditor
{
    public enum ToolType { POINTER = 0, SELECTION, DRAG, PENCIL, BRUSH, RECT, ELLIPSE, LINE, FILL, ERASE, POLYGON, CURVE }
    
    public class GraphicTool
    {
        public ToolType type;
        /// <summary>
        /// Vertices read by the POLYGON and CURVE tools, in image coordinates; ApplyTool clears the
        /// list once the shape is drawn.
        /// </summary>
        public List<PointF> ListPoints = new List<PointF>();
        /// <summary>
        /// Start and end of a segment, or opposite corners of a rectangle or ellipse, in image
        /// coordinates.
        /// </summary>
        public PointF point1;
        public PointF point2;
        /// <summary>
        /// Number of points set so far. The drawing branches do nothing until it reaches 2, or 3
        /// for applying a polygon.
        /// </summary>
        public int CountPoints = 0;
        /// <summary>
        /// For DRAG, the position the moved selection is offset from; width and height give the
        /// selection's size.
        /// </summary>
        public PointF PtStart;
        public int width;
        public int height;

        public GraphicTool(ToolType t)
        {
            type = t;
            CountPoints = 0;
            ListPoints = new List<PointF>();
            point1 = new PointF();
            point2 = new PointF();
            PtStart = new PointF();
            width = height = 0;
        }

        public void ApplyTool(Graphics g)
        {
            Pen p = null;
            switch (type)
            {
                // Freehand drawing: each call draws one segment and then makes its end the next
                // start, keeping CountPoints at 1, so a stroke is built from short joined
                // segments. Unlike the shape tools, this branch takes no history copy.
                case ToolType.PENCIL:
                    {
                        if (CountPoints < 2) return;
                        p = new Pen(ToolParams.color);
                        g.DrawLine(p, point1, point2);
                        p.Dispose();
                        point1 = point2;
                        CountPoints = 1;
                    } break;
                case ToolType.BRUSH:
                    {
                        if (CountPoints < 2) return;
                        p = new Pen(ToolParams.color);
                        // The brush has a fixed width of 8 and ignores ToolParams.width.
                        p.Width = 8;
                        g.DrawLine(p, point1, point2);
                        p.Dispose();
                        point1 = point2;
                        CountPoints = 1;

                    } break;
                case ToolType.RECT:
                    {
                        if (CountPoints < 2) return;
                        // The history copy is taken before drawing, so undo brings back the image
                        // as it was before the shape.
                        ImageSaver.AddCopy();
                        p = new Pen(ToolParams.color);
                        p.Width = ToolParams.width;
                        // The corners are passed by ref, so whatever CorrectSelection does to them
                        // stays in point1 and point2 after the call.
                        ImageEditor.CorrectSelection(ref point1, ref point2);
                        if (ToolParams.FillShape == true)
                        {
                            Brush b = new SolidBrush(ToolParams.bgcolor);
                            // The fill uses bgcolor and is drawn before the outline, so the
                            // outline in color stays on top.
                            g.FillRectangle(b, Rectangle.FromLTRB((int)point1.X, (int)point1.Y, (int)point2.X, (int)point2.Y));
                            b.Dispose();
                        }
                        g.DrawRectangle(p, Rectangle.FromLTRB((int)point1.X, (int)point1.Y, (int)point2.X, (int)point2.Y));
                        p.Dispose();
                        // Resetting to 0 finishes the shape, so the next press starts a new one.
                        CountPoints = 0;
                    } break;
                case ToolType.LINE:
                    {
                        if (CountPoints < 2) return;
                        ImageSaver.AddCopy();
                        p = new Pen(ToolParams.color);
                        p.Width = ToolParams.width;
                        g.DrawLine(p, point1, point2);
                        p.Dispose();
                        CountPoints = 0;
                    } break;
                case ToolType.ELLIPSE:
                    {
                        if (CountPoints < 2) return;
                        ImageSaver.AddCopy();
                        p = new Pen(ToolParams.color);
                        p.Width = ToolParams.width;
                        ImageEditor.CorrectSelection(ref point1, ref point2);
                        if (ToolParams.FillShape == true)
                        {
                            Brush b = new SolidBrush(ToolParams.bgcolor);
                            g.FillEllipse(b, Rectangle.FromLTRB((int)point1.X, (int)point1.Y, (int)point2.X, (int)point2.Y));
                            b.Dispose();
                        }
                        // The outline uses float coordinates, while the fill above uses corners
                        // truncated to int.
                        g.DrawEllipse(p, RectangleF.FromLTRB(point1.X, point1.Y, point2.X, point2.Y));
                        p.Dispose();
                        CountPoints = 0;
                    } break;
                case ToolType.DRAG:
                    {
                        if (CountPoints < 2) return;
                        ImageSaver.AddCopy();
                        // Example: with PtStart (10,20) and a drag from (50,50) to (80,45), dw is
                        // 30 and dh is -5, so the selection starts at (40,15) and ends at
                        // (40+width, 15+height).
                        int dw = (int)(point2.X - point1.X);
                        int dh = (int)(point2.Y - point1.Y);
                        PointF pt = new PointF();
                        pt.X = PtStart.X + dw;
                        pt.Y = PtStart.Y + dh;
                        ImageEditor.SelectionStart = pt;
                        pt.X = pt.X + this.width;
                        pt.Y = pt.Y + this.height;
                        // Only the far corner is clamped, to the last column or row of the image;
                        // the start is not clamped.
                        if (pt.X >= ImageEditor.image.Width)
                        {
                            pt.X = ImageEditor.image.Width - 1;
                        }
                        if (pt.Y >= ImageEditor.image.Height)
                        {
                            pt.Y = ImageEditor.image.Height - 1;
                        }
                        ImageEditor.SelectionEnd = pt;
                        ImageEditor.IsSelectedStart = ImageEditor.IsSelectedEnd = true;
                        // With both selection flags set, Paste works on the selection that was
                        // just moved.
                        ImageEditor.Paste();
                        this.CountPoints = 0;
                    } break;
                case ToolType.POLYGON:
                    {
                        // A polygon is applied only with at least three points. Here the outline
                        // is drawn before the fill, the reverse of the rectangle order.
                        if (CountPoints < 3) return;
                        ImageSaver.AddCopy();
                        p = new Pen(ToolParams.color);
                        Brush b = new SolidBrush(ToolParams.bgcolor);
                        p.Width = ToolParams.width;
                        PointF[] pts = this.ListPoints.ToArray();
                        g.DrawPolygon(p, pts);
                        if (ToolParams.FillShape == true)
                        {
                            g.FillPolygon(b, pts);
                        }
                        p.Dispose();
                        b.Dispose();
                        ListPoints.Clear();
                        CountPoints = 0;
                    } break;
                case ToolType.CURVE:
                    {
                        if (CountPoints < 2) return;
                        ImageSaver.AddCopy();
                        p = new Pen(ToolParams.color);
                        p.Width = ToolParams.width;
                        PointF[] pts = this.ListPoints.ToArray();
                        g.DrawCurve(p, pts);
                        p.Dispose();
                        ListPoints.Clear();
                        CountPoints = 0;
                    } break;
                default: break;
            }
        }

        /// <summary>
        /// Draws a temporary view of the shape on a window Graphics. CorrectSelection is applied to
        /// the local copies p1 and p2, so the tool's own points are left unchanged.
        /// </summary>
        public void PreviewTool(Graphics g)
        {
            Pen p = null;
            PointF p1 = new PointF(); PointF p2 = new PointF();
            p1 = ImageEditor.ImageToWnd(point1);
            p2 = ImageEditor.ImageToWnd(point2);
            switch (type)
            {
                case ToolType.RECT:
                    {
                        if (CountPoints < 2) return;
                        p = new Pen(ToolParams.color);
                        p.Width = ToolParams.width;
                        ImageEditor.CorrectSelection(ref p1, ref p2);
                        if (ToolParams.FillShape == true)
                        {
                            Brush b = new SolidBrush(ToolParams.bgcolor);
                            g.FillRectangle(b, Rectangle.FromLTRB((int)p1.X, (int)p1.Y, (int)p2.X, (int)p2.Y));
                            b.Dispose();
                        }
                        g.DrawRectangle(p, Rectangle.FromLTRB((int)p1.X, (int)p1.Y, (int)p2.X, (int)p2.Y));
                        p.Dispose();
                    } break;
                case ToolType.LINE:
                    {
                        if (CountPoints < 2) return;
                        p = new Pen(ToolParams.color);
                        p.Width = ToolParams.width;
                        g.DrawLine(p, p1, p2);
                        p.Dispose();
                    } break;
                case ToolType.ELLIPSE:
                    {
                        if (CountPoints < 2) return;
                        p = new Pen(ToolParams.color);
                        p.Width = ToolParams.width;
                        ImageEditor.CorrectSelection(ref p1, ref p2);
                        if (ToolParams.FillShape == true)
                        {
                            Brush b = new SolidBrush(ToolParams.bgcolor);
                            g.FillEllipse(b, Rectangle.FromLTRB((int)p1.X, (int)p1.Y, (int)p2.X, (int)p2.Y));
                            b.Dispose();
                        }
                        g.DrawEllipse(p, RectangleF.FromLTRB(p1.X, p1.Y, p2.X, p2.Y));
                        p.Dispose();
                    } break;
                case ToolType.POLYGON:
                    {
                        // The preview draws an open polyline through the vertices so far, which
                        // needs only two points; the closing edge appears only when the shape is
                        // applied.
                        if (CountPoints < 2) return;
                        p = new Pen(ToolParams.color);
                        p.Width = ToolParams.width;
                        PointF[] pts = this.ListPoints.ToArray();
                        // Only the copied array is converted, so ListPoints stays in image
                        // coordinates for ApplyTool.
                        for (int i = 0; i < pts.Length; i++)
                        {
                            pts[i] = ImageEditor.ImageToWnd(pts[i]);
                        }
                        g.DrawLines(p, pts);
                        p.Dispose();
                    } break;
                case ToolType.CURVE:
                    {
                        if (CountPoints < 2) return;
                        p = new Pen(ToolParams.color);
                        p.Width = ToolParams.width;
                        PointF[] pts = this.ListPoints.ToArray();
                        for (int i = 0; i < pts.Length; i++)
                        {
                            pts[i] = ImageEditor.ImageToWnd(pts[i]);
                        }
                        g.DrawCurve(p, pts);
                        p.Dispose();
                    } break;
                // Repeats ApplyTool's selection arithmetic, so even the preview moves
                // ImageEditor's selection. It then normalises the selection and shows its new
                // place as a gray rectangle without pasting.
                case ToolType.DRAG:
                    {
                        if (CountPoints < 2) return;
                        int dw = (int)(point2.X - point1.X);
                        int dh = (int)(point2.Y - point1.Y);
                        PointF pt = new PointF();
                        pt.X = PtStart.X + dw;
                        pt.Y = PtStart.Y + dh;
                        ImageEditor.SelectionStart = pt;
                        pt.X = pt.X + this.width;
                        pt.Y = pt.Y + this.height;
                        if (pt.X >= ImageEditor.image.Width)
                        {
                            pt.X = ImageEditor.image.Width - 1;
                        }
                        if (pt.Y >= ImageEditor.image.Height)
                        {
                            pt.Y = ImageEditor.image.Height - 1;
                        }
                        ImageEditor.SelectionEnd = pt;
                        ImageEditor.CorrectSelection();
                        ImageEditor.IsSelectedStart = ImageEditor.IsSelectedEnd = true;
                        p1 = ImageEditor.ImageToWnd(ImageEditor.SelectionStart);
                        p2 = ImageEditor.ImageToWnd(ImageEditor.SelectionEnd);
                        Brush sb = new SolidBrush(Color.Gray);
                        g.FillRectangle(sb, RectangleF.FromLTRB(p1.X, p1.Y, p2.X, p2.Y));
                        sb.Dispose();
                    } break;
                default: break;
            }
        }

        /// <summary>
        /// Ends a two-point gesture. A release with no press recorded (CountPoints 0) is ignored.
        /// </summary>
        public static void MouseUpEvent(MouseEventArgs e)
        {
            Graphics g = null;
            if (ImageEditor.tool.CountPoints == 0) return;
            ImageEditor.tool.point2 = ImageEditor.WndToImage(new PointF(e.X, e.Y));
            ImageEditor.tool.CountPoints = 2;
            // The Graphics is made over the image itself, so ApplyTool draws into the bitmap, and
            // it is disposed right after.
            g = Graphics.FromImage(ImageEditor.image);
            ImageEditor.tool.ApplyTool(g);
            g.Dispose();
        }
        /// <summary>
        /// Shift variant: it skips the press check and constrains point2 with CorrectPoints before
        /// the tool is applied.
        /// </summary>
        public static void MouseUpEvent_Shift(MouseEventArgs e)
        {
            Graphics g = null;
            ImageEditor.tool.point2 = ImageEditor.WndToImage(new PointF(e.X, e.Y));
            ImageEditor.tool.CountPoints = 2;
            ImageEditor.tool.CorrectPoints();
            g = Graphics.FromImage(ImageEditor.image);
            ImageEditor.tool.ApplyTool(g);
            g.Dispose();

        }
        /// <summary>
        /// Starts a gesture by recording the press position in image coordinates.
        /// </summary>
        public static void MouseDownEvent(MouseEventArgs e)
        {
            ImageEditor.tool.point1 = ImageEditor.WndToImage(new PointF(e.X, e.Y));
            ImageEditor.tool.CountPoints = 1;
        }

        /// <summary>
        /// Makes the vertical distance equal to the horizontal one, keeping point2.X. Example: from
        /// (0,0), a release at (10,-3) becomes (10,-10) because dx*dy is negative. With dy 0 the
        /// product is 0, so (10,0) also becomes (10,-10).
        /// </summary>
        public void CorrectPoints()
        {
            float dx = point2.X - point1.X;
            float dy = point2.Y - point1.Y;
            if (dy * dx > 0)
            {
                point2.Y = point1.Y + dx;
            }
            else
            {
                point2.Y = point1.Y - dx;
            }
        }
    }

    /// <summary>
    /// Static drawing settings shared by every tool and by the preview.
    /// </summary>
    public class ToolParams
    {
        public static Color color = Color.Black;
        public static Color bgcolor = Color.White;
        /// <summary>
        /// Pen width for rectangle, ellipse, line, polygon and curve; pencil and brush do not read
        /// it.
        /// </summary>
        public static int width = 1;
        public static bool FillShape = false;
        public static System.Drawing.Font font;
    }
}

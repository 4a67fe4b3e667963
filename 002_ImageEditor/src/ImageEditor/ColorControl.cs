/*
 * Keeps a fixed palette of colors in a grid of rows and columns, paints it as equal square cells
 * and maps a pixel position inside that area back to a cell. The constructor fills the 3-by-7
 * array and derives width and height from cell size and counts, so SelectColorAt and GetColorAt
 * can reject points outside the grid before dividing. SelectedLine and SelectedColor are the only
 * state these calls change, and Draw reads them to outline the chosen cell.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace ImageEditor
{
    public class ColorControl
    {
        /// <summary>
        /// Indexed as [line, column]; its dimensions must match count_lines and stride, which the
        /// loops and lookups use as bounds.
        /// </summary>
        public  Color[,] array;
        public int cellWidth;
        public int cellHeight;
        /// <summary>
        /// Pixel size of the whole grid, computed once in the constructor, so it does not follow
        /// later changes to cell sizes or counts.
        /// </summary>
        public int width;
        public int height;
        public int count_lines;
        public int stride;
        public int SelectedLine;   
        public int SelectedColor;
        public void SelectColorAt(int x, int y)
        {
            if ((x < 0) || (x >= width) || (y < 0) || (y >= height)) return;
            int line = (int)Math.Floor((double)y / cellHeight);
            int col = (int)Math.Floor((double)x / cellWidth);

            if (line >= count_lines) return;
            if (col >= stride) return;
            SelectedLine = line;
            SelectedColor = col;
        }
        public Color GetColorAt(int x, int y)
        {
            // Points outside the grid yield white instead of failing; with the defaults, (45, 30)
            // returns Aqua.
            if ((x < 0) || (x >= width) || (y < 0) || (y >= height)) return Color.White;
            int line = (int)Math.Floor((double)y / cellHeight);
            int col = (int)Math.Floor((double)x / cellWidth);

            if (line >= count_lines) return Color.White;
            if (col >= stride) return Color.White;
            return array[line, col];
        }
        public void Draw(Graphics g)
        {
            Rectangle rect = new Rectangle();

            for (int l = 0; l < count_lines; l++)
            {
                for (int x = 0; x < stride; x++)
                {
                    rect.X = x * cellWidth;
                    // Width and height are reset for every cell because the selected cell shrinks
                    // them below.
                    rect.Width = cellWidth;
                    rect.Y = l * cellHeight;
                    rect.Height = cellHeight;

                    if ((rect.Left <= width) && (rect.Top <= height))
                    {
                        Brush brush = new SolidBrush(array[l, x]);
                        g.FillRectangle(brush, rect);
                        brush.Dispose();

                        if ((x == SelectedColor) && (l == SelectedLine))
                        {
                            // Shrinking by one pixel keeps the outline's right and bottom edges on
                            // this cell; the solid white pass under the dashed black one keeps the
                            // outline visible on both light and dark cells.
                            rect.Width -= 1;
                            rect.Height -= 1;
                            Pen pen = new Pen(Color.White);
                            pen.Width = 2;
                            g.DrawRectangle(pen, rect);
                            pen.Dispose();
                            pen = new Pen(Color.Black);
                            pen.Width = 2;
                            pen.DashStyle = DashStyle.Dash;
                            g.DrawRectangle(pen, rect);
                            pen.Dispose();
                        }
                    }
                }
            }
        }

        public ColorControl()
        {
            array = new Color[3, 7];
            count_lines = 3;
            stride = 7;

            array[0, 0] = Color.White;
            array[1, 0] = Color.Black;
            array[2, 0] = Color.Gray;

            array[0, 1] = Color.Red;
            array[1, 1] = Color.Green;
            array[2, 1] = Color.Blue;

            array[0, 2] = Color.Purple;
            array[1, 2] = Color.Aqua;
            array[2, 2] = Color.LightGreen;

            array[0, 3] = Color.DarkBlue;
            array[1, 3] = Color.DarkGreen;
            array[2, 3] = Color.Brown;

            array[0, 4] = Color.Orange;
            array[1, 4] = Color.Yellow;
            array[2, 4] = Color.Pink;

            array[0, 5] = Color.DarkGray;
            array[1, 5] = Color.DarkRed;
            array[2, 5] = Color.LightGreen;

            array[0, 6] = Color.Tomato;
            array[1, 6] = Color.DarkCyan;
            array[2, 6] = Color.Magenta;

            // Starts with row 1, column 0 selected, which holds black.
            SelectedLine = 1;
            SelectedColor = 0;

            cellWidth = 20;
            cellHeight = 20;
            width = cellWidth * stride;
            height = cellHeight * count_lines;
        }
    }
}

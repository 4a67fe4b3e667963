/*
 * Draws random noise straight onto the caller's bitmap: single pixels, straight lines or circles
 * of one colour. Positions come from a shared static Random, and each method changes src in place.
 */
using System;
using System.Drawing;

namespace Lab5
{
    class Noise
    {
        private static Random rand = new Random();

        /// <summary>
        /// Random.Next excludes its upper bound, so X falls in [0, width) and Y in [0, height), and
        /// SetPixel stays in range. Points may repeat.
        /// </summary>
        private static Point[] GenerateRandomPoints(int width, int height, int dotCount)
        {
            var randCords = new Point[dotCount];
            int h = height;
            int w = width;
            for (int i = 0; i < dotCount; i++)
            {
                randCords[i].X = rand.Next(0, w);
                randCords[i].Y = rand.Next(0, h);
            }
            return randCords;
        }

        public static void MakePixelNoise(Bitmap src, int dotCount, Color color)
        {
            var randCords = GenerateRandomPoints(src.Width, src.Height, dotCount);
            foreach (var item in randCords)
            {
                src.SetPixel(item.X, item.Y, color);
            }
        }

        public static void MakeLineNoise(Bitmap src, int lineCount, Color color)
        {
            var randCords = GenerateRandomPoints(src.Width, src.Height, lineCount*2);
            var gr = Graphics.FromImage(src);
            var pen = new Pen(color);
            // Points are used in pairs, with points i and i + 1 as the ends of one line; lineCount
            // 3 takes 6 points.
            for (int i = 0; i < lineCount * 2; i+=2)
            {
                gr.DrawLine(pen, randCords[i], randCords[i + 1]);
            }
            pen.Dispose();
            gr.Dispose();
        }

        public static void MakeCircleNoise(Bitmap src, int circleCount, Color color)
        {
            var randCords = GenerateRandomPoints(src.Width, src.Height, circleCount * 2);
            // Diameters run from 32 to 127. Each point is the top-left corner of a circle's
            // bounding box, so circles near the right or bottom edge are clipped.
            var rand = new Random();
            var gr = Graphics.FromImage(src);
            var pen = new Pen(color);
            for (int i = 0; i < circleCount * 2; i += 2)
            {
                var diameter = rand.Next(32, 128);
                gr.DrawEllipse(pen, randCords[i].X, randCords[i].Y, diameter, diameter);
            }
            pen.Dispose();
            gr.Dispose();
        }
    }
}

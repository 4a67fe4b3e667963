/*
 * Holds a float with a second bitmap, and a byte comparer that sorts bytes in descending order.
 */
using System.Collections;
using System.Collections.Generic;

namespace ImageEditor
{
    public class MuarParams
    {
        public float f;
        public System.Drawing.Bitmap bmp2;
    }
    public class ByteComparer : IComparer<byte>
    {
        public int Compare(byte t1,
                       byte t2)
        {
            int p = 0;
            p = t2 - t1;
            // Equal bytes return 1 instead of 0, so Compare never reports equality:
            // Compare(7,7)=1, while Compare(3,9)=6 puts 9 before 3.
            if (p == 0)
                p = 1;
            return p;
        }
    }
}

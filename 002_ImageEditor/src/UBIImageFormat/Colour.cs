using System.Drawing;

namespace UBIImageFormat {
    /// <summary>
    /// One pixel as a UBI file stores it: four bytes in R, G, B, A order.
    /// </summary>
    public struct Colour {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public Colour(byte r, byte g, byte b, byte a) {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public Colour(Color color) : this(color.R, color.G, color.B, color.A) { }

        public Color ToColor() {
            return Color.FromArgb(A, R, G, B);
        }
    }
}

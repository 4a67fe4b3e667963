/*
 * Fixed 3x3 sharpening kernel. The centre is k + 1 = 3 and each of the eight neighbours is -k/8 =
 * -0.25, so the weights sum to 1 and flat areas keep their value.
 */
namespace Lab5
{
    class SharpenFilter : Filter
    {
        double factor = 1.0;
        static double k = 2;
        double[,] filterMatrix = new double[,] {
            { -k/8, -k/8, -k/8, },
            { -k/8, k+1, -k/8, },
            { -k/8, -k/8, -k/8, },
        };

        public override double Bias
        {
            get { return 0.0; }
        }

        public override double Factor
        {
            get { return factor; }
        }

        public override double[,] FilterMatrix
        {
            get { return filterMatrix; }
        }
    }
}

/*
 * Builds a normalised square Gaussian kernel with a fixed sigma of 0.7 once, in the constructor,
 * and exposes it through the Filter overrides with factor 1 and bias 0.
 */
using System;
using System.Drawing.Imaging;

namespace Lab5
{
    class GaussianFilter : Filter
    {
        int matrixSize;
        double[,] filterMatrix;
        public override double Factor { get { return 1.0; } }
        public override double Bias { get { return 0.0; } }
        public override double[,] FilterMatrix { get { return filterMatrix; } }

        public GaussianFilter(int size)
        {
            matrixSize = size;
            filterMatrix = CreateKernel(size);
         }

        private double[,] CreateKernel(int size)
        {
            // Even sizes have no centre cell, so they are rejected before the kernel is allocated;
            // size 1 passes and yields the single weight 1.
            if (size % 2 == 0)
            {
                throw new ArgumentException("Размер матрицы фильтра должен быть нечетным");
            }

            double[,] kernel = new double[size, size];
            double sigma = 0.7; // стандартное отклонение
            double normal = 0; // сумма всех компонентов ядра
            double sigma2x2 = 2.0 * sigma * sigma, // знаменатель выражения экспоненты
                   r = 0.0;

            // Offsets run from -sizeMax to sizeMax and are shifted into array indices; for size 5,
            // sizeMax is 2, so offset -2 lands in cell 0 and offset 2 in cell 4.
            int sizeMax = (size - 1) / 2;

            // для всех ячеек ядра размером size x size
            for (int x = -sizeMax; x <= sizeMax; x++)
            {
                for (int y = -sizeMax; y <= sizeMax; y++)
                {
                    // расстояние между точками (формула для плотности вероятности двумерного распределения Гаусса)
                    r = Math.Sqrt(x * x + y * y);
                    // Every entry here is negative, so normal is negative as well and the division
                    // below cancels the sign, leaving positive weights that sum to 1.
                    kernel[x + sizeMax, y + sizeMax] = -(Math.Exp(-(r * r) / sigma2x2)) / (Math.PI * sigma2x2);

                    normal += kernel[x + sizeMax, y + sizeMax];
                }
            }

            // приведение значений ядра к отрезку от [0, 1]
            for (int i = 0; i < kernel.GetLength(0); i++)
                for (int j = 0; j < kernel.GetLength(1); j++)
                    kernel[i, j] /= normal;

            return kernel;
        }
    }
}

/*
 * Median-filters a bitmap. Its pixels are copied once into a 32bpp ARGB byte buffer and can be
 * turned grey first. Each interior pixel is then replaced by the median of its
 * matrixSize-by-matrixSize window, read from that buffer and written to a second one. The second
 * buffer becomes a new bitmap, and the source is only read and is unlocked before any processing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Lab5
{
    class MedianFilter
    {
        static public Bitmap ApplyFilter(Bitmap sourceBitmap, int matrixSize, bool grayscale = false)
        {
            BitmapData sourceData = sourceBitmap.LockBits(new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height),
                                          ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            byte[] pixelBuffer = new byte[sourceData.Stride * sourceData.Height];
            byte[] resultBuffer = new byte[sourceData.Stride * sourceData.Height];
            Marshal.Copy(sourceData.Scan0, pixelBuffer, 0, pixelBuffer.Length);
            sourceBitmap.UnlockBits(sourceData);
            // The weights 0.11, 0.59 and 0.3 go to the bytes at k, k + 1 and k + 2, which hold B,
            // G and R in Format32bppArgb memory order. The weighted sum is truncated to a byte,
            // and alpha is forced to 255.
            if (grayscale == true)
            {
                float avgNum = 0;

                for (int k = 0; k < pixelBuffer.Length; k += 4)
                {
                    avgNum = (pixelBuffer[k] * 0.11f);
                    avgNum += pixelBuffer[k + 1] * 0.59f;
                    avgNum += pixelBuffer[k + 2] * 0.3f;

                    pixelBuffer[k] = (byte)avgNum;
                    pixelBuffer[k + 1] = (byte)avgNum;
                    pixelBuffer[k + 2] = (byte)avgNum;
                    pixelBuffer[k + 3] = 255;
                }
            }

            // For a 3x3 window filterOffset is 1. Pixels within that distance of an edge are never
            // visited, so they keep the (greyed) source pixels copied here.
            Array.Copy(pixelBuffer, resultBuffer, pixelBuffer.Length);
            // filterOffset is the window radius. The loops below keep the whole window inside the
            // image, so every neighbour offset stays within pixelBuffer.
            int filterOffset = (matrixSize - 1) / 2;
            int calcOffset = 0;

            int byteOffset = 0;

            List<int> neighbourPixels = new List<int>();
            
            for (int offsetY = filterOffset; offsetY < sourceBitmap.Height - filterOffset; offsetY++)
            {
                for (int offsetX = filterOffset; offsetX < sourceBitmap.Width - filterOffset; offsetX++)
                {
                    byteOffset = offsetY * sourceData.Stride + offsetX * 4;
                    neighbourPixels.Clear();

                    for (int filterY = -filterOffset;
                        filterY <= filterOffset; filterY++)
                    {
                        for (int filterX = -filterOffset;
                            filterX <= filterOffset; filterX++)
                        {
                            calcOffset = byteOffset +
                                (filterX * 4) + (filterY * sourceData.Stride);

                            // Each four-byte pixel is read as one int, so sorting orders whole
                            // pixels rather than each channel on its own. On a little-endian
                            // machine the alpha byte is the most significant, so pixels with alpha
                            // 128 or more become negative and sort first.
                            neighbourPixels.Add(BitConverter.ToInt32(
                                             pixelBuffer, calcOffset));
                        }
                    }

                    neighbourPixels.Sort();

                    // A 3x3 window gives 9 values, and index 9 / 2 = 4 is the middle one. GetBytes
                    // returns the bytes in the same order ToInt32 read them, so channels go back
                    // to their own slots.
                    byte[] middlePixel = BitConverter.GetBytes(
                                                       neighbourPixels[neighbourPixels.Count / 2]);

                    resultBuffer[byteOffset] = middlePixel[0];
                    resultBuffer[byteOffset + 1] = middlePixel[1];
                    resultBuffer[byteOffset + 2] = middlePixel[2];
                    resultBuffer[byteOffset + 3] = middlePixel[3];
                }
            }

            // A new Bitmap of this size defaults to 32bpp ARGB. Its stride therefore matches the
            // source data, so the whole result buffer can be copied in one call.
            Bitmap resultBitmap = new Bitmap(sourceBitmap.Width, sourceBitmap.Height);

            BitmapData resultData =
                           resultBitmap.LockBits(new Rectangle(0, 0,
                           resultBitmap.Width, resultBitmap.Height),
                           ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

            Marshal.Copy(resultBuffer, 0, resultData.Scan0, resultBuffer.Length);
            resultBitmap.UnlockBits(resultData);

            return resultBitmap;
        }
    }
}

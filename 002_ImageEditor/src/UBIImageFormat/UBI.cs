/*
 * Converts between UBIImage and a file layout of an 8-byte header followed by 4 bytes per pixel in
 * R, G, B, A order, one row after another. The header is a 4-byte signature and 2-byte width and
 * height, each stored high byte first. Loading lets UBIMetadata parse the header, then checks the
 * signature and the length before reading pixels. Saving writes the same layout back.
 */
using System;
using System.IO;
using System.Drawing;

namespace UBIImageFormat {

    public static class UBI {

        public const int Signature = 0x5542490A; // UBI\n

        /// <summary>
        /// Copies the image into a temporary Bitmap so its pixels can be read, and disposes that
        /// copy once the UBIImage is built.
        /// </summary>
        public static UBIImage ImageToUBIImage(Image image) {
            using (Bitmap bitmap = new Bitmap(image))
                return BitmapToUBIImage(bitmap);
        }

        public static UBIImage BitmapToUBIImage(Bitmap bitmap) {
            Color[,] pixels = new Color[bitmap.Width, bitmap.Height];
            for (int x = 0; x < pixels.GetLength(0); x++) {
                for (int y = 0; y < pixels.GetLength(1); y++) {
                    pixels[x, y] = bitmap.GetPixel(x, y);
                }
            }
            return new UBIImage(pixels);
        }

        public static UBIImage LoadImageFromFile(string path) {
            byte[] imageArray = File.ReadAllBytes(Path.GetFullPath(path));

            UBIMetadata metadata = UBIMetadata.GetMetadataFromBuffer(imageArray);

            if (metadata.Signature != UBI.Signature) {
                throw new InvalidSignatureException($"File header did not contain 0x{UBI.Signature:X} instead read : 0x{metadata.Signature:x}");
            }

            // Cast to long before multiplying so the product of two ushort sizes cannot overflow
            // int; a 2x3 image needs 2*3*4+8 = 32 bytes.
            long expectedLength = (long)metadata.Width * metadata.Height * 4 + 8;
            if (imageArray.Length < expectedLength) {
                throw new BufferLengthException($"File was {imageArray.Length} bytes long but a {metadata.Width}x{metadata.Height} image needs {expectedLength} bytes");
            }

            Colour[,] pixels = new Colour[metadata.Width, metadata.Height];

            for (int x = 0; x < pixels.GetLength(0); x++) {
                for (int y = 0; y < pixels.GetLength(1); y++) {
                    // Byte offset of pixel (x, y): rows of Width pixels, 4 bytes each, after the
                    // 8-byte header; at width 3, (1, 2) starts at (2*3+1)*4+8 = 36.
                    int i = (y * pixels.GetLength(0) + x) * 4 + 8;
                    if (i + 3 >= imageArray.Length) {
                        pixels[x, y] = new Colour(255, 0, 255, 255);
                        continue;
                    }
                    pixels[x, y] = new Colour(imageArray[i],imageArray[i + 1],imageArray[i + 2],imageArray[i + 3]);
                }
            }

            return new UBIImage(pixels);
        }

        public static void SaveImageToFile(string path, UBIImage image) {
            // Saving refuses empty images, so every written file holds at least one pixel.
            if (image.Width == 0)
                throw new InvalidImageException("Image width was 0");
            if (image.Height == 0)
                throw new InvalidImageException("Image height was 0");

            byte[] imageArray = new byte[image.Width * image.Height * 4 + 8];

            for (int i = 0; i < 4; i++) {
                // Writes the signature most significant byte first: i = 0 shifts by 24 and i = 3
                // by 0, matching how UBIMetadata reassembles it.
                imageArray[i] = (byte)(UBIImageFormat.UBI.Signature >> (8 * (4 - i - 1)) & 0xff);
            }
            for (int i = 0; i < 2; i++) {
                // A width of 300 (0x012C) becomes 0x01 at offset 4 and 0x2C at offset 5; only the
                // low 16 bits of each size are stored.
                imageArray[i + 4] = (byte)((image.Width >> (8 * (1 - i))) & 0xff);
                imageArray[i + 6] = (byte)((image.Height >> (8 * (1 - i))) & 0xff);
            }
            for (int i = 8; i < imageArray.Length; i++) {
                // Because pixel data starts at byte 8, i % 4 selects R, G, B and A in turn; at
                // width 3, i = 37 gives offset 7, pixel (1, 2) and channel G.
                int offset = (i - 8) / 4;
                ushort x = (ushort)(offset % image.Width);
                ushort y = (ushort)(offset / image.Width);
                Colour colour = image.GetPixel(x, y);
                switch (i % 4) {
                    case 0:
                        imageArray[i] = colour.R;
                        continue;
                    case 1:
                        imageArray[i] = colour.G;
                        continue;
                    case 2:
                        imageArray[i] = colour.B;
                        continue;
                    case 3:
                        imageArray[i] = colour.A;
                        continue;
                }
            }

            File.WriteAllBytes(Path.GetFullPath(path), imageArray);
        }
    }

    /// <summary>
    /// Header fields decoded from the first 8 bytes; instances come only from
    /// GetMetadataFromBuffer, because the constructor is private.
    /// </summary>
    internal class UBIMetadata {
        public int Signature;
        public ushort Width;
        public ushort Height;

        private UBIMetadata(int signature, ushort width, ushort height) {
            Signature = signature;
            Width = width;
            Height = height;
        }

        public static UBIMetadata GetMetadataFromBuffer(byte[] buffer) {
            if (buffer.Length < 8) {
                throw new InvalidImageException($"File was less than 8 bytes long : {buffer.Length} bytes");
            }
            // Bytes are combined most significant first, the inverse of the header writes in
            // SaveImageToFile.
            int signature = (buffer[0] << 24) | (buffer[1] << 16) | (buffer[2] << 8) | buffer[3];
            ushort width = (ushort)((buffer[4] << 8) | (buffer[5]));
            ushort height = (ushort)((buffer[6] << 8) | (buffer[7]));

            return new UBIMetadata(signature, width, height);
        }
    }
}

/*
 * Keeps a static list of the image files in one folder and a current position in it, so the editor
 * can open a file and then step to its neighbours. OpenFile rebuilds the list from the file's
 * folder and records the file's index; NextFile and PrevFile move that index one step and reload
 * through ImageEditor.CloseBitmap and LoadBitmap. It also maps ImageFormat values to table indices
 * and default extensions, and turns image and pixel formats into short labels.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ImageEditor
{
    class FileManager
    {
        /// <summary>
        /// Each extension is searched separately, so the list is grouped by extension in this order
        /// rather than sorted across the folder. A search for a three-letter extension also finds
        /// the four-letter one that starts with it, so each name is kept only under its own.
        /// </summary>
        static public string[] extensions = new string[]
            {".bmp", ".jpg", ".jpeg", ".jpe", ".gif", ".png", ".tif", ".tiff", ".dib" };

        static public List<string> DirImages = new List<string>();
        static public string CurrentDirectory = "";// directory with loaded file

        /// <summary>
        /// Parallel to def_extensions: the same index gives a format and its extension, and slots 0
        /// and 1 hold MemoryBmp with an empty extension.
        /// </summary>
        static public ImageFormat[] formats = new ImageFormat[]
            {ImageFormat.MemoryBmp, ImageFormat.MemoryBmp,
             ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif,
             ImageFormat.Png, ImageFormat.Tiff};

        static public string[] def_extensions = new string[]
            {"", "", "bmp", "jpg", "gif", "png", "tif"};

        static public int ImageIndex = 0; // current index in list
        static public int GetFormatIndex(ImageFormat f)
        {
            // The search starts at 2, so the MemoryBmp slots are never matched; Png gives 5
            // ("png"), and any format not listed, such as Icon, falls back to 0.
            for (int i = 2; i < formats.Length; i++)
            {
                if (Equals(formats[i],f) == true)
                    return i;
            }
            return 0;
        }
        static public void GetDirectoryImages(String path, List<String> output)
        {
            // The output is cleared first; if a search throws, for example on a missing folder,
            // the list is left incomplete and CurrentDirectory keeps its previous value.
            output.Clear();
            String[] filenames;

            for (int i=0;i<extensions.Length;i++)
            {
                String searchstr = "*" + extensions[i];
                filenames = Directory.GetFiles(path, searchstr);
                for (int j = 0; j < filenames.Length; j++)
                {
                    // Case-insensitive exact extension check: photo.JPEG, returned by the *.jpe
                    // search, has extension .JPEG, which differs from .jpe, so it is added only
                    // under .jpeg.
                    if (String.Compare(Path.GetExtension(filenames[j]), extensions[i], true) == 0)
                        output.Add(filenames[j]);
                }
            }
            CurrentDirectory = path;
        }
        static public void OpenFile(string file)
        {
            string path = Path.GetDirectoryName(file);
            GetDirectoryImages(path, DirImages);
            for (int i = 0; i < DirImages.Count; i++)
            {
                // Exact, case-sensitive comparison; if the path is spelled differently from the
                // listed one, ImageIndex keeps its previous value.
                if (DirImages[i] == file)
                {
                    ImageIndex = i;
                    break;
                }
            }
            ImageEditor.CloseBitmap();
            ImageEditor.LoadBitmap(file);
        }
        static public void NextFile()
        {
            // At either end of the list nothing is closed or loaded, and with an empty list
            // ImageIndex never moves.
            if (ImageIndex >= DirImages.Count - 1)
                return;

            ImageEditor.CloseBitmap();
            ImageIndex++;
            ImageEditor.LoadBitmap(DirImages[ImageIndex]);
        }
        static public void PrevFile()
        {
            if (ImageIndex <= 0)
                return;

            ImageEditor.CloseBitmap();
            ImageIndex--;
            ImageEditor.LoadBitmap(DirImages[ImageIndex]);
        }
        static public string FormatToString(ImageFormat fmt)
        {
            if (Equals(fmt,ImageFormat.Bmp))
                return "Bmp";

            if (Equals(fmt, ImageFormat.Jpeg))
                return "Jpeg";

            if (Equals(fmt, ImageFormat.Gif))
                return "Gif";

            if (Equals(fmt, ImageFormat.Png))
                return "Png";

            if (Equals(fmt, ImageFormat.Tiff))
                return "Tiff";

            if (Equals(fmt, ImageFormat.Icon))
                return "icon";

            if (Equals(fmt, ImageFormat.Emf))
                return "EMF";

            if (Equals(fmt, ImageFormat.Wmf))
                return "WMF";
            // Formats not listed above, such as MemoryBmp, give "???".
            return "???";
        }
        static public string PixelFormatToString(PixelFormat fmt)
        {
            // Labels go by bit depth only, so several formats share one; formats not listed, such
            // as 4bpp indexed, give an empty string.
            switch (fmt)
            {
                case PixelFormat.Format16bppArgb1555:
                case PixelFormat.Format16bppRgb555:
                case PixelFormat.Format16bppRgb565:
                    return "16 bpp";
                case PixelFormat.Format1bppIndexed:
                    return "ч/б";
                case PixelFormat.Format24bppRgb:
                    return "24 bpp";
                case PixelFormat.Format32bppRgb:
                    return "32 bpp";
                case PixelFormat.Format8bppIndexed:
                    return "8 bpp";
                case PixelFormat.Canonical:
                    return "32 bpp";
                case PixelFormat.Format16bppGrayScale:
                    return "16 bpp";
                case PixelFormat.Format32bppArgb:
                    return "32 bpp";
                case PixelFormat.Format48bppRgb:
                    return "48 bpp";
                case PixelFormat.Format64bppArgb:
                    return "64 bpp";
                case PixelFormat.Format32bppPArgb:
                    return "32 bpp";
                case PixelFormat.Format64bppPArgb:
                    return "64 bpp";
            }
            return "";
        }
    }
}

using System.Drawing;

namespace ImageEditor
{
    /// <summary>
    /// Stand-in for System.Windows.Forms.Clipboard in the raster editor: Mono's clipboard here does
    /// not carry images, so Copy, Cut, Paste and the DRAG tool keep their image in this process.
    /// Being in namespace ImageEditor, it is the Clipboard that ImageEditor.cs finds first.
    /// </summary>
    static class Clipboard
    {
        private static Image image;

        public static void SetImage(Image img)
        {
            image = new Bitmap(img);
        }

        public static bool ContainsImage()
        {
            return image != null;
        }

        public static Image GetImage()
        {
            return image == null ? null : new Bitmap(image);
        }
    }
}

using System.Drawing;
using System.Resources;

namespace ImageEditor.Properties
{
    /// <summary>
    /// Typed access to Resources.resx, whose images are blank placeholders.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("ImageEditor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static Bitmap TransparentAtlas => (Bitmap)ResourceManager.GetObject("TransparentAtlas");
        internal static Bitmap Showed => (Bitmap)ResourceManager.GetObject("Showed");
        internal static Bitmap Collapsed => (Bitmap)ResourceManager.GetObject("Collapsed");
        internal static Bitmap vShowed => (Bitmap)ResourceManager.GetObject("vShowed");
        internal static Bitmap vCollapsed => (Bitmap)ResourceManager.GetObject("vCollapsed");
    }
}

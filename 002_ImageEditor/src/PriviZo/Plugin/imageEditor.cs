/*
 * Declares three enumerations, BackInfo, EditState and EditStyle, whose named members are the only
 * code here.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PriviZo.Plugin
{
    public enum BackInfo
    {
        CutError,
        CutFinish,
        PersentChange,
        CutValueChange,
        ImgSizeChange,
    }
    public enum EditState
    {
        None,
        BeginCut,
        DragCut,
        Cutting,
    }
    /// <summary>
    /// Members start at 1, so an unassigned EditStyle field defaults to 0, which matches no named
    /// member.
    /// </summary>
    public enum EditStyle
    {
        Wallpaper = 1,
        Community = 2,
        Album = 3,
        Contact = 4,
        Icon = 5,
    }
}

/*
 * Groups static helpers for the editor's forms: user32 imports for hiding a caret and replacing a
 * window procedure, folder and file pickers, conversions between strings and native pointers, and
 * the skin file path. It also declares shared event plumbing: the EVENT_TYPE codes, the MSG_SET_*
 * message codes and MsgEventArgs, which passes a string-keyed dictionary to MsgEventHandler
 * subscribers, plus a static selection color.
 */
using System;
using System.Collections.Generic;
using ImageEditor;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace ImageEditor.PropCategory
{
    public class utility
    {
        #region 背景接口
        [DllImport("user32", EntryPoint = "HideCaret")]
        public static extern bool HideCaret(IntPtr hWnd);

        /// <summary>
        /// Index for SetWindowLong that replaces a window's procedure; the previous procedure
        /// returned by that call is what CallWindowProc needs to pass messages on.
        /// </summary>
        public const int GWL_WNDPROC = -4;

        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, WndProc wndProc);

        [DllImport("user32.dll", CharSet=CharSet.Auto)]
        public static extern IntPtr CallWindowProc(IntPtr wndProc, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// A delegate passed to SetWindowLong must stay referenced by the caller for as long as it
        /// is installed, since native code keeps only a function pointer to it.
        /// </summary>
        public delegate IntPtr  WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
        #endregion

        public static string GetPathByDialog(IWin32Window owner)
        {
            //  回传文件夹路径
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // Returns null on cancel, unlike the file pickers below.
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    return dialog.SelectedPath;
                }
                else
                {
                    return null;
                }
            }
        }
        public static string OpenDialogFileName(IWin32Window owner)
        {
            // Returns string.Empty when the dialog is cancelled or throws, so callers should test
            // for an empty string rather than null.
            string strPath = string.Empty;
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "PNG (*.png)|*.png|256 BMP(*.bmp)|*.bmp|JPEG;JPEG (*.jpeg;*.jpg)|*.jpeg;*.jpg|PNG (*.png)|*.png|位图文件ICO (*.ico)|*.ico";
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    strPath = dialog.FileName;
                }
                dialog.Dispose();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("OpenWaterMarkBt_Click error:" + ex.Message);
            }
            return strPath;
        }
        public static string[] OpenDialogFileNames(IWin32Window owner)
        {
            // Stays null on cancel or on an exception; otherwise it holds every selected path.
            string[] strPaths = null;
            try
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Multiselect = true;
                // The first filter entry combines all supported extensions and is the one selected
                // by default.
                dialog.Filter = "PNG;256 BMP;JPEG;JPEG;GIF;位图文件ICO(*.png;*.bmp;*.jpeg;*.jpg;*.gif;*.ico)|*.png;*.bmp;*.jpeg;*.jpg;*.gif;*.ico|PNG (*.png)|*.png|256 BMP(*.bmp)|*.bmp|JPEG;JPEG (*.jpeg;*.jpg)|*.jpeg;*.jpg|GIF (*.GIF)|*.GIF|位图文件ICO (*.ico)|*.ico";
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    foreach (string strFile in dialog.FileNames)
                    {
                        strPaths = dialog.FileNames;
                    }
                }
                dialog.Dispose();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("OpenWaterMarkBt_Click error:" + ex.Message);
            }
            return strPaths;
        }
        #region 扩展方法

        public static IntPtr StringToHandle(string value)
        {
            // Parses a decimal handle value, so "1234" gives handle 1234; a null string gives
            // IntPtr.Zero, and non-numeric text throws FormatException.
            int temp = Convert.ToInt32(value);
            return new IntPtr(temp);
        }

        public static IntPtr StringToPtr(string value)
        {
            // Allocates a BSTR that the caller owns and must release with Marshal.FreeBSTR.
            return Marshal.StringToBSTR(value);
        }
        public static string PtrToString(IntPtr value)
        {
            return Marshal.PtrToStringBSTR(value);
        }

        public static string GetSkinPath(string fileName)
        {
            if (fileName == null || fileName == string.Empty)
            {
                // A null or empty name selects the default skin under the startup folder.
                return Application.StartupPath + "\\skin\\Background.ssk";
            }
            // Plain concatenation with no separator added, so fileName must begin with a
            // backslash, such as "\skin\Other.ssk".
            return Application.StartupPath + fileName;
        }

        /// <summary>
        /// 字符串转换
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IntPtr StringToInptr(string value)
        {
            // Allocates unmanaged ANSI memory that the caller must free with Marshal.FreeHGlobal.
            return Marshal.StringToHGlobalAnsi(value);
        }

        /// <summary>
        /// 转换指针至字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string InptrToString(IntPtr value)
        {
            return Marshal.PtrToStringAnsi(value);
        }

        #endregion

        #region 事件原型定义
        public enum EVENT_TYPE
        {
            /// <summary>
            /// Members after DEFALUT take 1 through 6 in declaration order, so inserting one
            /// renumbers every member after it.
            /// </summary>
            DEFALUT = 0,
            FILE_SELECTED, //单文件选择 由BackGround触发
            FILES_SELECTED, //多文件选择，由BackGround触发，由MainForm处理更新，以及由MainForm触发，由其他相关文件处理，并初始化或更新参数
            SPLITTER_BT_CLICK, //随表展开BT按键
            SPLITTER_BT_MENTER,//随表展开鼠标进入
            SPLITTER_BT_MLEAVE,//随表展开鼠标离开
            PICTURE_SCALE,//图片比例更改
        }

        /// <summary>
        /// Consecutive message codes 2024 to 2028; each must stay distinct so a receiver can tell
        /// the messages apart.
        /// </summary>
        public const int MSG_SET_FILECOUNT = 2024;
        public const int MSG_SET_CURRENT_FINSHED = 2025;
        public const int MSG_SET_FINSHED = 2026;
        public const int MSG_SET_RECORD = 2027;
        public const int MSG_SET_START = 2028;

        public class MsgEventArgs : EventArgs
        {
            /// <summary>
            /// The dictionary is stored by reference, so the sender and every handler share one
            /// instance.
            /// </summary>
            public Dictionary<string, object> Message;
            public MsgEventArgs(Dictionary<string, object> message)
            {
                this.Message = message;
            }
        }

        public delegate void MsgEventHandler(Object sender, MsgEventArgs e);
        #endregion


        #region 操作
        /// <summary>
        /// Static and mutable, so a change made anywhere is seen by all code that reads it.
        /// </summary>
        public static Color g_SelectedColor = Color.BurlyWood;
        #endregion
    }
}

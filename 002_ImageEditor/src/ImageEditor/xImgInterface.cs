/*
 * Queues image jobs for the ImgImpleFakeDll native layer and runs them through ImageMngr. The
 * caller sets hWnd, adds operations with the Add* methods (each stamped with that handle by
 * PushMethod), then hands over source paths with PushFileList, which sorts them into per-file and
 * per-directory records holding native string pointers. DoImageModification then gives the shared
 * method list to one ImageMngr for all files and to a new ImageMngr for each directory. ClearList
 * empties all three lists so the instance can be reused; ConvertToSpecialType is a static shortcut
 * that builds its own lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ImgImpleFakeDll;
using System.Diagnostics;
using ImageEditor.PropCategory;
using System.IO;
using System.Drawing;

namespace ImageEditor
{
   /// <summary>
   /// Instance state lives in three lazily created lists and a window handle, so call order
   /// matters: operations must be pushed after hWnd is set, because the handle is copied into each
   /// method when it is pushed.
   /// </summary>
   public class xImgInterface
    {
       // 目标类型
       public enum FILE_TYPE
       {
           DEFALUT = 0,
           BMP,
           GIF,
           JPEG,
           PNG,
           ICO
       }
       // 操作类型
       public enum IMG_METOD_TYPE
       {
           DEFAULT = 0,
           TYPE_CONVERT,// 格式转换
           AREA_CROP, // 裁剪图片操作
           SIZE_SCALE,// 缩放操作
           SIZE_RESTRICT,// 大小限制
           WATER_MARK,// 水印图片
           WATER_MARK_STRING,
       }
       /// <summary>
       /// Operations in the order they were pushed; the same list is applied to every file and
       /// every directory.
       /// </summary>
       List<IMG_METHOD_FAKE> m_Methods;
       /// <summary>
       /// Individual source files, filled by PushFileList for paths that carry an extension.
       /// </summary>
       List<FILE_ITEM_INFO_FAKE> m_listFileInfo;
       /// <summary>
       /// Source directories, filled by PushFileList for paths without an extension.
       /// </summary>
       List<DIRCTORY_FINO_FAKE> m_listDicInfo;
       IntPtr m_hWnd = new IntPtr();
       public IntPtr hWnd
       {
           get { return m_hWnd; }
           set { m_hWnd = value; }
       }
       /// <summary>
       /// Empties the lists but keeps them allocated and leaves hWnd unchanged; lists never created
       /// stay null.
       /// </summary>
       public void ClearList()
       {
            if (m_Methods != null)
               m_Methods.Clear();
           if (m_listFileInfo != null)
               m_listFileInfo.Clear();
           if (m_listDicInfo != null)
               m_listDicInfo.Clear();
       }
       /// <summary>
       /// 压入文件列表
       /// </summary>
       /// <param name="type">生成的目标类型</param>
       /// <param name="fileList">文件列表</param>
       /// <param name="path">生成目录</param>
       /// <param name="bCovered">覆盖标识</param>
       /// <param name="bAuto">自动运行</param>
       public  unsafe int PushFileList(FILE_TYPE type, List<string> fileList, string path, bool bCovered, bool bAuto,string strWMPath, string strWMString)
       {
           int iret = 0;
           try
           {
               if (fileList == null || fileList.Count <= 0)
               {
                   return iret;
               }
               foreach (string strPath in fileList)
               {
                   if (Path.HasExtension(strPath))
                   {
                       // The inner try lets one bad file be logged and skipped while the loop
                       // continues; the directory branch has no such guard, so a failure there
                       // ends the loop, keeping entries already added.
                       try
                       {
                           if (m_listFileInfo == null)
                               m_listFileInfo = new List<FILE_ITEM_INFO_FAKE>();
                           FILE_ITEM_INFO_FAKE fileInfo = new FILE_ITEM_INFO_FAKE();
                           fileInfo.szSrcFullPath = utility.StringToPtr(strPath).ToPointer();
                           fileInfo.iSrcLen = strPath.Length;
                           // DEFALUT keeps the source file name: "C:\a\photo.jpg" with path
                           // "D:\out" gives "D:\out\photo.jpg".
                           if (type == FILE_TYPE.DEFALUT)
                           {
                               string strDestFullPath = path + @"\" + Path.GetFileName(strPath);
                               fileInfo.destPath = (char*)utility.StringToPtr(strDestFullPath).ToPointer();
                               fileInfo.iDestLen = strDestFullPath.Length;
                           }
                           else
                           {
                               // Any other type swaps the extension for the enum name: the same
                               // source with PNG gives "D:\out\photo.PNG", and JPEG gives ".JPEG".
                               string strDestFullPath = path + @"\" + Path.GetFileNameWithoutExtension(strPath) + "." + type.ToString();
                               fileInfo.destPath = (char*)utility.StringToPtr(strDestFullPath).ToPointer();
                               fileInfo.iDestLen = strDestFullPath.Length;
                           }
                           // Null or empty watermark inputs leave the pointer fields as they were
                           // when the record was created.
                           if (strWMPath != null && strWMPath != string.Empty)
                           {
                               fileInfo.watermarkPath = (char*)utility.StringToPtr(strWMPath).ToPointer();
                           }
                           if (strWMString != null && strWMString != string.Empty)
                           {
                               fileInfo.watermarkString = (char*)utility.StringToPtr(strWMString).ToPointer();
                           }
                           // Flags and the target type are stored as ints because the record
                           // fields are integers.
                           fileInfo.bCovered = Convert.ToInt32(bCovered);
                           fileInfo.bAuto = Convert.ToInt32(bAuto);
                           fileInfo.destFileType = Convert.ToInt32(type);
                           m_listFileInfo.Add(fileInfo);
                       }
                       catch (System.Exception e)
                       {
                           Trace.WriteLine("PushFileList error: " + e.Message);
                       }
                   }
                   else
                   {
                       if (m_listDicInfo == null)
                           m_listDicInfo = new List<DIRCTORY_FINO_FAKE>();
                       DIRCTORY_FINO_FAKE dirInfo = new DIRCTORY_FINO_FAKE();
                       dirInfo.szSrcDirectory = (char*)utility.StringToPtr(strPath).ToPointer();
                       dirInfo.iSrcLen = strPath.Length;
                       // A directory record keeps the output directory itself, not a built file
                       // name.
                       dirInfo.szDestDirectory = (char*)utility.StringToPtr(path).ToPointer();
                       dirInfo.iDestLen = path.Length;
                       if (strWMPath != null && strWMPath != string.Empty)
                       {
                           dirInfo.szWarterMark = (char*)utility.StringToPtr(strWMPath).ToPointer();
                       }
                       if (strWMString != null && strWMString != string.Empty)
                       {
                           dirInfo.szWarterMarkString = (char*)utility.StringToPtr(strWMString).ToPointer();
                       }
                       dirInfo.bCovered = Convert.ToInt32(bCovered);
                       dirInfo.bAuto = Convert.ToInt32(bAuto);
                       dirInfo.destFileType = Convert.ToInt32(type);
                       m_listDicInfo.Add(dirInfo);
                   }
               }

           }
           catch (Exception e)
           {
               Trace.WriteLine("ConvertToPNG error:" + e.Message);
           }
           return iret;
       }
       /// <summary>
       /// 执行列表文件
       /// </summary>
       /// <param name="methods">方法链表</param>
       /// <param name="filelist">文件列表</param>
       public static int DoImageModification4FileList(ref List<IMG_METHOD_FAKE> methods, ref List<FILE_ITEM_INFO_FAKE> filelist)
       {
           int iret = 0;
           try
           {
               if (methods != null && filelist != null)
               {
                   ImageMngr img = new ImageMngr();
                   foreach (IMG_METHOD_FAKE method in methods)
                   {
                       img.SetActionItem(method);
                   }
                   foreach (FILE_ITEM_INFO_FAKE file in filelist)
                   {
                       img.SetImageFile(file);
                   }
                   img.DoImageModification4FileList();
               }
           }
           catch (Exception e)
           {
               Trace.WriteLine("DoImageModification4FileList error" + e.Message);
           }
           return iret;
       }
       /// <summary>
       /// 执行文件夹
       /// </summary>
       public static int DoImageModification4Directory(ref List<IMG_METHOD_FAKE> methods, ref DIRCTORY_FINO_FAKE dir)
       {
           int iret = 0;
           try
           {
               if (methods != null)
               {
                   ImageMngr img = new ImageMngr();
                   foreach (IMG_METHOD_FAKE method in methods)
                   {
                       img.SetActionItem( method);
                   }
                   img.curDictinary = dir;
                   img.DoImageModification4Directory();
               }
           }
           catch (Exception e)
           {
               Trace.WriteLine("DoImageModification4Directory error" + e.Message);
           }
           return iret;
       }
       /// <summary>
       /// Returns 0 early when there are neither files nor directories, or when no methods are
       /// queued; otherwise runs the file list and then each directory in list order, and returns
       /// -1 once it reaches the end.
       /// </summary>
       public unsafe int DoImageModification()
       {
           
           try
           {
               if (m_listFileInfo == null || m_listFileInfo.Count <= 0)
               {
                   if (m_listDicInfo == null || m_listDicInfo.Count <= 0)
                   {
                       return 0;
                   }
               }
               if (m_Methods == null || m_Methods.Count <= 0)
               {
                   return 0; 
               }
               // A null file list is handled inside DoImageModification4FileList, which skips work
               // when either argument is null.
               DoImageModification4FileList(ref m_Methods, ref m_listFileInfo);
               if(m_listDicInfo !=null)
               for(int index =0; index <m_listDicInfo.Count; index ++)
               {
                   // The element is copied into a local because a list indexer cannot be passed by
                   // ref.
                   DIRCTORY_FINO_FAKE dir = m_listDicInfo[index];
                   DoImageModification4Directory(ref m_Methods, ref dir);  
               }
           }
           catch (Exception e)
           {
               Trace.WriteLine("DoImageModification error:" + e.Message);
           }
           
           return -1; 
       }
       /// <summary>
       /// Writes the current hWnd into the method before storing it; changing hWnd later does not
       /// update methods already queued.
       /// </summary>
       public unsafe void PushMethod(ref IMG_METHOD_FAKE method)
       {
           try
           {
               if (m_Methods == null)
                   m_Methods = new List<IMG_METHOD_FAKE>();
               method.hWnd = m_hWnd.ToPointer();
               Trace.WriteLine("Current Data:"+m_hWnd.ToString());
               m_Methods.Add(method);
           }
           catch(Exception e)
           {
               Trace.WriteLine("PushMethod error:" + e.Message);
           }
       }
       /// <summary>
       /// 格式转换
       /// </summary>
       public void AddFormatConvert()
       {
           try
           {
               IMG_METHOD_FAKE method = new IMG_METHOD_FAKE();
               // Carries no parameters; the target format comes from destFileType on each file or
               // directory record.
               method.type = Convert.ToInt32(IMG_METOD_TYPE.TYPE_CONVERT);
               PushMethod(ref method);
           }
           catch (Exception e)
           {
               Trace.WriteLine("AddFormatConvert error:" + e.Message);
           }
       }
       public void AddBasedOnFileSize(int iFileSize)
       {
           try
           {
               IMG_METHOD_FAKE method = new IMG_METHOD_FAKE();
               method.type = Convert.ToInt32(IMG_METOD_TYPE.SIZE_RESTRICT);
               // Only the requested size is stored; how it is met is left to the native side.
               method.fileSize = iFileSize;
               PushMethod(ref method);
           }
           catch (Exception e)
           {
               Trace.WriteLine("AddBasedOnFileSize error:" + e.Message);
           }
       }
       /// <summary>
       /// The percent is stored together with srcW and srcH fixed at 100; dstW and dstH are left at
       /// their initial values.
       /// </summary>
       public void AddBasedOnPercent(int iPercent)
       {
           try
           {
               IMG_METHOD_FAKE method = new IMG_METHOD_FAKE();
               method.type = Convert.ToInt32(IMG_METOD_TYPE.SIZE_SCALE);
               method.percent = iPercent;
               method.srcW = 100;
               method.srcH = 100;
               PushMethod(ref method);
           }
           catch (Exception e)
           {
               Trace.WriteLine("AddBasedOnPercent error:" + e.Message);
           }
       }
       /// <summary>
       /// Shares the SIZE_SCALE code with AddBasedOnPercent but fills dstW/dstH instead of percent;
       /// bRestrict is passed as bWHLock.
       /// </summary>
       public void AddBasedOnImgSize(int iWidth, int iHeight, bool bRestrict)
       {
           try
           {
               IMG_METHOD_FAKE method = new IMG_METHOD_FAKE();
               method.type = Convert.ToInt32(IMG_METOD_TYPE.SIZE_SCALE);
               method.dstW = iWidth;
               method.dstH = iHeight;
               method.bWHLock = bRestrict;
               PushMethod(ref method);
           }
           catch (Exception e)
           {
               Trace.WriteLine("AddBasedOnPercent error:" + e.Message);
           }
       }
       /// <summary>
       /// Inputs are whole percentages turned into fractions: ix=25, iy=80, iAlpha=50 give
       /// dstX=0.25, dstY=0.8, opacity=0.5. wmPath is not written into the method; the image path
       /// reaches the native side through strWMPath in PushFileList.
       /// </summary>
       public void AddBasedOnImageWM(string wmPath, int ix, int iy, int iAlpha)
       {
           try
           {
               IMG_METHOD_FAKE method = new IMG_METHOD_FAKE();
               method.type = Convert.ToInt32(IMG_METOD_TYPE.WATER_MARK);
               method.dstX = (float)(ix * 1.0 / 100);
               method.dstY =  (float)(iy * 1.0 / 100);
               method.opacity = (float)(iAlpha * 1.0 / 100);
               PushMethod(ref method);
           }
           catch (Exception e)
           {
               Trace.WriteLine("AddBasedOnPercent error:" + e.Message);
           }
       }
       /// <summary>
       /// Uses the same percent-to-fraction scaling as the image watermark. strWM itself is not
       /// stored; the text travels as strWMString in PushFileList, while this method supplies the
       /// color, position, opacity and a GDI font handle from Font.ToHfont.
       /// </summary>
       public unsafe void AddBasedOnStringWM(string strWM, int ix , int iy, int iAlpha, Font font, Color ftColor)
       {
           try
           {
               IMG_METHOD_FAKE method = new IMG_METHOD_FAKE();
               method.type = Convert.ToInt32(IMG_METOD_TYPE.WATER_MARK_STRING);
               method.dstX = (float)(ix * 1.0 / 100);
               method.dstY =  (float)(iy * 1.0 / 100);
               method.color = (uint)(ColorToColRef(ftColor));
               IntPtr fh = font.ToHfont();
               method.hFont = fh.ToPointer();
               method.opacity = (float)(iAlpha * 1.0 / 100);
               PushMethod(ref method);
           }
           catch (Exception e)
           {
               Trace.WriteLine("AddBasedOnPercent error:" + e.Message);
           }
       }
       /// <summary>
       /// Reorders a .NET ARGB value into 0x00BBGGRR. Example: ARGB 0xFF112233 (R=0x11, G=0x22,
       /// B=0x33) gives 0x33, 0x22 and 0x11 for the three masks, combined as 0x332211, so red ends
       /// up in the lowest byte and alpha is dropped.
       /// </summary>
       private int ColorToColRef(Color ftColor)
       {
           int col = ftColor.ToArgb();
           int r = col & 0xff;
           int g = (col>>8) & 0xff;
           int b = (col >> 16) & 0xff;
           int col1 = (r << 16) | (g << 8) | b;
           return col1;
       }
       /// <summary>
       /// Runs on its own lists and does not touch instance state; every entry is treated as a file
       /// and receives the output directory itself as destPath, without the length fields that
       /// PushFileList sets. Returns the result of DoImageModification4FileList, which is 0 unless
       /// an exception escapes.
       /// </summary>
       public static unsafe int ConvertToSpecialType(FILE_TYPE type, List<string> fileList, string path, bool bCovered, bool bAuto)
       {
           int iret = 0;
           try
           {
               if (fileList == null || fileList.Count <= 0)
               {
                   return iret;
               }
               List<IMG_METHOD_FAKE> methods = new List<IMG_METHOD_FAKE>();
               IMG_METHOD_FAKE method = new IMG_METHOD_FAKE();
               methods.Add(method);
               method.type = Convert.ToInt32(IMG_METOD_TYPE.TYPE_CONVERT);
               List<FILE_ITEM_INFO_FAKE> filelist = new List<FILE_ITEM_INFO_FAKE>();
               foreach (string strPath in fileList)
               {
                   FILE_ITEM_INFO_FAKE fileInfo = new FILE_ITEM_INFO_FAKE();
                   fileInfo.szSrcFullPath = utility.StringToPtr(strPath).ToPointer();
                   fileInfo.destPath =(char *)utility.StringToPtr(path).ToPointer();
                   fileInfo.bCovered = Convert.ToInt32(bCovered);
                   fileInfo.bAuto = Convert.ToInt32(bAuto);
                   fileInfo.destFileType = Convert.ToInt32(type);
                   filelist.Add(fileInfo);
               }
               iret = DoImageModification4FileList(ref methods, ref filelist);
           }
           catch (Exception e)
           {
               Trace.WriteLine("ConvertToPNG error:" + e.Message);
           }
           return iret;
       }
    }
}

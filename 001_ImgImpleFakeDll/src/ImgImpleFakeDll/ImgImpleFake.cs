/*
 * Wraps a native image manager object in a disposable managed class and defines the
 * sequential-layout classes handed to it. ImageMngr mallocs a raw block, runs the native
 * constructor over it and keeps the returned pointer. Each setter and DoImageModification call
 * forwards that pointer, with a layout class where needed, to Module1. Dispose runs the native
 * teardown and then frees the block. The raw pointers held in the layout classes are never
 * allocated or freed here, so whoever fills them keeps that memory alive.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ImgImpleFakeDll
{
  /// <summary>
  /// Sequential layout marshals fields in declaration order, so adding, removing or reordering
  /// fields changes the memory native code reads.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public class FILE_ITEM_INFO_FAKE
  {
    /// <summary>
    /// Unlike the other string fields this one is untyped; it is passed through without any cast or
    /// check.
    /// </summary>
    public unsafe void* szSrcFullPath;
    /// <summary>
    /// Lengths are stored exactly as given and never compared with the pointed-to data.
    /// </summary>
    public int iSrcLen;
    public unsafe char* szDstFullPath;
    public int iDestLen;
    public int destFileType;
    public int bAuto;
    public int bCovered;
    public unsafe char* szWarterMark;
    public unsafe char* szWarterMarkString;

    public unsafe FILE_ITEM_INFO_FAKE(
      void* strSrc,
      int srcLen,
      char* strDest,
      int destlen,
      int type,
      int bA,
      int bC,
      char* strMark,
      char* strMarkString)
    {
      this.szSrcFullPath = strSrc;
      this.iSrcLen = srcLen;
      this.szDstFullPath = strDest;
      this.iDestLen = destlen;
      this.destFileType = type;
      this.bAuto = bA;
      this.bCovered = bC;
      this.szWarterMark = strMark;
      this.szWarterMarkString = strMarkString;
    }

    /// <summary>
    /// Leaves every pointer null and every integer zero until the fields or properties are set.
    /// </summary>
    public FILE_ITEM_INFO_FAKE()
    {
    }

    /// <summary>
    /// The properties read and write the same fields under other names, so each pair always holds
    /// one value.
    /// </summary>
    public unsafe void* srcPath
    {
      get => this.szSrcFullPath;
      set => this.szSrcFullPath = value;
    }

    public int srcLen
    {
      get => this.iSrcLen;
      set => this.iSrcLen = value;
    }

    public unsafe char* destPath
    {
      get => this.szDstFullPath;
      set => this.szDstFullPath = value;
    }

    public int destLen
    {
      get => this.iDestLen;
      set => this.iDestLen = value;
    }

    public int type
    {
      get => this.destFileType;
      set => this.destFileType = value;
    }

    public int autoType
    {
      get => this.bAuto;
      set => this.bAuto = value;
    }

    public int Converted
    {
      get => this.bCovered;
      set => this.bCovered = value;
    }

    public unsafe char* watermarkPath
    {
      get => this.szWarterMark;
      set => this.szWarterMark = value;
    }

    public unsafe char* watermarkString
    {
      get => this.szWarterMarkString;
      set => this.szWarterMarkString = value;
    }

    /// <summary>
    /// Copies all nine fields from value, pointers included, so both objects then share the same
    /// strings; a null value throws NullReferenceException before anything is written.
    /// </summary>
    [SpecialName]
    public unsafe void op_Assign(FILE_ITEM_INFO_FAKE value)
    {
      this.szSrcFullPath = value.szSrcFullPath;
      this.iSrcLen = value.iSrcLen;
      this.szDstFullPath = value.szDstFullPath;
      this.iDestLen = value.iDestLen;
      this.destFileType = value.destFileType;
      this.bAuto = value.bAuto;
      this.bCovered = value.bCovered;
      this.szWarterMark = value.szWarterMark;
      this.szWarterMarkString = value.szWarterMarkString;
    }
  }

  /// <summary>
  /// Field order differs from FILE_ITEM_INFO_FAKE: the destination length comes before the
  /// destination pointer here, so the two layouts are not interchangeable.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public class DIRCTORY_FINO_FAKE
  {
    public unsafe char* szSrcDirectory;
    public int iSrcLen;
    public int iDestLen;
    public unsafe char* szDestDirectory;
    public int bCovered;
    public int destFileType;
    public int bAuto;
    /// <summary>
    /// The only unsigned field; it is passed through as given.
    /// </summary>
    public uint dFilter;
    public unsafe char* szWarterMark;
    public unsafe char* szWarterMarkString;

    public unsafe DIRCTORY_FINO_FAKE(
      char* strSrc,
      int srclen,
      char* strDest,
      int destlen,
      int type,
      int bA,
      int bC,
      uint filter,
      char* strMark,
      char* strMarkString)
    {
      this.szSrcDirectory = strSrc;
      this.iSrcLen = srclen;
      this.szDestDirectory = strDest;
      this.iDestLen = destlen;
      this.destFileType = type;
      this.bAuto = bA;
      this.bCovered = bC;
      this.szWarterMark = strMark;
      this.dFilter = filter;
      this.szWarterMarkString = strMarkString;
    }

    public DIRCTORY_FINO_FAKE()
    {
    }
  }

  /// <summary>
  /// A bool field marshals as a four-byte Win32 BOOL by default, which also makes this class
  /// non-blittable, unlike the two path classes.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public class IMG_METHOD_FAKE
  {
    public int type;
    public int flags;
    public int srcX;
    public int srcY;
    public int srcW;
    public int srcH;
    public float dstX;
    public float dstY;
    public float opacity;
    public float angle;
    public float seedX;
    public float seedY;
    public int dstW;
    public int dstH;
    public int percent;
    public bool bWHLock;
    public int fileSize;
    public unsafe void* hFont;
    public uint color;
    public unsafe void* hWnd;

    public IMG_METHOD_FAKE()
    {
    }
  }

  public class ImageMngr : IDisposable
  {
    /// <summary>
    /// Null when allocation failed or after Dispose; the forwarding methods pass it on without
    /// checking.
    /// </summary>
    private unsafe CImageMngr* m_pImpl;

    public unsafe ImageMngr()
    {
      // malloc returns null on failure, in which case the constructor is skipped and m_pImpl stays
      // null rather than throwing.
      CImageMngr* pBlock = (CImageMngr*) Module1.AllocateMemory(2172U);
      try
      {
        // The pointer the native constructor returns is stored as the handle for every later call.
        this.m_pImpl = pBlock == null ? null : Module1.ImageMngrConstruct(pBlock);
      }
      catch
      {
        // If the native constructor throws, the block is freed before rethrowing so the raw
        // allocation does not leak.
        Module1.FreeMemory(pBlock);
        throw;
      }
    }

    /// <summary>
    /// Runs the same teardown as Dispose(true) but leaves m_pImpl set.
    /// </summary>
    private unsafe void ReleaseImpl()
    {
      CImageMngr* pImpl = this.m_pImpl;
      if (pImpl == null)
        return;
      Module1.ImageMngrDestroy(pImpl);
      Module1.FreeMemory(pImpl);
    }

    public unsafe void SetActionItem(IMG_METHOD_FAKE method)
    {
      Module1.ImageMngrSetActionItem(this.m_pImpl, method);
    }

    public unsafe void SetImageFile(FILE_ITEM_INFO_FAKE file)
    {
      Module1.ImageMngrSetImageFile(this.m_pImpl, file);
    }

    /// <summary>
    /// The directory that DoImageModification4Directory works on.
    /// </summary>
    public unsafe DIRCTORY_FINO_FAKE curDictinary
    {
      // Write-only: the value is handed to native code at once and no managed copy is kept.
      set => Module1.ImageMngrSetCurDictinary(this.m_pImpl, value);
    }

    /// <summary>
    /// The native result is returned unchanged; its meaning is not interpreted here.
    /// </summary>
    public unsafe int DoImageModification4FileList()
    {
      return Module1.ImageMngrDoImageModification4Filelist(this.m_pImpl);
    }

    public unsafe int DoImageModification4Directory()
    {
      return Module1.ImageMngrDoImageModification4Directory(this.m_pImpl);
    }

    /// <summary>
    /// Only the disposing path releases anything, and the class declares no finalizer, so native
    /// memory is released only through Dispose().
    /// </summary>
    protected virtual unsafe void Dispose(bool disposing)
    {
      if (disposing)
      {
        CImageMngr* pImpl = this.m_pImpl;
        if (pImpl == null)
          return;
        // Teardown must run on still-valid memory, so it comes before the block goes back to the
        // heap that allocated it.
        Module1.ImageMngrDestroy(pImpl);
        Module1.FreeMemory(pImpl);
        // Clearing the pointer makes a second Dispose a no-op instead of a second destroy and
        // free.
        this.m_pImpl = null;
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      // Suppresses finalization for this object, since Dispose has already run the cleanup.
      GC.SuppressFinalize(this);
    }
  }
}

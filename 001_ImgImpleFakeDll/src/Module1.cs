/// <summary>
/// Declares the platform-invoke entry points that ImageMngr depends on: malloc and free from the C
/// runtime DLL, plus member functions exported from ImgProviderKern.dll. The native functions use
/// the thiscall convention, so the CImageMngr pointer travels as the hidden object argument and any
/// layout class follows it. A class parameter with sequential layout is marshalled as a pointer to
/// its field block. Classes holding only pointers and integers are pinned for the call, so native
/// code sees their actual memory. IMG_METHOD_FAKE contains a bool and is instead copied into a
/// temporary native buffer. Every declaration sets SetLastError, so the Win32 last error is
/// captured after each call.
/// </summary>
internal class Module1
{
  /// <summary>
  /// Blocks from this malloc must go back through the free imported from the same DLL, because
  /// separate C runtime heaps cannot release each other's memory.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("MSVCR120.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurity]
  public static extern unsafe void* AllocateMemory(
    uint size);

  /// <summary>
  /// Pairs with AllocateMemory; ImageMngr calls it on the native object only after ImageMngrDestroy
  /// has run.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("MSVCR120.dll", EntryPoint = "free", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurity]
  public static extern unsafe void FreeMemory(
    void* block);

  /// <summary>
  /// ThisCall passes pThis as the native object pointer, so it must be a block already run through
  /// ImageMngrConstruct and not yet destroyed.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("ImgProviderKern.dll", EntryPoint = "_Bt_CImageMngr_DoImageModification4Directory_gt_", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurity]
  public static extern unsafe int ImageMngrDoImageModification4Directory(
    CImageMngr* pThis);

  /// <summary>
  /// The int result is passed back through ImageMngr unchanged.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("ImgProviderKern.dll", EntryPoint = "_Bt_CImageMngr_DoImageModification4Filelist_gt_", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurity]
  public static extern unsafe int ImageMngrDoImageModification4Filelist(
    CImageMngr* pThis);

  /// <summary>
  /// Both release paths in ImageMngr call this on the object in place and free the block afterward
  /// through FreeMemory.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("ImgProviderKern.dll", EntryPoint = "_Bt_CImageMngr__ClearTempFiles_gt_", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurity]
  public static extern unsafe void ImageMngrDestroy(
    CImageMngr* pThis);

  /// <summary>
  /// Called on freshly malloc'd, uninitialized memory; the returned pointer is what ImageMngr
  /// stores as m_pImpl.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("ImgProviderKern.dll", EntryPoint = "_Bt_CImageMngr__ClearTempFiles_lt_D_gt__gt_", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurity]
  public static extern unsafe CImageMngr* ImageMngrConstruct(
    CImageMngr* pThis);

  /// <summary>
  /// The three calls below copy the item into the native manager's own queue; string pointers in
  /// the item are kept as given.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("ImgProviderKern.dll", EntryPoint = "_Bt_CImageMngr_SetActionItem_gt_", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurity]
  public static extern unsafe void ImageMngrSetActionItem(
    CImageMngr* pThis,
    ImgImpleFakeDll.IMG_METHOD_FAKE method);

  /// <summary>
  /// FILE_ITEM_INFO_FAKE holds only pointers and integers, so it is pinned for the call rather than
  /// copied.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("ImgProviderKern.dll", EntryPoint = "_Bt_CImageMngr_SetImageFile_gt_", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurity]
  public static extern unsafe void ImageMngrSetImageFile(
    CImageMngr* pThis,
    ImgImpleFakeDll.FILE_ITEM_INFO_FAKE file);

  /// <summary>
  /// Like the file item, DIRCTORY_FINO_FAKE is pinned for the call; the curDictinary setter is the
  /// only caller.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("ImgProviderKern.dll", EntryPoint = "_Bt_CImageMngr_SetCurDictinary_gt_", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall)]
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
  [System.Security.SuppressUnmanagedCodeSecurity]
  public static extern unsafe void ImageMngrSetCurDictinary(
    CImageMngr* pThis,
    ImgImpleFakeDll.DIRCTORY_FINO_FAKE directory);
}

/// <summary>
/// The native manager object. Managed code only holds pointers to it, into a 2172-byte block.
/// </summary>
internal struct CImageMngr
{
}

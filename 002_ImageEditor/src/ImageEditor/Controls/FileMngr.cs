/*
 * Keeps a list of file and folder paths in a ListView, with buttons to add files, add one folder
 * and delete entries. Reading fileLists returns each item's Name, and writing it merges the new
 * paths into what is already listed instead of replacing them. Each path is stored as the item
 * text, its Name key and its tooltip, and the Name key is what the duplicate checks look up. The
 * file and folder dialogs come from utility, and errors in list handling are written to Trace and
 * swallowed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using ImageEditor.PropCategory;

namespace ImageEditor.Controls
{
    public partial class FileMngr : UserControl
    {
        public FileMngr()
        {
            InitializeComponent();
        }

        #region filemngr  接口
        /// <summary>
        /// Assigning null or an empty array leaves the list as it is, and paths already present are
        /// kept, so this setter cannot clear or shrink the list.
        /// </summary>
        public string[] fileLists
        {
            get
            {
                return GetFileList();
            }
            set
            {
                SetFileList(value);
            }
        }
        #endregion

        #region 额外的接口
        /// <summary>
        /// Appends each path whose key is not yet in the list, so repeats are added once. Example:
        /// the list holds a.jpg and the input is {a.jpg, b.jpg, b.jpg}; only one b.jpg is added.
        /// </summary>
        private void SetFileList(string[] fileArray)
        {
            try {
                if (FileList != null && fileArray != null && fileArray.Length > 0) {
                    // Switched back on in case it was cleared, since the tooltip is where each
                    // item shows its full path.
                    if (!FileList.ShowItemToolTips) {
                        FileList.ShowItemToolTips = true;
                    }
                    foreach (string fileName in fileArray) {
                        // IndexOfKey matches item.Name, which is set to the path just below; that
                        // pairing is what makes the duplicate check work.
                        if (FileList.Items.IndexOfKey(fileName) == -1) {
                            ListViewItem item = new ListViewItem(fileName);
                            item.Name = fileName;
                            item.ToolTipText = fileName;
                            FileList.Items.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("SetFileList error:" + ex.Message);
            }
        }

        /// <summary>
        /// Adds a single path under the same key rule as SetFileList; null or empty strings are
        /// ignored.
        /// </summary>
        private bool AddOneItem(string strFile)
        {
            bool bRes = false;
            try {
                if (strFile != null && strFile != string.Empty) {
                    if (!FileList.ShowItemToolTips) {
                        FileList.ShowItemToolTips = true;
                    }
                    if (FileList.Items.IndexOfKey(strFile) == -1) {
                        ListViewItem item = new ListViewItem(strFile);
                        item.Name = strFile;
                        item.ToolTipText = strFile;
                        FileList.Items.Add(item);
                    }
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("AddOneItem error:" + ex.Message);
            }
            return bRes;
        }

        /// <summary>
        /// Collects item names rather than display text, in the list's current order; if an error
        /// is caught, the paths gathered so far are still returned.
        /// </summary>
        private string[] GetFileList()
        {
            List<string> FileArray = new List<string>();
            try {
                if (FileList != null) {
                    foreach (ListViewItem item in FileList.Items) {
                        FileArray.Add(item.Name);
                    }
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("GetFileList error:" + ex.Message);
            }
            return FileArray.ToArray();
        }
        #endregion

        private void addFileBt_Click(object sender, EventArgs e)
        {
            // If the dialog yields null or an empty array, SetFileList adds nothing.
            SetFileList(utility.OpenDialogFileNames(this));
        }

        private void AddFolder_Click(object sender, EventArgs e)
        {
            // A folder is stored as one entry; its contents are not listed.
            string path = utility.GetPathByDialog(this);
            if (path != null) {
                AddOneItem(path);
            }
        }

        private void DeleteBt_Click(object sender, EventArgs e)
        {
            try {
                // Checked items take priority: when any item is checked, only those are removed
                // and the selection is ignored; otherwise the selected items are removed.
                if (FileList != null && FileList.Items.Count > 0) {
                    if (FileList.CheckedItems != null && FileList.CheckedItems.Count > 0) {
                        foreach (ListViewItem item in FileList.CheckedItems) {
                            FileList.Items.Remove(item);
                        }
                    }
                    else if (FileList.SelectedItems != null && FileList.SelectedItems.Count > 0) {
                        foreach (ListViewItem item in FileList.SelectedItems) {
                            FileList.Items.Remove(item);
                        }
                    }
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("DeleteBt_Click error:" + ex.Message);
            }
        }
    }
}

namespace ImageEditor.Controls
{
    partial class FileMngr
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.PanelBt = new System.Windows.Forms.Panel();
            this.AddFolder = new System.Windows.Forms.Button();
            this.DeleteBt = new System.Windows.Forms.Button();
            this.addFileBt = new System.Windows.Forms.Button();
            this.FileList = new System.Windows.Forms.ListView();
            this.PanelBt.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelBt
            // 
            this.PanelBt.Controls.Add(this.AddFolder);
            this.PanelBt.Controls.Add(this.DeleteBt);
            this.PanelBt.Controls.Add(this.addFileBt);
            this.PanelBt.Dock = System.Windows.Forms.DockStyle.Right;
            this.PanelBt.Location = new System.Drawing.Point(192, 0);
            this.PanelBt.Name = "PanelBt";
            this.PanelBt.Size = new System.Drawing.Size(67, 181);
            this.PanelBt.TabIndex = 0;
            // 
            // AddFolder
            // 
            this.AddFolder.Location = new System.Drawing.Point(3, 48);
            this.AddFolder.Name = "AddFolder";
            this.AddFolder.Size = new System.Drawing.Size(61, 29);
            this.AddFolder.TabIndex = 0;
            this.AddFolder.Text = "加文件夹";
            this.AddFolder.UseVisualStyleBackColor = true;
            this.AddFolder.Click += new System.EventHandler(this.AddFolder_Click);
            // 
            // DeleteBt
            // 
            this.DeleteBt.Location = new System.Drawing.Point(3, 83);
            this.DeleteBt.Name = "DeleteBt";
            this.DeleteBt.Size = new System.Drawing.Size(61, 29);
            this.DeleteBt.TabIndex = 0;
            this.DeleteBt.Text = "删除";
            this.DeleteBt.UseVisualStyleBackColor = true;
            this.DeleteBt.Click += new System.EventHandler(this.DeleteBt_Click);
            // 
            // addFileBt
            // 
            this.addFileBt.Location = new System.Drawing.Point(3, 13);
            this.addFileBt.Name = "addFileBt";
            this.addFileBt.Size = new System.Drawing.Size(61, 29);
            this.addFileBt.TabIndex = 0;
            this.addFileBt.Text = "加文件";
            this.addFileBt.UseVisualStyleBackColor = true;
            this.addFileBt.Click += new System.EventHandler(this.addFileBt_Click);
            // 
            // FileList
            // 
            this.FileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FileList.Location = new System.Drawing.Point(0, 0);
            this.FileList.Name = "FileList";
            this.FileList.ShowItemToolTips = true;
            this.FileList.Size = new System.Drawing.Size(192, 181);
            this.FileList.TabIndex = 1;
            this.FileList.UseCompatibleStateImageBehavior = false;
            this.FileList.View = System.Windows.Forms.View.List;
            // 
            // FileMngr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FileList);
            this.Controls.Add(this.PanelBt);
            this.Name = "FileMngr";
            this.Size = new System.Drawing.Size(259, 181);
            this.PanelBt.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel PanelBt;
        private System.Windows.Forms.Button AddFolder;
        private System.Windows.Forms.Button DeleteBt;
        private System.Windows.Forms.Button addFileBt;
        private System.Windows.Forms.ListView FileList;
    }
}

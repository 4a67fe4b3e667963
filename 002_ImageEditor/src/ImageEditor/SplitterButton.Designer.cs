namespace ImageEditor
{
    partial class SplitterButton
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
            this.SuspendLayout();
            // 
            // SplitterButton
            // 
            this.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.MouseLeave += new System.EventHandler(this.SplitterButton_MouseLeave);
            this.Click += new System.EventHandler(this.SplitterButton_Click);
            this.MouseEnter += new System.EventHandler(this.SplitterButton_MouseEnter);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

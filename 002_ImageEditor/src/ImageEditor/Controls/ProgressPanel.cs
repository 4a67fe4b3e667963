/*
 * Shows batch progress in a captioned group box: a progress bar docked at the top and a
 * non-wrapping rich text log filling the rest. A caller first sets fileCount, which resets the
 * bar, stores the target in m_iMAXValue and logs the total. Each FinishedOneStep then advances the
 * bar by one and logs a path, and the caption changes once the bar reaches the target.
 * AddHistroyString only appends to the log, while AddStartString also sets the caption.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ImageEditor.PropCategory;

namespace ImageEditor.Controls
{
	public class ProgressPanel : System.Windows.Forms.GroupBox
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ProgressBar FilesProgressBar;
		private System.Windows.Forms.RichTextBox HistoryRecorder;
		/// <summary>
		/// Designer で使用するメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
            this.FilesProgressBar = new System.Windows.Forms.ProgressBar();
            this.HistoryRecorder = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // FilesProgressBar
            // 
            this.FilesProgressBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.FilesProgressBar.Location = new System.Drawing.Point( 3, 17 );
            this.FilesProgressBar.Maximum = 0;
            this.FilesProgressBar.Name = "FilesProgressBar";
            this.FilesProgressBar.Size = new System.Drawing.Size( 428, 23 );
            this.FilesProgressBar.Step = 1;
            this.FilesProgressBar.TabIndex = 0;
            // 
            // HistoryRecorder
            // 
            this.HistoryRecorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HistoryRecorder.Font = new System.Drawing.Font( "Times New Roman", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.HistoryRecorder.Location = new System.Drawing.Point( 3, 40 );
            this.HistoryRecorder.Name = "HistoryRecorder";
            this.HistoryRecorder.Size = new System.Drawing.Size( 428, 80 );
            this.HistoryRecorder.TabIndex = 1;
            this.HistoryRecorder.Text = "";
            this.HistoryRecorder.WordWrap = false;
            // 
            // ProgressPanel
            // 
            this.Controls.Add( this.HistoryRecorder );
            this.Controls.Add( this.FilesProgressBar );
            this.Size = new System.Drawing.Size( 434, 123 );
            this.ResumeLayout( false );

		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #region Private members
        /// <summary>
        /// Target count that CheckFinished and FinishedOneStep compare against; it stays 10 until
        /// fileCount is set, even though the designer sets the bar's Maximum to 0.
        /// </summary>
        private int m_iMAXValue = 10;
        #endregion

        public ProgressPanel()
        {
            this.InitializeComponent();
        }
        public bool CheckFinished()
        {
            if( this.m_iMAXValue == this.FilesProgressBar.Value )
            {
                return true;
            }
            return false;
        }
        public int fileCount
        {
            set
            {
                this.FilesProgressBar.Visible = true;
                // Maximum is set before the log line below, so reading fileCount there already
                // returns the new total.
                this.FilesProgressBar.Maximum = value;
                this.FilesProgressBar.Value = 0;
                this.Text = "开始处理图片";
                this.HistoryRecorder.AppendText( "总共需要处理的文件数：" + this.fileCount.ToString() + "\r\n" );
                this.m_iMAXValue = value;
            }
            get
            {
                return this.FilesProgressBar.Maximum;
            }
        }
        public void FinishedOneStep(string strNewPath)
        {
            // Reasserts Maximum and Step before stepping; PerformStep stops at Maximum, so extra
            // calls leave Value at the target and keep the finished caption.
            this.FilesProgressBar.Maximum = m_iMAXValue;
            this.FilesProgressBar.Step = 1;
            this.FilesProgressBar.PerformStep();
            this.HistoryRecorder.AppendText( strNewPath + "\r\n" );
            if( this.FilesProgressBar.Value == m_iMAXValue )
            {
                this.Text = "转换结束";
            }
        }
        public void AddHistroyString(string strHistory)
        {
            this.HistoryRecorder.AppendText( strHistory + "\r\n" );
        }
        //
        // 添加开始信息
        //
        public void AddStartString(string strHistory)
        {
            this.HistoryRecorder.AppendText( strHistory + "\r\n" );
            this.Text = strHistory;
        }
	}
}

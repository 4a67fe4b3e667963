namespace ImageEditor
{
    partial class SplitterControl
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
            this.MainPanel = new System.Windows.Forms.SplitContainer();
            this.ControlPanel = new System.Windows.Forms.SplitContainer();
            this.MainPanel.Panel2.SuspendLayout();
            this.MainPanel.SuspendLayout();
            this.ControlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainPanel
            // 
            this.MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainPanel.Location = new System.Drawing.Point(0, 0);
            this.MainPanel.Name = "MainPanel";
            // 
            // MainPanel.Panel2
            // 
            this.MainPanel.Panel2.Controls.Add(this.ControlPanel);
            this.MainPanel.Size = new System.Drawing.Size(400, 361);
            this.MainPanel.SplitterDistance = 133;
            this.MainPanel.SplitterWidth = 1;
            this.MainPanel.TabIndex = 0;
            this.MainPanel.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.MainPanel_SplitterMoving);
            // 
            // ControlPanel
            // 
            this.ControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ControlPanel.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.ControlPanel.Location = new System.Drawing.Point(0, 0);
            this.ControlPanel.Name = "ControlPanel";
            // 
            // ControlPanel.Panel1
            // 
            this.ControlPanel.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.ControlPanel.Panel1.MouseLeave += new System.EventHandler(this.ControlPanel_Panel1_MouseLeave);
            this.ControlPanel.Panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ControlPanel_Panel1_MouseMove);
            this.ControlPanel.Panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ControlPanel_Panel1_MouseDown);
            this.ControlPanel.Panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ControlPanel_Panel1_MouseUp);
            this.ControlPanel.Panel1.SizeChanged += new System.EventHandler(this.ControlPanel_Panel1_SizeChanged);
            this.ControlPanel.Panel1.MouseEnter += new System.EventHandler(this.ControlPanel_Panel1_MouseEnter);
            this.ControlPanel.Panel1MinSize = 6;
            this.ControlPanel.Size = new System.Drawing.Size(266, 361);
            this.ControlPanel.SplitterDistance = 6;
            this.ControlPanel.SplitterWidth = 1;
            this.ControlPanel.TabIndex = 0;
            this.ControlPanel.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.ControlPanel_SplitterMoving);
            this.ControlPanel.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.ControlPanel_SplitterMoved);
            // 
            // SplitterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainPanel);
            this.Name = "SplitterControl";
            this.Size = new System.Drawing.Size(400, 361);
            this.MainPanel.Panel2.ResumeLayout(false);
            this.MainPanel.ResumeLayout(false);
            this.ControlPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer MainPanel;
        private System.Windows.Forms.SplitContainer ControlPanel;
    }
}

/*
 * Nests two SplitContainers so that a thin strip holding a SplitterButton sits between the two
 * user panes. MainPanel separates Panel1 from an inner area that ControlPanel splits again into
 * the strip (its Panel1, fixed, with a 6-pixel minimum) and the visible Panel2. Dragging the strip
 * moves MainPanel's splitter through mouse handlers, and a move of ControlPanel's own splitter is
 * passed on to MainPanel before the strip is reset to its minimum. The button's click message
 * reaches OnMessageSend, which collapses or restores one side according to CollapseToward.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using ImageEditor.PropCategory;

namespace ImageEditor
{
    public partial class SplitterControl : UserControl
    {
        /// <summary>
        /// Bound to OnMessageSend; handed to the button and also called by SimulateBTClick.
        /// </summary>
        private utility.MsgEventHandler      m_myHander;
        private SplitterButton               m_splitterBt;
        private Toword                       m_CollapseToward;
        private int                          m_oldDistance;
        /// <summary>
        /// Press point in strip coordinates; drag offsets are measured from it.
        /// </summary>
        private Point                        m_downPT = new Point(0, 0);
        /// <summary>
        /// True from a press on the strip until mouse up or leave; MainPanel_SplitterMoving acts
        /// only while it is set.
        /// </summary>
        private bool                         m_bDragSplit;
        /// <summary>
        /// MainPanel's splitter position saved before a RIGHT or BUTTOM collapse and put back on
        /// restore.
        /// </summary>
        private int                          iHistoryDistance;

        public SplitterControl()
        {
            InitializeComponent();
            InitControlInform();
        }

        /// <summary>
        /// Creates the handler and the button once; the null checks stop a second call from adding
        /// a second button. The button is sized to the strip and given MainPanel's current
        /// orientation.
        /// </summary>
        private void InitControlInform()
        {
            try {
                m_oldDistance = ControlPanel.SplitterDistance;

                if (m_myHander == null) {
                    m_myHander = new ImageEditor.PropCategory.utility.MsgEventHandler(this.OnMessageSend);
                }
                if (m_splitterBt == null) {
                    m_splitterBt = new SplitterButton(ControlPanel.Panel1.Width, ControlPanel.Panel1.Height, m_myHander);
                    m_splitterBt.Orientation = this.Orientation;
                    ControlPanel.Panel1.Controls.Add(m_splitterBt);
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("InitControlInform error: " + ex.Message);
            }
        }

        /// <summary>
        /// Kept here for OnMessageSend and passed on to the button so its images match the collapse
        /// side.
        /// </summary>
        public Toword CollapseToward {
            get {
                return m_CollapseToward;
            }
            set {
                m_CollapseToward = value;
                if (m_splitterBt != null) {
                    m_splitterBt.toward = value;
                }
            }
        }

        /// <summary>
        /// Panel1 is MainPanel's first pane and Panel2 is ControlPanel's second pane, so the strip
        /// between them is not exposed.
        /// </summary>
        public SplitterPanel Panel1 {
            get {
                return MainPanel.Panel1;
            }
        }
        public SplitterPanel Panel2 {
            get {
                return ControlPanel.Panel2;
            }
        }
        
        /// <summary>
        /// Applied to both containers and the button so the strip runs along the same axis as the
        /// outer splitter.
        /// </summary>
        public Orientation Orientation {
            get {
                return MainPanel.Orientation;
            }
            set {
                MainPanel.Orientation = value;
                ControlPanel.Orientation = value;
                if (m_splitterBt != null) {
                    m_splitterBt.Orientation = value;
                }
            }
        }
        /// <summary>
        /// These pass straight through to MainPanel, so SplitterDistance is Panel1's size, not
        /// Panel2's position.
        /// </summary>
        public int SplitterDistance {
            get {
                return MainPanel.SplitterDistance;
            }
            set {
                MainPanel.SplitterDistance = value;
            }
        }

        public FixedPanel FixedPanel {
            get {
                return MainPanel.FixedPanel;
            }
            set {
                MainPanel.FixedPanel = value;
            }
        }
        public bool Panel1Collapsed {
            get {
                return MainPanel.Panel1Collapsed;
            }
            set {
                MainPanel.Panel1Collapsed = value;
            }
        }
        public bool Panel2Collapsed {
            get{
                return MainPanel.Panel2Collapsed;
            }
            set {
                MainPanel.Panel2Collapsed = value;
            }
        }

        private void ControlPanel_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
        }

        /// <summary>
        /// A drag of ControlPanel's own splitter is added to MainPanel's splitter and the strip
        /// snaps back to its minimum size, so the strip itself never widens.
        /// </summary>
        private void ControlPanel_SplitterMoved(object sender, SplitterEventArgs e)
        {
            try {
                if (Orientation == Orientation.Vertical) {
                    MainPanel.SplitterDistance += e.X;
                    ControlPanel.SplitterDistance = ControlPanel.Panel1MinSize;
                }
                else {
                    MainPanel.SplitterDistance += e.Y;
                    ControlPanel.SplitterDistance = ControlPanel.Panel1MinSize;
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("ControlPanel_SplitterMoved error:" + ex.Message);
            }
        }

        /// <summary>
        /// Starts a drag and records the press point.
        /// </summary>
        private void ControlPanel_Panel1_MouseDown(object sender, MouseEventArgs e)
        {
            m_bDragSplit  = true;
            m_downPT.X = e.X;
            m_downPT.Y = e.Y;
        }
        
        private void ControlPanel_Panel1_MouseMove(object sender, MouseEventArgs e)
        {
            try {
                if (Orientation == Orientation.Vertical) {
                    // The split cursor is set on every move as well as on enter.
                    if (Cursor.Current != Cursors.VSplit) {
                        Cursor.Current = Cursors.VSplit;
                    }
                }
                else {
                    if (Cursor.Current != Cursors.HSplit) {
                        Cursor.Current = Cursors.HSplit;
                    }
                }
                if (m_bDragSplit) {
                    int x, y;
                    if (Orientation == Orientation.Vertical) {
                        // Offset from the press point. Example: a press at x=3 and a move to x=8
                        // give 5, which MainPanel_SplitterMoving adds to MainPanel's splitter.
                        x = e.X - m_downPT.X;
                        // A step that would leave the splitter at or below 0 is not passed on.
                        if (MainPanel.SplitterDistance + x > 0) {
                            // Invoke runs the handler on MainPanel's thread and waits for it; the
                            // offset travels in SplitX or SplitY of the event arguments.
                            MainPanel.Invoke(new SplitterCancelEventHandler(MainPanel_SplitterMoving),
                                    new object[2] {MainPanel, new SplitterCancelEventArgs(e.X, e.Y, x, e.Y - m_downPT.Y)});
                        }
                    }
                    else {
                        y = e.Y - m_downPT.Y;
                        if (MainPanel.SplitterDistance + y > 0) {
                            MainPanel.Invoke(new SplitterCancelEventHandler(MainPanel_SplitterMoving),
                                    new object[2] { MainPanel, new SplitterCancelEventArgs(e.X, e.Y, e.X - m_downPT.Y, y) });
                        }
                    }
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("Control panel 1 mouse move error:" + ex.Message);
            }
        }

        private void ControlPanel_Panel1_MouseEnter(object sender, EventArgs e)
        {
            if (Orientation == Orientation.Vertical) {
                Cursor.Current = Cursors.VSplit;
            }
            else {
                Cursor.Current = Cursors.HSplit;
            }
        }

        private void ControlPanel_Panel1_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the strip ends the drag, so a move that outruns the strip stops it.
            Cursor.Current = Cursors.Default;
            m_bDragSplit = false;
        }

        private void ControlPanel_Panel1_MouseUp(object sender, MouseEventArgs e)
        {
            m_bDragSplit = false;
        }
        
        /// <summary>
        /// Adds SplitX or SplitY to MainPanel's splitter, then clamps the result between
        /// Panel1MinSize and the container size minus Panel2MinSize and SplitterWidth. Offsets as
        /// large as this control or larger are ignored. Example: width 400, Panel2MinSize 25 and
        /// SplitterWidth 1 cap the distance at 374.
        /// </summary>
        private void MainPanel_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            try {
                // MainPanel's own SplitterMoving also lands here, but it does nothing unless a
                // drag started on the strip.
                if (m_bDragSplit) {
                    if (Orientation == Orientation.Vertical) {
                        if (e.SplitX < this.Width && e.SplitX > -this.Width) {
                            MainPanel.SplitterDistance += e.SplitX;
                            if (MainPanel.SplitterDistance < MainPanel.Panel1MinSize) {
                                MainPanel.SplitterDistance = MainPanel.Panel1MinSize;
                            }
                            if (MainPanel.SplitterDistance > MainPanel.Width - MainPanel.Panel2MinSize - MainPanel.SplitterWidth) {
                                MainPanel.SplitterDistance = MainPanel.Width - MainPanel.Panel2MinSize - MainPanel.SplitterWidth;
                            }
                        }
                    }
                    else {
                        if (e.SplitY < this.Height && e.SplitY > -this.Height) {
                            MainPanel.SplitterDistance += e.SplitY;
                            if (MainPanel.SplitterDistance < MainPanel.Panel1MinSize) {
                                MainPanel.SplitterDistance = MainPanel.Panel1MinSize;
                            }
                            if (MainPanel.SplitterDistance > MainPanel.Height - MainPanel.Panel2MinSize - MainPanel.SplitterWidth) {
                                MainPanel.SplitterDistance = MainPanel.Height - MainPanel.Panel2MinSize - MainPanel.SplitterWidth;
                            }
                        }
                    }
                }
            }
            catch(Exception ex) {
                Trace.WriteLine("Main panel splitter moving error:" + ex.Message);
            }

        }

        /// <summary>
        /// Sends the same message a button click would, through m_myHander, so the collapse or
        /// restore runs; the button's image and m_bCollaps are not changed.
        /// </summary>
        public void SimulateBTClick(bool bCollapse)
        {
            Dictionary<string, object> Dict = new Dictionary<string, object>();
            Dict.Add(utility.EVENT_TYPE.SPLITTER_BT_CLICK.ToString(), bCollapse);
            utility.MsgEventArgs msgEvent = new ImageEditor.PropCategory.utility.MsgEventArgs(Dict);
            m_myHander(this, msgEvent);

        }

        /// <summary>
        /// Acts only on the SPLITTER_BT_CLICK key, whose value is cast to bool; other keys, such as
        /// the hover messages, fall through. Errors appear in a message box rather than in Trace.
        /// </summary>
        public void OnMessageSend(object sender, utility.MsgEventArgs e)
        {
            try {
                Dictionary<string, object> msgDict = e.Message;
                if (msgDict != null) {
                    foreach (KeyValuePair<string, object> item in msgDict) {
                        if (item.Key == utility.EVENT_TYPE.SPLITTER_BT_CLICK.ToString()) {
                            if ((bool)item.Value) {//collapse
                                // RIGHT and BUTTOM keep the strip visible by pushing the outer
                                // splitter out by Panel2's size, as far as MainPanel's Panel2MinSize
                                // allows. That size must be read before Panel2 is collapsed. LEFT
                                // and TOP hide MainPanel.Panel1, and the strip inside
                                // MainPanel.Panel2 still shows.
                                if (m_CollapseToward == Toword.RIGHT
                                    || m_CollapseToward == Toword.BUTTOM) {
                                    iHistoryDistance = MainPanel.SplitterDistance;
                                    if (m_CollapseToward == Toword.RIGHT) {
                                        // Example: MainPanel width 400, splitter at 133, Panel2
                                        // width 260, Panel2MinSize 25 and SplitterWidth 1 give
                                        // min(393, 374), so 374.
                                        MainPanel.SplitterDistance = Math.Min(MainPanel.SplitterDistance + ControlPanel.Panel2.Width, MainPanel.Width - MainPanel.Panel2MinSize - MainPanel.SplitterWidth);
                                    }
                                    else {
                                        MainPanel.SplitterDistance = Math.Min(MainPanel.SplitterDistance + ControlPanel.Panel2.Height, MainPanel.Height - MainPanel.Panel2MinSize - MainPanel.SplitterWidth);
                                    }
                                    ControlPanel.Panel2Collapsed = true;
                                }
                                else {
                                    MainPanel.Panel1Collapsed = true;
                                }
                            }
                            else {
                                if (m_CollapseToward == Toword.RIGHT
                                    || m_CollapseToward == Toword.BUTTOM) {
                                    // The splitter returns to the position saved at collapse
                                    // before ControlPanel's Panel2 is shown again.
                                    MainPanel.SplitterDistance = iHistoryDistance;
                                    ControlPanel.Panel2Collapsed = false;
                                }
                                else {
                                    MainPanel.Panel1Collapsed = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                MessageBox.Show("Set the progress Inform Error:" + ex.Message);
            }
        }

        private void ControlPanel_Panel1_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the button centred each time the strip is resized, including by the drag and
            // collapse code above.
            if (m_splitterBt != null) {
                m_splitterBt.AjustControlToCenter(ControlPanel.Panel1.Width, ControlPanel.Panel1.Height);
            }
        }
    }
}

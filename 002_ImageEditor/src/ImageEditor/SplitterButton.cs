/*
 * A popup-style button that shows one of two images for a collapsed or shown state and reports
 * clicks and mouse enter/leave to the handler given at construction. The image pair depends on
 * Orientation and toward: vertical uses Showed/Collapsed and sizes Height to the image, horizontal
 * uses vShowed/vCollapsed and sizes Width, and RIGHT or BUTTOM swaps which image stands for
 * collapsed. A click flips m_bCollaps, swaps the image, then sends a dictionary keyed by
 * SPLITTER_BT_CLICK holding the new state. The owner keeps it centred with AjustControlToCenter,
 * and errors are traced and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ImageEditor.PropCategory;
using System.Diagnostics;


namespace ImageEditor
{
    public partial class SplitterButton : Button
    {
        /// <summary>
        /// The last area given for centring; the int overload of AjustControlToCenter replaces only
        /// its size.
        /// </summary>
        private Rectangle                         m_rect = Rectangle.Empty;
        /// <summary>
        /// Receives click and hover messages; when null, no message is sent.
        /// </summary>
        private utility.MsgEventHandler           m_parent;
        private Image                             m_collapsImg;
        private Image                             m_ShowImg;
        /// <summary>
        /// True while the collapsed image is shown; flipped by each click.
        /// </summary>
        private bool                              m_bCollaps;
        private Orientation                       m_Orientation;
        private Toword                            m_toward;

        /// <summary>
        /// Orientation starts at its default, Horizontal, and toward at LEFT, so ChangeImag(false,
        /// false) loads vShowed as the shown image and sets Width to its width.
        /// </summary>
        public SplitterButton(Rectangle rect, utility.MsgEventHandler parentHander)
        {
            m_rect = rect;
            m_parent = parentHander;
            InitializeComponent();
            ChangeImag(false, false);
        
        }

        /// <summary>
        /// Same as the Rectangle constructor, with the area placed at 0,0.
        /// </summary>
        public SplitterButton(int width, int height, utility.MsgEventHandler parentHander)
        {
            try {
                m_rect.X = 0;
                m_rect.Y = 0;
                m_rect.Width = width;
                m_rect.Height = height;

                m_parent = parentHander;
                InitializeComponent();
                ChangeImag(false, false);
            }
            catch (Exception ex) {
                Trace.WriteLine("SplitterButton error: " + ex.Message);
            }
        }
        
        /// <summary>
        /// Both images are reloaded only when the orientation actually changes, and the current
        /// collapsed state is kept.
        /// </summary>
        public Orientation Orientation {
            get {
                return m_Orientation;
            }
            set {
                if (value != m_Orientation) {
                    m_Orientation = value;
                    // Order matters: the last call stores m_bCollaps and sets this.Image, so the
                    // other state is reloaded first and the current state second.
                    bool bCollaps = m_bCollaps;
                    ChangeImag(!bCollaps, true);
                    ChangeImag(bCollaps, true);
                }
                else {
                    m_Orientation = value;
                }
            }
        }
        public Toword toward {
            get {
                return m_toward;
            }
            set {
                m_toward = value;
                // Every set reloads both images, even when the value is unchanged.
                VerifyImg();
            }
        }

        /// <summary>
        /// Setting stores the image without disposing the old one or changing the displayed Image;
        /// ChangeImag uses it the next time that state is shown without a reload.
        /// </summary>
        public Image collapedImg {
            get {
                return m_collapsImg;
            }
            set {
                m_collapsImg = value;
            }
        }
        
        public Image ShowedImg {
            get {
                return m_ShowImg;
            }
            set {
                m_ShowImg = value;
            }
        }

        /// <summary>
        /// Disposes both current images, loads a fresh pair for the current orientation and toward,
        /// resizes along the orientation axis, then shows the shown-state image. This also resets
        /// m_bCollaps to false, even if the button was collapsed.
        /// </summary>
        public void VerifyImg()
        {
            try {
                if (m_collapsImg != null) {
                    m_collapsImg.Dispose();
                }
                if (m_ShowImg != null) {
                    m_ShowImg.Dispose();
                }
                // Vertical stacks the images along the height, so Height follows the collapsed
                // image. With toward RIGHT the pair is swapped: collapsed uses Showed and shown
                // uses Collapsed.
                if (m_Orientation == Orientation.Vertical) {
                    if (toward == Toword.RIGHT) {
                        m_collapsImg = Properties.Resources.Showed;
                        m_ShowImg = Properties.Resources.Collapsed;
                    }
                    else {
                        m_collapsImg = Properties.Resources.Collapsed;
                        m_ShowImg = Properties.Resources.Showed;
                    }
                    this.Height = m_collapsImg.Height;
                }
                else {
                    // Horizontal uses the v-prefixed pair and sizes Width; BUTTOM swaps the pair
                    // the same way RIGHT does for vertical.
                    if (toward == Toword.BUTTOM) {
                        m_collapsImg = Properties.Resources.vShowed;
                        m_ShowImg = Properties.Resources.vCollapsed;
                    }
                    else {
                        m_collapsImg = Properties.Resources.vCollapsed;
                        m_ShowImg = Properties.Resources.vShowed;
                    }
                    this.Width = m_collapsImg.Width;
                }
                ChangeImag(false, false);
            }
            catch (Exception ex) {
                Trace.WriteLine("VerifyImg failue:" + ex.Message);
            }
        }

        /// <summary>
        /// Records the state and shows the matching image. The image is loaded only when it is
        /// missing or when bReload is set, and a reload disposes the image it replaces.
        /// </summary>
        public void ChangeImag(bool bCollapes, bool bReload)
        {
            try {
                // The state is stored first, so it changes even if loading below throws.
                m_bCollaps = bCollapes;
                if (bCollapes) {
                    if (m_collapsImg == null || bReload) {
                        if (m_collapsImg != null) {
                            m_collapsImg.Dispose();
                        }
                        if (m_Orientation == Orientation.Vertical) {
                            if (toward == Toword.RIGHT) {
                                m_collapsImg = Properties.Resources.Showed;
                            }
                            else {
                                m_collapsImg = Properties.Resources.Collapsed;
                            }
                            // Only the dimension along the orientation follows the image; the
                            // other is left to the size set by the constructor or
                            // AjustControlToCenter.
                            this.Height = m_collapsImg.Height;
                        }
                        else {
                            if (toward == Toword.BUTTOM) {
                                m_collapsImg = Properties.Resources.vShowed;
                            }
                            else {
                                m_collapsImg = Properties.Resources.vCollapsed;
                            }
                            this.Width = m_collapsImg.Width;
                        }
                    }
                    // Assigned outside the reload branch so a cached image is still displayed.
                    this.Image = m_collapsImg;
                }
                else {
                    if (m_ShowImg == null || bReload) {
                        if (m_ShowImg != null) {
                            m_ShowImg.Dispose();
                        }
                        if (m_Orientation == Orientation.Vertical) {
                            if (toward == Toword.RIGHT) {
                                m_ShowImg = Properties.Resources.Collapsed;
                            }
                            else {
                                m_ShowImg = Properties.Resources.Showed;
                            }
                            this.Height = m_ShowImg.Height;
                        }
                        else {
                            if (toward == Toword.BUTTOM) {
                                m_ShowImg = Properties.Resources.vCollapsed;
                            }
                            else {
                                m_ShowImg = Properties.Resources.vShowed;
                            }
                            this.Width = m_ShowImg.Width;
                        }
                    }
                    this.Image = m_ShowImg;
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("ChangeImag error:" + ex.Message);
            }

        }

        /// <summary>
        /// An exception from base painting is traced instead of escaping the paint handler.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            try {
                base.OnPaint(pe);
            }
            catch (Exception ex) {
                Trace.WriteLine(" Button OnPaint error:" + ex.Message);
            }
        }

        /// <summary>
        /// Centres the button within rect's width and height; rect's X and Y are not used for
        /// placement. On an axis where the button is larger than rect, it is shrunk to fit and
        /// placed at 0. Example: rect 20x100 and button 16x10 give Left 2 and Top 45. An empty rect
        /// is stored but moves nothing.
        /// </summary>
        public void AjustControlToCenter(Rectangle rect)
        {
            try {
                m_rect = rect;
                if (rect != Rectangle.Empty) {
                    if (this.Width > rect.Width) {
                        this.Width = rect.Width;
                        this.Left = 0;
                    }
                    else {
                        this.Left = (rect.Width - this.Width) / 2;
                    }
                    if (this.Height > rect.Height) {
                        this.Top = 0;
                        this.Height = rect.Height;
                    }
                    else {
                        this.Top = (rect.Height - this.Height) / 2;
                    }
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("AjustControlToCenter error: " + ex.Message);
            }
        }

        /// <summary>
        /// Like the Rectangle overload, but it keeps m_rect's X and Y. On the width axis, an
        /// oversized button is made 4 pixels wider than the area and moved to -2, so it overhangs
        /// each edge by 2. Example: width 6 and button width 10 give Width 10 and Left -2.
        /// </summary>
        public void AjustControlToCenter(int width, int height)
        {
            try {
                m_rect.Width = width;
                m_rect.Height = height;
                if (m_rect != Rectangle.Empty) {
                    if (this.Width > m_rect.Width) {
                        this.Width = m_rect.Width+4;
                        this.Left = -2;
                    }
                    else {
                        this.Left = (m_rect.Width - this.Width) / 2;
                    }
                    if (this.Height > m_rect.Height) {
                        this.Top = 0;
                        this.Height = height;
                    }
                    else {
                        this.Top = (m_rect.Height - this.Height) / 2;
                    }
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("AjustControlToCenter error: " + ex.Message);
            }
        }

        private void SplitterButton_Click(object sender, EventArgs e)
        {
            try {
                // The state flips before the message is built, so the handler receives the new
                // state, where true means collapsed.
                m_bCollaps = !m_bCollaps;
                ChangeImag(m_bCollaps, false);
                if (m_parent != null) {
                    Dictionary<string, object> Dict = new Dictionary<string, object>();
                    // The key is the enum name as a string; SplitterControl.OnMessageSend matches
                    // the same string and casts the value to bool.
                    Dict.Add(utility.EVENT_TYPE.SPLITTER_BT_CLICK.ToString(), m_bCollaps);
                    utility.MsgEventArgs msgEvent = new ImageEditor.PropCategory.utility.MsgEventArgs(Dict);
                    m_parent(this, msgEvent);
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("SplitterButton_Click error: " + ex.Message);
            }
        }

        /// <summary>
        /// Hover messages carry a null value; SplitterControl.OnMessageSend has no case for these
        /// keys.
        /// </summary>
        private void SplitterButton_MouseEnter(object sender, EventArgs e)
        {
            if (m_parent != null) {
                Dictionary<string, object> Dict = new Dictionary<string, object>();
                Dict.Add(utility.EVENT_TYPE.SPLITTER_BT_MENTER.ToString(), null);
                utility.MsgEventArgs msgEvent = new ImageEditor.PropCategory.utility.MsgEventArgs(Dict);
                m_parent(this, msgEvent);
            }
        }

        private void SplitterButton_MouseLeave(object sender, EventArgs e)
        {
            if (m_parent != null) {
                Dictionary<string, object> Dict = new Dictionary<string, object>();
                Dict.Add(utility.EVENT_TYPE.SPLITTER_BT_MLEAVE.ToString(), null);
                utility.MsgEventArgs msgEvent = new ImageEditor.PropCategory.utility.MsgEventArgs(Dict);
                m_parent(this, msgEvent);
            }
        }
    }

    /// <summary>
    /// Read by SplitterButton to choose its image pair and by SplitterControl to choose which pane
    /// collapses.
    /// </summary>
    public enum Toword
    {
        LEFT,
        RIGHT,
        TOP,
        BUTTOM,
    }

    /// <summary>
    /// The comparison kinds stored by the settings classes in PropCategory.
    /// </summary>
    public enum constrait
    {
        EQUAL,
        GREATE,
        LOWER,
        GREATEQUAL,
        LOWEREQUAL,
        NOTEQUAL,
    }


}

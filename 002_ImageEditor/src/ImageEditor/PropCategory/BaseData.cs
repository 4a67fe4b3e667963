/*
 * Plain data holders with defaults: a percentage, a file-size value with one comparison, and width
 * and height values that each carry their own comparison. No setter checks its range, so zero,
 * negative or any other int is stored unchanged. The comparison type is the constrait enum
 * declared beside SplitterButton.
 */
namespace ImageEditor.PropCategory
{
    class BaseData
    {
        public BaseData()
        { }
    }

    public class CBaseOnPercent
    {
        /// <summary>
        /// Starts at 100; the setter stores any int as given.
        /// </summary>
        private int                 m_percent = 100;

        public CBaseOnPercent()
        {

        }

        public int Percent {
            get{
                return m_percent;
            }
            set {
                m_percent = value;
            }
        }
    }

    public class CBaseOnFileSize
    {
        /// <summary>
        /// The default rule is LOWER with a value of 1024.
        /// </summary>
        private constrait           m_Constrait = constrait.LOWER;
        private int                 m_value = 1024;

        public CBaseOnFileSize()
        {

        }

        public constrait curConstrait {
            get {
                return m_Constrait;
            }
            set
            {
                m_Constrait = value;
            }
        }
        public int FileSize {
            get {
                return m_value;
            }
            set{
                m_value = value;
            }
        }
    }

    public class CBaseOnImageSize
    {
        /// <summary>
        /// Width defaults to LOWER 1024 and height to LOWEREQUAL 1024, so the two bounds start with
        /// different comparisons.
        /// </summary>
        private constrait           m_wConstrait = constrait.LOWER;
        private int                 m_width = 1024;
        private constrait           m_hConstrait = constrait.LOWEREQUAL;
        private int                 m_height = 1024;

        public CBaseOnImageSize()
        {

        }

        public constrait wConstrait {
            get {
                return m_wConstrait;
            }
            set {
                m_wConstrait = value;
            }
        }

        public int width {
            get {
                return m_width;
            }
            set {
                m_width = value;
            }
        }

        public constrait hConstrait {
            get {
                return m_hConstrait;
            }
            set {
                m_hConstrait = value;
            }
        }        
        public int height {
            get {
                return m_height;
            }
            set {
                m_height = value;
            }
        }
    }
}

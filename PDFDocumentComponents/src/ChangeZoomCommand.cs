/*
 * Keeps a presenter's document zoom in step with a fixed list of ten percentages (10 to 500) plus
 * a free zoom for values outside that list. m_anotherZoom holds a free zoom as a fraction (1.25
 * for 125%) or -1 when the zoom comes from the list, and m_oldIndex and m_newIndex index m_zooms,
 * starting at 4 (100%). Setting Zoom stores a free value for one Execute, which applies it and
 * snaps both indexes to the surrounding band; otherwise Execute applies m_zooms[m_newIndex]. The
 * DocumentPresenter setter pushes the command's zoom onto a newly attached document, while
 * checkCheckState pulls a changed document zoom back into the indexes.
 */
namespace PDFDocumentComponents
{
    public class ChangeZoomCommand : Command
    {
        #region Constructors

        public ChangeZoomCommand()
            : base()
        {
            initArray();
        }

        #endregion Constructors

        #region Static Methods

        /// <summary>
        /// Returns one shared instance, created on the first call.
        /// </summary>
        public static ChangeZoomCommand Instance()
        {
            if (null == s_instence)
                s_instence = new ChangeZoomCommand();

            return s_instence;
        }

        #endregion Static Methods

        #region Override Properties

        public object AnotherValue
        {
            get
            {
                // A cached free-zoom label wins; otherwise the document's LogZoom is shown as a
                // percentage, e.g. 1.5 gives "150%", which needs a presenter with a document.
                if (null != m_anotherValue) return m_anotherValue;

                float zoom = m_docPresenter.Document.LogZoom * 100;
                string str = zoom.ToString() + "%";

                return str;
            }
        }
        public DocumentPresenter DocumentPresenter
        {
            protected get
            {
                return m_docPresenter;
            }
            set
            {
                m_docPresenter = value;

                if (m_docPresenter == null) return;
                if (m_docPresenter.Document == null) return;

                float zoom = m_docPresenter.Document.LogZoom;
                // List entries are percentages while LogZoom and m_anotherZoom are fractions,
                // hence the ×100 on one side only; for example, index 4 (100) against a LogZoom of
                // 0.5 differs, and with m_anotherZoom at -1 the document is set to 1.0.
                if (!(m_zooms[m_oldIndex] == zoom * 100) && !(m_anotherZoom == zoom))
                {
                    if (m_anotherZoom < 0)
                    {
                        m_docPresenter.Document.LogZoom = m_zooms[m_oldIndex] / 100f;
                    }
                    else
                    {
                        m_docPresenter.Document.LogZoom = m_anotherZoom;
                    }

                    // Pages are reprocessed only when this setter actually changed the document's
                    // zoom.
                    m_docPresenter.ProcessPages();
                }
            }
        }
        #endregion Properties

        #region Properties
        public float Zoom
        {
            set
            {
                if (m_anotherZoom == value) return;

                // The percentage is stored as a fraction (125 becomes 1.25) before
                // indexCalculation looks for an exact list entry.
                m_anotherZoom = value / 100;
                indexCalculation();

                // Makes the next Execute take the free-zoom path once.
                m_onceExecuted = true;
            }
        }
        public int OldIndex
        {
            get
            {
                return m_oldIndex;
            }
        }
        public int NewIndex
        {
            get
            {
                return m_newIndex;
            }
            set
            {
                // Out-of-range indexes are silently ignored.
                if (value >= 0 && value < m_zooms.Length)
                {
                    m_newIndex = value;
                }
            }
        }
        #endregion Properties

        #region Interface Commands Methods

        public override int GetOldIndex()
        {
            // Reports -1 when a free zoom is active and differs from the list entry at m_oldIndex;
            // for example, 1.3 against index 5 (125) gives 130 ≠ 125, so no list entry matches.
            if ((m_anotherZoom > 0) && (-1 != m_oldIndex) && (m_zooms[m_oldIndex] != m_anotherZoom * 100))
                return -1;

            return m_oldIndex;
        }

        public override void SetNewIndex(int index)
        {
            // Unlike the NewIndex setter, this stores the index without a range check.
            m_newIndex = index;
        }

        #endregion Interface Commands Methods

        #region Inherited Methods

        public override void Execute(bool addToHistory)
        {
            if (!canContinue()) return;

            if (m_onceExecuted)
            {
                m_onceExecuted = false;
                m_docPresenter.Document.LogZoom = m_anotherZoom;

                m_docPresenter.ProcessPages();

                // Both indexes snap to the band holding the free zoom, e.g. 130% falls in (125,
                // 150] and gives index 6.
                m_newIndex = m_oldIndex = getZoomIndex(m_anotherZoom * 100);
                raiseEventIndexChanged();
                return;
            }

            // Runs when a different entry is picked, or when the current zoom lies between entries
            // so that re-picking the same entry snaps back; a -1 index skips it.
            if (m_newIndex >= 0 && (m_oldIndex != m_newIndex || m_betweenIndexes))
            {
                float zoom = m_zooms[m_newIndex];
                m_docPresenter.Document.LogZoom = zoom / 100;

                m_docPresenter.ProcessPages();

                // -1 marks the zoom as coming from the list again.
                m_anotherZoom = -1;
                m_betweenIndexes = false;
                m_oldIndex = m_newIndex;
                raiseEventIndexChanged();
            }
        }

        protected override void checkEnableState()
        {
            Enabled = null != m_docPresenter && null != m_docPresenter.Document;
        }

        protected override void checkCheckState()
        {
            // The dereferences below rely on Enabled, which is only true when both the presenter
            // and its document exist.
            if (!Enabled) return;

            float zoom = m_docPresenter.Document.LogZoom;
            if (m_zooms[m_oldIndex] != zoom * 100 && m_anotherZoom != zoom)
            {
                // A document zoom that equals a list entry selects it (0.75 gives index 3);
                // otherwise it becomes the free zoom with a label (0.8 gives "80%" and index -1).
                int index = getIndexZoom(zoom * 100);
                if (-1 != index)
                {
                    NewIndex = index;
                }
                else
                {
                    m_anotherZoom = zoom;
                    indexCalculation();
                }

                raiseEventIndexChanged();
            }
        }

        #endregion Inherited Methods

        #region Help Functions

        private void initArray()
        {
            // Builds display labels such as "10%" through "500%", in list order.
            m_array = new string[m_zooms.Length];

            for (int i = 0; i < m_zooms.Length; i++)
                m_array[i] = m_zooms[i].ToString() + '%';
        }

        private void indexCalculation()
        {
            // An exact match clears m_betweenIndexes; no match sets it and caches the label;
            // either way m_newIndex becomes the match or -1.
            int index = getIndexZoom(m_anotherZoom * 100);

            if (-1 == index)
            {
                m_betweenIndexes = true;
                m_anotherValue = (m_anotherZoom * 100).ToString() + "%";
            }
            else
            {
                m_betweenIndexes = false;
            }

            m_newIndex = index;
        }

        private int getZoomIndex(float zoom)
        {
            // Bands include their upper bound, so 400 gives 8 while 450 gives 9; a zoom of 0 or
            // below also falls through to 9.
            if (zoom > 0 && zoom <= 10)
            {
                return 0;
            }
            else if (zoom > 10 && zoom <= 25)
            {
                return 1;
            }
            else if (zoom > 25 && zoom <= 50)
            {
                return 2;
            }
            else if (zoom > 50 && zoom <= 75)
            {
                return 3;
            }
            else if (zoom > 75 && zoom <= 100)
            {
                return 4;
            }
            else if (zoom > 100 && zoom <= 125)
            {
                return 5;
            }
            else if (zoom > 125 && zoom <= 150)
            {
                return 6;
            }
            else if (zoom > 150 && zoom <= 200)
            {
                return 7;
            }
            else if (zoom > 200 && zoom <= 400)
            {
                return 8;
            }
            else
            {
                return 9;
            }
        }

        private int getIndexZoom(float zoom)
        {
            // A percentage with a fractional part, e.g. 12.5, never matches and returns -1.
            float resetZoom = zoom % 1;
            if (resetZoom != 0)
                return -1;

            for (int i = 0; i < m_zooms.Length; i++)
            {
                if (m_zooms[i] == zoom)
                    return i;
            }

            return -1;
        }

        #endregion Help Functions

        #region Instence

        private static ChangeZoomCommand s_instence;

        bool m_onceExecuted;
        int m_oldIndex = 4;
        int m_newIndex = 4;
        float m_anotherZoom = -1;

        /// <summary>
        /// Ascending order and a length of ten are assumed by the hard-coded bands in getZoomIndex.
        /// </summary>
        int[] m_zooms = new int[] { 10, 25, 50, 75, 100, 125, 150, 200, 400, 500 };

        #endregion Instence
    }
}

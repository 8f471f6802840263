/*
 * Zoom command that maps a fixed list of zoom percentages to step indexes and applies the chosen
 * step to a GraphicsDocument's LogZoom, then reprocesses its pages. A control picks a step with
 * NewIndex or SetNewIndex before calling Execute, or passes a free percentage to Execute(int),
 * which records the nearest step at or above it and marks the zoom as between steps. The command
 * listens to LogZoomChanged to remember the last zoom. When a new document is assigned it carries
 * that zoom over, so zoom survives switching documents.
 */
namespace PDFMaker
{
    using System;
    using PDFDocumentComponents;

    class ChangeZoomCommand : Command
    {
        private GraphicsDocument m_document;
        /// <summary>
        /// Last LogZoom factor seen through LogZoomChanged, for example 1.5 for 150%. A value of -1
        /// means none has been seen, so GetOldIndex trusts m_oldIndex alone.
        /// </summary>
        private float m_zoom = -1;
        /// <summary>
        /// Index 4 is the 100 entry, so the command starts out assuming 100% zoom.
        /// </summary>
        private int m_oldIndex = 4;
        private int m_newIndex = 4;
        /// <summary>
        /// True after a free percentage was applied. It lets Execute reapply a step even when the
        /// step index equals m_oldIndex.
        /// </summary>
        private bool m_betweenIndexes = false;
        /// <summary>
        /// Steps in ascending percent. Index i here matches the label at index i built by
        /// populateArray.
        /// </summary>
        private int[] m_zoomArray = new int[] 
        { 
            10,25,50,75,100,125,150,200,400
        };


        public ChangeZoomCommand()
            : base()
        {
            // The labels are built before anything reads them. populateArray only needs
            // m_zoomArray, which the field initializer has already set.
            populateArray();
            checkEnableState();
        }

        public GraphicsDocument Document
        {
            get
            {
                return m_document;
            }
            set
            {
                // There is no same-object check, so reassigning the current document detaches and
                // reattaches the handlers and never doubles them.
                if (null != m_document)
                {
                    m_document.LogZoomChanged -= new EventHandler(m_document_LogZoomChanged);
                    m_document.PageCountChanged -= new EventHandler(m_document_PageCountChanged);
                }

                m_document = value;

                if (null != m_document)
                {
                    // Carries the last seen zoom to the new document. For example, 2.0 from the
                    // previous document is applied and the pages reprocessed unless the new
                    // document is already at 2.0.
                    if (m_zoom > 0 && m_zoom != m_document.LogZoom)
                    {
                        m_document.LogZoom = m_zoom;
                        m_document.ProcessPages();
                    }

                    m_document.PageCountChanged += new EventHandler(m_document_PageCountChanged);
                    m_document.LogZoomChanged += new EventHandler(m_document_LogZoomChanged);
                }

                checkEnableState();
            }
        }

        public bool BetweenIndexes
        {
            get
            {
                return m_betweenIndexes;
            }
            set
            {
                m_betweenIndexes = value;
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
                // Out-of-range values are ignored silently, leaving the previous index in place.
                if (0 <= value && value < m_zoomArray.Length)
                {
                    m_newIndex = value;
                }
            }
        }

        public override int GetOldIndex()
        {
            int oldIndex;
            // Once a zoom has been seen, the stored step counts only if its percent equals the
            // actual zoom. For example, after Execute(130) m_oldIndex is 6 but 150 does not equal
            // 130, so -1 is returned and no step is shown as selected.
            if (m_zoom > 0)
            {
                int zoom = (int)(m_zoom * 100);
                if (m_oldIndex < m_zoomArray.Length && m_zoomArray[m_oldIndex] == zoom)
                    oldIndex = m_oldIndex;
                else
                    oldIndex = -1;
            }
            else
                oldIndex = m_oldIndex;

            return oldIndex;
        }

        public override void SetNewIndex(int index)
        {
            // Unlike the NewIndex setter this stores the index without a range check. Execute then
            // skips any index at or past the array length.
            m_newIndex = index;
        }

        /// <summary>
        /// Maps a free zoom percentage to the first step at or above it, e.g. 130 gives 6 (150%).
        /// Values of 10 or less give 0; values above 400 give 9, one past the last step, which
        /// IncreaseZoomCommand takes as the top and GetOldIndex reports as -1.
        /// </summary>
        private int FindOldIndex(int zoom)
        {
            if (zoom <= 10)
            {
                return 0;
            }
            else if (10 < zoom && zoom <= 25)
            {
                return 1;
            }
            else if (25 < zoom && zoom <= 50)
            {
                return 2;
            }
            else if (50 < zoom && zoom <= 75)
            {
                return 3;
            }
            else if (75 < zoom && zoom <= 100)
            {
                return 4;
            }
            else if (100 < zoom && zoom <= 125)
            {
                return 5;
            }
            else if (125 < zoom && zoom <= 150)
            {
                return 6;
            }
            else if (150 < zoom && zoom <= 200)
            {
                return 7;
            }
            else if (200 < zoom && zoom <= 400)
            {
                return 8;
            }
            return 9;
        }

        public override void Execute(bool addToHistory)
        {
            // Runs only for an in-range step that differs from the current one, or for any step
            // after a free zoom. For example, after Execute(130) picking 150% (index 6) still
            // applies although m_oldIndex is already 6.
            if (m_newIndex < m_zoomArray.Length && (m_oldIndex != m_newIndex ||
                m_betweenIndexes))
            {
                float zoom = m_zoomArray[m_newIndex];
                // Percent becomes a factor: step 7 gives 200 / 100 = 2.0.
                Document.LogZoom = zoom / 100.0f;
                Document.ProcessPages();
                // m_oldIndex is updated before the index-changed event, so handlers that read
                // OldIndex see the new step.
                m_oldIndex = m_newIndex;
                raiseEventIndexChanged();
                m_betweenIndexes = false;
            }
        }

        public void Execute(int zoom)
        {
            float zoomFloat = zoom;
            // A free percentage is converted the same way, for example 130 becomes a factor of
            // 1.3.
            zoomFloat /= 100.0f;
            Document.LogZoom = zoomFloat;
            Document.ProcessPages();
            // Above 400 the index is 9, past the last step; see FindOldIndex.
            m_oldIndex = FindOldIndex(zoom);
            m_newIndex = m_oldIndex;
            // Marks the zoom as off the step list, so the next Execute applies a step even if its
            // index matches.
            m_betweenIndexes = true;
        }

        public override void UnExecute()
        {
        }


        public override bool Reversible()
        {
            return false;
        }


        protected override void checkEnableState()
        {
            if (null == m_document)
            {
                Enabled = false;
            }
            else
                Enabled = true;
        }


        private void m_document_PageCountChanged(object sender, EventArgs e)
        {
            checkEnableState();
        }

        private void m_document_LogZoomChanged(object sender, EventArgs e)
        {
            checkEnableState();
            // Every document zoom change is remembered here. GetOldIndex compares against it and
            // the Document setter reapplies it.
            m_zoom = (sender as GraphicsDocument).LogZoom;
        }

        private void populateArray()
        {
            string[] zooms = new string[m_zoomArray.Length];
            for (int i = 0; i < m_zoomArray.Length; i++)
            {
                // Builds labels such as "10%" and "400%" in the same order as m_zoomArray.
                zooms[i] = string.Concat(m_zoomArray[i].ToString(),
                                '%');
            }

            m_array = zooms;
        }

    }
}

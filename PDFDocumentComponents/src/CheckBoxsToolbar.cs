/*
 * Toolbar for a selection of elements whose bodies are all CheckBoxBase, built on the multi-shape
 * toolbar. It checks the element types when the list is assigned, and it appends a separator, a
 * stroke toggle and fill, stroke and font colour buttons to the base toolbar. Instance keeps one
 * shared toolbar.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    public class CheckBoxsToolbar : ShapesToolbar
    {
        #region Constructors
        public CheckBoxsToolbar(MainAppPresenter appPresenter)
            : base(appPresenter)
        {
        }

        #endregion Constructors

        #region Static Methods

        public static UIElementsToolbar Instance(MainAppPresenter appPresenter)
        {
            // Created on the first call; appPresenter is ignored afterwards.
            if (null == s_instence)
                s_instence = new CheckBoxsToolbar(appPresenter);

            return s_instence;
        }

        #endregion Static Methods

        #region Override Properties

        public override List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }
            set
            {
                // Null and empty lists pass; one element with another body type among several
                // makes the whole assignment throw ArgumentException.
                if (null != value)
                {
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is CheckBoxBase)) throw new ArgumentException("not valid type");
                    }
                }
                base.UIElements = value;
            }
        }

        #endregion Override Properties

        #region Inherited Methods

        protected override ToolStripItem[] specialCreate()
        {
            // Array order is the button order after the separator; all buttons come from base
            // helpers.
            return new ToolStripItem[]
            {
                createToolStripSeparator(),
                createIsStrokeToolStripButton(), 
                
                createFillColorToolStripButton(),
                createStrokeColorToolStripButton(),
                createFontColorToolStripButton()
            };
        }

        #endregion Inherited Methods

        /// <summary>
        /// Single shared instance returned by Instance.
        /// </summary>
        static CheckBoxsToolbar s_instence;
    }
}

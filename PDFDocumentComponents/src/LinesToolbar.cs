/*
 * A toolbar for a selection of several line elements, built on the multi-shape toolbar. It
 * requires every element to be a straight or freehand line and is shared as one instance created
 * on first use. It adds stroke color, dash style and line width controls, after a separator in the
 * normal layout.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class LinesToolbar : ShapesToolbar
	{
		static LinesToolbar m_instance;

		#region Constructor
		public LinesToolbar(MainAppPresenter appPresenter)
			: base(appPresenter)
		{
		}
		#endregion

		#region Parameters
		public override System.Collections.Generic.List<UIElement> UIElements
		{
			get
			{
				return base.UIElements;
			}
			set
			{
				if (value != null)
				{
					// Every element is checked, and a single non-line body throws for the whole
					// list; a null list is passed on.
					for (int i = 0; i < value.Count; i++)
					{
						if (!(value[i].Body is LineBase) &&
						    !(value[i].Body is FreehandLineBase))
						{
							throw new System.ArgumentException("not valid type");
						}
					}
				}

				base.UIElements = value;
			}
		}
		#endregion

		#region Override methods of the base class
		public static new UIElementsToolbar Instance(MainAppPresenter appPresenter)
		{
			// Creates the shared toolbar on the first call; later calls return it and ignore
			// appPresenter.
			if (m_instance == null)
			{
				m_instance = new LinesToolbar(appPresenter);
			}
			return m_instance;
		}

		// Special items for editing line.
		protected override ToolStripItem[] specialCreate()
		{
			return new ToolStripItem[]
				{
					createToolStripSeparator(),
					createStrokeColorToolStripButton(),
					createDashStyleToolStripComboBox(),
					createLineWidthToolStripComboBox()
				};
		}

		protected override ToolStripItem[] specialCreateForFiller()
		{
			// This is the same control set as specialCreate but without the leading separator.
			return new ToolStripItem[]
				{
					createStrokeColorToolStripButton(),
					createDashStyleToolStripComboBox(),
					createLineWidthToolStripComboBox()
				};
		}
		#endregion
	}
}

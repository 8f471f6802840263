/*
 * A context menu for a selection of several line elements, built on the multi-shape menu. It
 * checks that every element is a straight or freehand line and is shared as one instance created
 * on first use. It adds a Color submenu with stroke color and line width items, after a separator
 * in the normal layout.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
	public class LinesContextMenu : ShapesContextMenu
	{
		static LinesContextMenu m_instance;

		#region Constructor
		public LinesContextMenu(MainAppPresenter appPresenter)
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
					// One non-line element anywhere rejects the whole list before the base sees
					// it; null passes through.
					for (int i = 0; i < value.Count; i++)
					{
						if (!(value[i].Body is LineBase) && !(value[i].Body is FreehandLineBase))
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
		public static new UIElementsContextMenu Instance(MainAppPresenter appPresenter)
		{
			// The first call creates the shared menu; later calls return it and ignore their
			// argument.
			if (m_instance == null)
			{
				m_instance = new LinesContextMenu(appPresenter);
			}
			return m_instance;
		}

		// Special items for editing line.
		protected override ToolStripItem[] specialCreate()
		{
			return new ToolStripItem[]
				{
					createToolStripSeparator(),
					createElementToolStripMenuItem()
				};
		}

		protected override ToolStripItem[] specialCreateForFiller()
		{
			// The filler layout drops the separator and keeps only the Color submenu.
			return new ToolStripItem[]
				{
					createElementToolStripMenuItem()
				};
		}
		#endregion

		// Create item for editing color and line thickness of the shape.
		MyToolStripMenuItem createElementToolStripMenuItem()
		{
			MyToolStripMenuItem elementLineToolStripMenuItem = new MyToolStripMenuItem();

			elementLineToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
				{ 
					createStrokeColorToolStripMenuItem(), 
					createLineWidthToolStripMenuItem()
				});

			elementLineToolStripMenuItem.Text = Resource.COLOR;

			return elementLineToolStripMenuItem;
		}
	}
}

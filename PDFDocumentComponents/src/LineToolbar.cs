/*
 * A toolbar for one line or freehand line element, built on the shape toolbar. It accepts only
 * those body types, is shared as one instance created on first use, and adds stroke color, dash
 * style and line width controls. The normal layout puts a separator before them and the filler
 * layout leaves it out.
 */
using System;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class LineToolbar : ShapeToolbar
	{
		static LineToolbar m_instance;

		#region Constructor
		public LineToolbar(MainAppPresenter appPresenter)
			: base(appPresenter)
		{
		}
		#endregion

		#region Parameters
		public override UIElement UIElement
		{
			get
			{
				return base.UIElement;
			}
			set
			{
				// Null is allowed; any other body type throws before the base stores it.
				if ((value != null) && !(value.Body is LineBase) &&
					!(value.Body is FreehandLineBase))
				{
					throw new System.ArgumentException("not valid type");
				}

				base.UIElement = value;
			}
		}
		#endregion

		#region Override methods of the base class
		/// <summary>
		/// Returns the one shared toolbar, creating it on the first call; later appPresenter
		/// arguments are ignored.
		/// </summary>
		public static new UIElementToolbar Instance(MainAppPresenter appPresenter)
		{
			if (m_instance == null)
			{
				m_instance = new LineToolbar(appPresenter);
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

/*
 * Provides the toolbar for a selection of size arrows and rejects any list containing an element
 * whose body is not a SizeArrowBase. Besides the stroke colour, dash style and line width
 * controls, it adds one rotate button, whose command receives the presenter and the arrow list on
 * each Update.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class SizeArrowsToolbar :
		ShapesToolbar
	{
		private static SizeArrowsToolbar instance;

		private ChangeRotationSizeArrowsCommand cmdRotation;


		public SizeArrowsToolbar(MainAppPresenter appPresenter)
			: base(appPresenter) { }

		public override List<UIElement> UIElements
		{
			get
			{
				return base.UIElements;
			}
			set
			{
				if (value != null)
				{
					for (int i = 0; i < value.Count; i++)
					{
						// A single bad element throws before the base setter runs, leaving the
						// current list in place.
						if (!(value[i].Body is SizeArrowBase))
						{
							throw new System.ArgumentException("not valid type");
						}
					}
				}
				base.UIElements = value;
			}
		}

		/// <summary>
		/// Lazily created shared toolbar; only the first call's appPresenter is used.
		/// </summary>
		public static UIElementsToolbar Instance(MainAppPresenter appPresenter)
		{
			if (instance == null)
			{
				instance = new SizeArrowsToolbar(appPresenter);
			}
			return instance;
		}

		public override void Update()
		{
			// Nothing to update until m_items holds the toolbar items. The base update runs before
			// the rotation command is refreshed.
			if (m_items == null) { return; }

			base.Update();
			upDateDocumentPresenter();
			upDateShapes();
		}

		protected override void createCommand()
		{
			base.createCommand();
			cmdRotation = new ChangeRotationSizeArrowsCommand();
		}
		protected override System.Windows.Forms.ToolStripItem[] specialCreate()
		{
			return new System.Windows.Forms.ToolStripItem[] {
				createToolStripSeparator(),
				createStrokeColorToolStripButton(),
				createDashStyleToolStripComboBox(),
				createLineWidthToolStripComboBox(),
				createToolStripSeparator(),
				createRotationToolStripButton()
			};
		}
		private void upDateDocumentPresenter()
		{
			cmdRotation.DocumentPresenter = m_docPresenter;
		}
		private void upDateShapes()
		{
			cmdRotation.SArrows = m_elements;
		}

		private MyToolStripButton createRotationToolStripButton()
		{
			MyToolStripButton toolBlock = createMyToolStripButton(Properties.Resource.ROTATE, "rotate_cw.png", cmdRotation);
			return toolBlock;
		}
	}
}

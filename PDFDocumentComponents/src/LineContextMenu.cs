/*
 * Builds the right-click menu for a single straight or freehand line. To the base shape menu it
 * adds a Color submenu and make-horizontal and make-vertical commands. Instance shares one menu.
 * createCommand makes the two orientation commands. Update, once the items exist, gives those
 * commands the current document presenter and element. A freehand line gives them a null shape.
 */
using System;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
	public class LineContextMenu : ShapeContextMenu
	{
		private static LineContextMenu m_instance;

		MakeLineOrtogonalCommand m_makeLineHorizontalCommand, m_makeLineVerticalCommand;

		#region Constructor
		public LineContextMenu(MainAppPresenter appPresenter)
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
				// Null is allowed and clears the element; any body other than LineBase or
				// FreehandLineBase throws before the base stores it.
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
		/// Creates the shared menu on the first call; later calls return it and ignore their
		/// appPresenter argument.
		/// </summary>
		public static new UIElementContextMenu Instance(MainAppPresenter appPresenter)
		{
			if (m_instance == null)
			{
				m_instance = new LineContextMenu(appPresenter);
			}
			return m_instance;
		}

		public override void Update()
		{
			if (m_items == null)
			{// At this moment do not need to update menu items as it is isn't.
				return;
			}

			base.Update();

			// Runs after base.Update, then pushes m_docPresenter and m_element into the two
			// orientation commands.
			checkingElementInCommand();
			checkUIElementDropDownItem();
		}

		protected override void createCommand()
		{
			base.createCommand();

			// Both items use the same command class and differ only in the orientation passed in.
			m_makeLineHorizontalCommand = new MakeLineOrtogonalCommand(LineOrtogonalType.Horizontal);
			m_makeLineVerticalCommand = new MakeLineOrtogonalCommand(LineOrtogonalType.Vertical);
		}

		// Special items for editing line.
		protected override ToolStripItem[] specialCreate()
		{
			// Items appear in this order: separator, Color submenu, make horizontal, make
			// vertical.
			return new ToolStripItem[]
				{
					createToolStripSeparator(),
					createElementToolStripMenuItem(),
					createMakeLineHorizontalToolStripMenuItem(),
					createMakeLineVerticalToolStripMenuItem()
				};
		}

		protected override ToolStripItem[] specialCreateForFiller()
		{
			// The filler layout carries only the Color submenu, without the orientation commands.
			return new ToolStripItem[]
				{
					createElementToolStripMenuItem()
				};
		}
		#endregion

		// Create item for editing color and line thickness of the shape.
		MyToolStripMenuItem createElementToolStripMenuItem()
		{
			MyToolStripMenuItem elementToolStripMenuItem = new MyToolStripMenuItem();

			// Stroke color and line width are grouped under one entry with the COLOR resource
			// text.
			elementToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
				{ 
					createStrokeColorToolStripMenuItem(), 
					createLineWidthToolStripMenuItem()
				});

			elementToolStripMenuItem.Text = Resource.COLOR;

			return elementToolStripMenuItem;
		}

		protected MyToolStripMenuItem createMakeLineHorizontalToolStripMenuItem()
		{
			MyToolStripMenuItem makeLineHorizontalToolStripMenuItem = createMyToolStripMenuItem(
				Resource.MAKELINEHORIZONTAL, m_makeLineHorizontalCommand);

			return makeLineHorizontalToolStripMenuItem;
		}

		protected MyToolStripMenuItem createMakeLineVerticalToolStripMenuItem()
		{
			MyToolStripMenuItem makeLineVerticalToolStripMenuItem = createMyToolStripMenuItem(
				Resource.MAKELINEVERTICAL, m_makeLineVerticalCommand);

			return makeLineVerticalToolStripMenuItem;
		}

		private void checkingElementInCommand()
		{
			m_makeLineHorizontalCommand.DocumentPresenter = m_docPresenter;
			m_makeLineVerticalCommand.DocumentPresenter = m_docPresenter;
		}

		private void checkUIElementDropDownItem()
		{
			// Freehand lines clear the shape in the horizontal and vertical commands,
			// since those commands are not set up for them.
			if ((m_element == null) || !(m_element.Body is FreehandLineBase))
			{
				// A null element also passes through here as a null shape.
				m_makeLineHorizontalCommand.Shape = m_element;
				m_makeLineVerticalCommand.Shape = m_element;
			}
			else
			{
				m_makeLineHorizontalCommand.Shape = null;
				m_makeLineVerticalCommand.Shape = null;
			}
		}
	}
}

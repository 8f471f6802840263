namespace PDFDocumentComponents
{
	/// <summary>
	/// Class that represents uielement toolbar for rectangle shape
	/// </summary>
	public class RectangleToolbar : ShapeToolbar
	{
		/// <summary>
		/// Instance of RectangleToolbar class
		/// </summary>
		private static RectangleToolbar m_rectangleInstance;

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="appPresenter">main app presenter</param>
		public RectangleToolbar(MainAppPresenter appPresenter) : base(appPresenter) { }

		/// <summary>
		/// UIElement
		/// </summary>
		/// <exception cref="System.ArgumentException">Exception is thrown if UIElement has invalid body</exception>
		public override UIElement UIElement
		{
			get
			{
				return base.UIElement;
			}

			set
			{
				// Only bodies that are RectangleBase or PolygonBase are accepted. Null passes the
				// check, so the toolbar can be detached from any element.
				if (value != null && !(value.Body as RectangleBase != null || value.Body as PolygonBase != null))
				{
					throw new System.ArgumentException("not valid type");
				}
				base.UIElement = value;
			}
		}

		/// <summary>
		/// Returns an instance of RectangleToolbar
		/// </summary>
		/// <param name="appPresenter">main app presenter</param>
		/// <returns></returns>
		public static UIElementToolbar Instance(MainAppPresenter appPresenter)
		{
			// The first call creates the shared toolbar. The presenter passed on any later call is
			// ignored.
			if(m_rectangleInstance == null)
			{
				m_rectangleInstance = new RectangleToolbar(appPresenter);
			}
			return m_rectangleInstance;
		}

		/// <summary>
		/// Returns toolstripitems
		/// </summary>
		/// <returns></returns>
		protected override System.Windows.Forms.ToolStripItem[] specialCreate()
		{
			// The array size must match the seven assignments below: one separator followed by the
			// fill, stroke, dash and line width controls.
			System.Windows.Forms.ToolStripItem[] items = new System.Windows.Forms.ToolStripItem[7];
			items[0] = createToolStripSeparator();
			items[1] = createIsFillToolStripButton();
			items[2] = createIsStrokeToolStripButton();
			items[3] = createFillColorToolStripButton();
			items[4] = createStrokeColorToolStripButton();
			items[5] = createDashStyleToolStripComboBox();
			items[6] = createLineWidthToolStripComboBox();
			return items;
		}
	}
}

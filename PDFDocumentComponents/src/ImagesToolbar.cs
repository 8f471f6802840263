using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace PDFDocumentComponents
{
	/// <summary>
	/// UIElements Toolbar for several Image UIElements in Document
	/// </summary>
	public class ImagesToolbar : UIElementsToolbar
	{
		/// <summary>
		/// Singleton pattern variable.
		/// </summary>
		private static ImagesToolbar _imagesToolbar;

		/// <summary>
		/// UIElements Toolbar for several Image UIElements in Document. Use instead of constructor.
		/// </summary>
		/// <param name="appPresenter">Main Forms data.</param>
		public static UIElementsToolbar Instance(MainAppPresenter appPresenter)
		{
			if (_imagesToolbar == null)
			{
				_imagesToolbar = new ImagesToolbar(appPresenter);
			}
			return _imagesToolbar;
		}

		public ImagesToolbar(MainAppPresenter appPresenter)
			: base(appPresenter)
		{
		}

		/// <summary>
		/// Gets UIElement collection.
		/// </summary>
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
					foreach (var element in value)
					{
						ImageBase image = element.Body as ImageBase;
						if (image == null)
						{
							throw new ArgumentException("not valid type");
						}
					}
				}
				base.UIElements = value;
			}
		}

		/// <summary>
		/// Update data and structure of ImagesToolbar.
		/// </summary>
		public override void Update()
		{
			if (m_items == null)
			{
				return;
			}
			base.Update();
		}

		/// <summary>
		/// Create unique button for this.
		/// </summary>
		/// <returns></returns>
		protected override ToolStripItem[] specialCreate()
		{
		   ToolStripItem[] t = new ToolStripItem[]{
		   };
			return t;
		}

		/// <summary>
		/// Create unique button for this.
		/// </summary>
		/// <returns></returns>
		protected override ToolStripItem[] specialCreateForFiller()
		{
			ToolStripItem[] t = new ToolStripItem[]{
			};
			return t;
		}
	}
}

using System;
using System.Windows.Forms;
using PDFDocumentComponents.Properties;
using PDFDocumentComponents.Synchronized_Processes.Commands;

namespace PDFDocumentComponents
{
	/// <summary>
	/// UIElementToolbar for one Image UIElement in Document
	/// </summary>
	public class ImageToolbar : UIElementToolbar
	{
		/// <summary>
		/// Singleton pattern variable
		/// </summary>
		private static ImageToolbar m_imageToolbar;

		/// <summary>
		/// CropCommand for using in Crop button.
		/// </summary>
		private CropCommand m_cropCommand;

		/// <summary>
		/// UIElementToolbar for one Image UIElement in Document. Use instead of constructor.
		/// </summary>
		/// <param name="appPresenter"></param>
		public static UIElementToolbar Instance(MainAppPresenter appPresenter)
		{
			if (m_imageToolbar == null)
			{
				m_imageToolbar = new ImageToolbar(appPresenter);
			}
			return m_imageToolbar;
		}

		public ImageToolbar(MainAppPresenter appPresenter)
			: base(appPresenter)
		{
		}

		/// <summary>
		/// Gets and sets images UIElement.
		/// </summary>
		public override UIElement UIElement
		{
			get
			{
				return base.UIElement;
			}
			set
			{
				if (value != null)
				{
					ImageBase image = value.Body as ImageBase;
					if (image == null)
					{
						throw new ArgumentException("not valid type");
					}
				}
				base.UIElement = value;
			}
		}

		/// <summary>
		/// Update data and structure of ImageToolbar.
		/// </summary>
		public override void Update()
		{
			if (m_items == null)
			{
				return;
			}
			base.Update();
			updateCommandsDocumentPresenter();
			updateCommandsImage();
		}

		/// <summary>
		/// Create command.
		/// </summary>
		protected override void createCommand()
		{
			base.createCommand();
			m_cropCommand = new CropCommand();
		}

		/// <summary>
		/// Create ImageToolbar items.
		/// </summary>
		/// <returns></returns>
		protected override ToolStripItem[] specialCreate()
		{
			ToolStripItem[] t = new ToolStripItem[]{
				createToolStripSeparator(),
				createMyToolStripCrop(),
			};
			return t;
		}

		/// <summary>
		/// Create ImageToolbar items.
		/// </summary>
		/// <returns></returns>
		protected override ToolStripItem[] specialCreateForFiller()
		{
			ToolStripItem[] t = new ToolStripItem[]{
				createMyToolStripCrop()
			};
			return t;
		}

		/// <summary>
		/// Update document presenter for command.
		/// </summary>
		private void updateCommandsDocumentPresenter()
		{
			m_cropCommand.DocumentPresenter = m_docPresenter;
		}

		/// <summary>
		/// Update Image for comand.
		/// </summary>
		private void updateCommandsImage()
		{
			m_cropCommand.Image = m_element;
		}

		/// <summary>
		/// Crop Button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createMyToolStripCrop()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.CROP, "crop.png", m_cropCommand);
			return toolStripButton;
		}
	}
}

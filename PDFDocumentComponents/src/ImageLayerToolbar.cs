using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using PDFDocumentComponents.Properties;
using PDFDocumentComponents.Synchronized_Processes.Commands;

namespace PDFDocumentComponents
{
	/// <summary>
	/// UIElementToolbar for image layer of PDF document.
	/// </summary>
	public class ImageLayerToolbar : UIElementToolbar
	{
		/// <summary>
		/// Singleton pattern variable.
		/// </summary>
		private static ImageLayerToolbar _imageLayerToolbar;

		/// <summary>
		/// Array of items in File group.
		/// </summary>
		private ToolStripItem[] m_fileItems;

		/// <summary>
		/// Array of items in Add group.
		/// </summary>
		private ToolStripItem[] m_addItems;

		/// <summary>
		/// Array of items in Set group.
		/// </summary>
		private ToolStripItem[] m_setItems;

		/// <summary>
		/// Array of items in Zoom group. 
		/// </summary>
		private ToolStripItem[] m_zoomItems;

		/// <summary>
		/// Instance of SaveCommandBase for using in Save button.
		/// </summary>
		private SaveCommandBase m_saveCommand = null;

		/// <summary>
		/// Instance of AddNewElementCommand for using in Text button.
		/// </summary>
		private AddNewElementCommand m_addNewElementCommand = null;

		/// <summary>
		/// Say that you can to edit document.
		/// </summary>
		private bool m_allowEditDocument = true;

		/// <summary>
		/// Says that the Text command has not been executed on the first creation yet.
		/// </summary>
		private static bool firstRun = true;

		/// <summary>
		/// UIElementToolbar for image layer of PDF document. Use instead of constructor.
		/// </summary>
		/// <param name="appPresenter"></param>
		public static UIElementToolbar Instance(MainAppPresenter appPresenter)
		{
			if (_imageLayerToolbar == null)
			{
				_imageLayerToolbar = new ImageLayerToolbar(appPresenter);
			}
			return _imageLayerToolbar;
		}

		public ImageLayerToolbar(MainAppPresenter appPresenter)
			: base(appPresenter)
		{
		}

		/// <summary>
		/// Returns array of items File group.
		/// </summary>
		public ToolStripItem[] FileItems
		{
			get { return m_fileItems; }
		}

		/// <summary>
		/// Returns array of items of Add group.
		/// </summary>
		public ToolStripItem[] AddItems
		{
			get { return m_addItems; }
		}

		/// <summary>
		/// Returns array of items of Set group.
		/// </summary>
		public ToolStripItem[] SetItems
		{
			get { return m_setItems; }
		}

		/// <summary>
		/// Returns array of items of Zoom group.
		/// </summary>
		public ToolStripItem[] ZoomItems
		{
			get { return m_zoomItems; }
		}

		/// <summary>
		/// Allow you to edit document in Document Workspace.
		/// </summary>
		public bool AllowEditDocument
		{
			set
			{
				m_allowEditDocument = value;
				if (!m_allowEditDocument)
				{
					m_docPresenter = null;
					this.Update();
				}
			}
		}

		/// <summary>
		/// Update properties and Form buttons states.
		/// </summary>
		public override void Update()
		{
			if (m_created == false)
			{
				return;
			}
			m_element = findImageElement();
			updateCommandsAppPresenter();
			updateCommandsDocumentPresenter();
			updateCommandsPage();
			updateZoomComboBox();
		}

		/// <summary>
		/// Update buttons enables state.
		/// </summary>
		public override void CheckItemsStates()
		{
			checkItemState(m_fileItems);
			checkItemState(m_addItems);
			checkItemState(m_setItems);
			checkItemState(m_zoomItems);
		}

		/// <summary>
		/// Changing of Display Style of buttons.
		/// </summary>
		protected override void updateDisplayStyle()
		{
			if (m_created == false)
			{
				return;
			}
			updateDisplayStyle(FileItems);
			updateDisplayStyle(AddItems);
		}

		/// <summary>
		/// Menu buttons click event.
		/// </summary>
		/// <param name="shortcut"></param>
		protected override void clickButton(string shortcut)
		{
			clickButton(shortcut, FileItems);
			clickButton(shortcut, AddItems);
		}

		/// <summary>
		/// Create command.
		/// </summary>
		protected override void createCommand()
		{
			m_saveCommand = new SaveCommandBase(SaveCommandType.Save);
			m_addNewElementCommand = new AddNewElementCommand("Text");
			if (firstRun && m_docPresenter != null)
			{
				m_addNewElementCommand.ExecuteOnClick();
				firstRun = false;
			}
		}

		/// <summary>
		/// Create items
		/// </summary>
		protected override void create()
		{
			m_fileItems = createFileItems();
			m_addItems = createAddItems();
			m_setItems = createSetImageItems();
			m_zoomItems = createZoomItems();
			m_created = true;
		}

		/// <summary>
		/// Responding to the document change event.
		/// </summary>
		protected override void m_form_OnDocumentChanged(object sender, EventArgs e)
		{
			this.Update();
		}

		/// <summary>
		/// Update Page for commands.
		/// </summary>
		private void updateCommandsPage()
		{
			m_page = null;
			if (m_docPresenter != null)
			{
				PagePresenter pagePresenter = m_docPresenter.GetCurrentPagePresenter();
				if (pagePresenter != null)
				{
					m_page = pagePresenter.Page;
				}
			}
			GammaCommand.Instance().Page = m_page;
			RotationCommand.Instance().Page = m_page;
			RotationClockwiseCommand.Instance().Page = m_page;
			BrightnessContrastCommand.Instance().Page = m_page;
			CropImageCommand.Instance().Page = m_page;
		}

		/// <summary>
		/// Update AppPresenter for commands.
		/// </summary>
		private void updateCommandsAppPresenter()
		{
			NewEmptyCommand.Instance().AppPresenter = m_appPresenter;
			OpenCommand.Instance().AppPresenter = m_appPresenter;

			GammaCommand.Instance().AppPresenter = m_appPresenter;
			RotationCommand.Instance().AppPresenter = m_appPresenter;
			RotationClockwiseCommand.Instance().AppPresenter = m_appPresenter;
			BrightnessContrastCommand.Instance().AppPresenter = m_appPresenter;
			CropImageCommand.Instance().AppPresenter = m_appPresenter;

			m_saveCommand.AppPresenter = m_appPresenter;
		}

		/// <summary>
		/// Update DocumentPresenter for commands.
		/// </summary>
		private void updateCommandsDocumentPresenter()
		{
			NewEmptyCommand.Instance().DocumentPresenter = m_docPresenter;
			OpenCommand.Instance().DocumentPresenter = m_docPresenter;
			ChangeZoomCommand.Instance().DocumentPresenter = m_docPresenter;
			IncreaseZoomCommand.Instance().DocumentPresenter = m_docPresenter;
			IncreaseZoomCommand.Instance().ChangeZoomCommand = ChangeZoomCommand.Instance();
			DecreaseZoomCommand.Instance().DocumentPresenter = m_docPresenter;
			DecreaseZoomCommand.Instance().ChangeZoomCommand = ChangeZoomCommand.Instance();
			m_saveCommand.DocumentPresenter = m_docPresenter;

			PrintCommand.Instance().DocumentPresenter = m_docPresenter;

			m_addNewElementCommand.DocumentPresenter = m_docPresenter;

			CropImageCommand.Instance().DocumentPresenter = m_docPresenter;
			GammaCommand.Instance().DocumentPresenter = m_docPresenter;
			RotationCommand.Instance().DocumentPresenter = m_docPresenter;
			RotationClockwiseCommand.Instance().DocumentPresenter = m_docPresenter;
			BrightnessContrastCommand.Instance().DocumentPresenter = m_docPresenter;
		}

		/// <summary>
		/// Create array of items of File group.
		/// </summary>
		/// <returns></returns>
		private ToolStripItem[] createFileItems()
		{
			List<ToolStripItem> fileItems = new List<ToolStripItem>();
			fileItems.Add(createToolStripNew());
			fileItems.Add(createToolStripOpen());
			fileItems.Add(createToolStripSave());
			fileItems.Add(createToolStripPrint());
			return fileItems.ToArray();
		}

		/// <summary>
		/// Update values in Zoom ComboBox.
		/// </summary>
		private void updateZoomComboBox()
		{
		}

		/// <summary>
		/// Create array of items of Add group.
		/// </summary>
		/// <returns></returns>
		private ToolStripItem[] createAddItems()
		{
			ToolStripItem[] addItems = new ToolStripItem[]{
				createMyToolStripInsertText(),
			};
			return addItems;
		}

		/// <summary>
		/// Create array of items of Set Image group.
		/// </summary>
		/// <returns></returns>
		protected ToolStripItem[] createSetImageItems()
		{
			ToolStripItem[] setItems = new ToolStripItem[]{
				createToolStripSeparator(),
				createMyToolStripCrop(),
				createMyToolStripGamma(),
				createMyToolStripBrightnessContrast(),
				createMyToolStripRotationClockwise()
			};
			return setItems;
		}

		/// <summary>
		/// Create array of items of Zoom Group.
		/// </summary>
		/// <returns></returns>
		private ToolStripItem[] createZoomItems()
		{
			ToolStripItem[] setItems = new ToolStripItem[]{
				createToolStripSeparator(),
				createMyToolStripZoomOut(),
				createMyToolStripZoomIn(),
				createMyToolStripComboBoxForZoom(),
			};
			return setItems;
		}

		/// <summary>
		/// Crop button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createMyToolStripCrop()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.CROP, "crop.png", CropImageCommand.Instance());
			return toolStripButton;
		}

		/// <summary>
		/// Gamma button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createMyToolStripGamma()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.GAMMA, "gamma.png", GammaCommand.Instance());
			return toolStripButton;
		}

		/// <summary>
		/// BrightnessContrast button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createMyToolStripBrightnessContrast()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.BRIGHTNESSCONTRAST, "brightness.png", BrightnessContrastCommand.Instance());
			return toolStripButton;
		}

		/// <summary>
		/// Rotate button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createMyToolStripRotate()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.ROTATION_ANY_ANGLE, "rotation_any_angle.png", RotationCommand.Instance());
			return toolStripButton;
		}

		/// <summary>
		/// Rotate Clockwise button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createMyToolStripRotationClockwise()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.ROTATION_CLOCKWISE, "rotation_90_clockwise.png", RotationClockwiseCommand.Instance());
			return toolStripButton;
		}

		/// <summary>
		/// ZoomOut button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createMyToolStripZoomOut()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.ZOOMOUT, "zoom_out.png", DecreaseZoomCommand.Instance());
			return toolStripButton;
		}

		/// <summary>
		/// ZoomIn button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createMyToolStripZoomIn()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.ZOOMIN, "zoom_in.png", IncreaseZoomCommand.Instance());
			return toolStripButton;
		}

		/// <summary>
		/// Zoom ComboBox.
		/// </summary>
		/// <returns></returns>
		private MyToolStripComboBox createMyToolStripComboBoxForZoom()
		{
			MyToolStripComboBoxForZoom toolStripComboBox = createMyToolStripComboBoxForZoom(Resource.ZOOM, ChangeZoomCommand.Instance());
			return toolStripComboBox;
		}

		/// <summary>
		/// New button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createToolStripNew()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.EMPTYDOC, "new_empty.png", NewEmptyCommand.Instance());
			addShortcutKeyData(toolStripButton, "Ctrl+N");
			return toolStripButton;
		}

		/// <summary>
		/// Open button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createToolStripOpen()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.OPEN, "open.png", OpenCommand.Instance());
			addShortcutKeyData(toolStripButton, "Ctrl+O");
			return toolStripButton;
		}

		/// <summary>
		/// Save button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createToolStripSave()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.SAVE, "save.png", m_saveCommand);
			addShortcutKeyData(toolStripButton, "Ctrl+S");
			return toolStripButton;
		}

		/// <summary>
		/// Print button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createToolStripPrint()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.PRINT, "print.png", PrintCommand.Instance());
			addShortcutKeyData(toolStripButton, "Ctrl+P");
			return toolStripButton;
		}

		/// <summary>
		/// Find information about to show.
		/// </summary>
		/// <returns></returns>
		private UIElement findImageElement()
		{
			if (m_appPresenter.SelectedDocumentPresenter == null)
			{
				return null;
			}
			if (m_appPresenter.SelectedDocumentPresenter.GetCurrentPagePresenter() == null)
			{
				return null;
			}
			UIElement activeElement = m_appPresenter.SelectedDocumentPresenter.GetCurrentPagePresenter().GetActiveElement();
			if (activeElement != null && activeElement.Body as ImageBase != null)
			{
				return activeElement;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Text button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripButton createMyToolStripInsertText()
		{
			MyToolStripButton toolStripButton = createMyToolStripButton(Resource.TEXT, "label.png", m_addNewElementCommand);
			return toolStripButton;
		}
	}
}

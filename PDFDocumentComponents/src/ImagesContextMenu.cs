using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents.Synchronized_Processes.Commands;
using PDFDocumentComponents.Properties;

namespace PDFDocumentComponents
{
	/// <summary>
	/// UIElements Context Menu for several Image UIElements in Document
	/// </summary>
	public class ImagesContextMenu : UIElementsContextMenu
	{
		/// <summary>
		/// Singleton variable.
		/// </summary>
		private static ImagesContextMenu m_imagesContextMenu;

		/// <summary>
		/// Command for rotate image on designed angle.
		/// </summary>
		private ChangeImageRotationsCommand m_rotate90Command;

		/// <summary>
		/// Command for rotate image on designed angle.
		/// </summary>
		private ChangeImageRotationsCommand m_rotate180Command;

		/// <summary>
		/// Command for rotate image on designed angle.
		/// </summary>
		private ChangeImageRotationsCommand m_rotate270Command;

		/// <summary>
		/// UIElements Context Menu for several Image UIElements in Document. Use instead of constructor.
		/// </summary>
		/// <param name="appPresenter"></param>
		public static UIElementsContextMenu Instance(MainAppPresenter appPresenter)
		{
			if (m_imagesContextMenu == null)
			{
				m_imagesContextMenu = new ImagesContextMenu(appPresenter);
			}
			return m_imagesContextMenu;
		}

		public ImagesContextMenu(MainAppPresenter appPresenter)
			: base(appPresenter)
		{
		}

		/// <summary>
		/// Gets or sets images for menu.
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
					for (int i = 0; i < value.Count; i++)
					{
						if (!(value[i].Body is ImageBase))
						{
							throw new ArgumentException("not valid type");
						}
					}
				}
				base.UIElements = value;
			}
		}

		/// <summary>
		/// Update data and structure of ImagesContextMenu.
		/// </summary>
		public override void Update()
		{
			if (m_items == null)
			{
				return;
			}
			base.Update();
			updateCommandsDocumentPresenter();
			updateCommandsImages();
		}

		/// <summary>
		/// Create command.
		/// </summary>
		protected override void createCommand()
		{
			base.createCommand();
			m_rotate90Command = new ChangeImageRotationsCommand(Rotation.Rotate_90);
			m_rotate180Command = new ChangeImageRotationsCommand(Rotation.Rotate_180);
			m_rotate270Command = new ChangeImageRotationsCommand(Rotation.Rotate_270);
		}

		/// <summary>
		/// Create ImagesContextMenu items.
		/// </summary>
		/// <returns></returns>
		protected override ToolStripItem[] specialCreate()
		{
			ToolStripItem[] p = new ToolStripItem[]{
				CreateMyToolStripMenuItemTurn()
			};
			return p;
		}

		/// <summary>
		/// Create ImagesContextMenu items.
		/// </summary>
		/// <returns></returns>
		protected override ToolStripItem[] specialCreateForFiller()
		{
			ToolStripItem[] t = new ToolStripItem[0];
			return t;
		}

		/// <summary>
		/// Turn button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripMenuItem CreateMyToolStripMenuItemTurn()
		{
			MyToolStripMenuItem toolStripMenuItem = new MyToolStripMenuItem();
			toolStripMenuItem.DropDownItems.Add(createMyToolStripMenuItemTurn90CW());
			toolStripMenuItem.DropDownItems.Add(createMyToolStripMenuItemTurn90CCW());
			toolStripMenuItem.DropDownItems.Add(createMyToolStripMenuItemTurn180());
			toolStripMenuItem.Text = Resource.TURN;
			return toolStripMenuItem;
		}

		/// <summary>
		/// Turn90 button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripMenuItem createMyToolStripMenuItemTurn90CW()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Resource.TURN90CW, m_rotate90Command);
			return toolStripMenuItem;
		}

		/// <summary>
		/// Turn180 button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripMenuItem createMyToolStripMenuItemTurn180()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Resource.TURN180, m_rotate180Command);
			return toolStripMenuItem;
		}

		/// <summary>
		/// Turn90CCW button.
		/// </summary>
		/// <returns></returns>
		private MyToolStripMenuItem createMyToolStripMenuItemTurn90CCW()
		{
			MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Resource.TURN90CCW, m_rotate270Command);
			return toolStripMenuItem;
		}

		/// <summary>
		/// Update command for doccument presenter.
		/// </summary>
		private void updateCommandsDocumentPresenter()
		{
			m_rotate90Command.DocumentPresenter = m_docPresenter;
			m_rotate180Command.DocumentPresenter = m_docPresenter;
			m_rotate270Command.DocumentPresenter = m_docPresenter;
		}

		/// <summary>
		/// Update command for Images.
		/// </summary>
		private void updateCommandsImages()
		{
			m_rotate90Command.Images = m_elements;
			m_rotate180Command.Images = m_elements;
			m_rotate270Command.Images = m_elements;
		}
	}
}

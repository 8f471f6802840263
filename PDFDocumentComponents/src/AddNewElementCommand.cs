/*
 * Starts adding one kind of page element, picked by a type string, to the current page of a
 * document. ExecuteOnClick toggles the tool. Turning it on runs Execute, which records the type in
 * a static shared by all instances and dispatches to an Add method; that method builds the element
 * and hands it to the DocumentPresenter. Turning it off clears the pending element. Each instance
 * subscribes to its presenter's ModeChanged event, and OnModeChanged either unchecks the tool or
 * re-arms it for another element of the same type. Text, edit-box, check-box and radio-button
 * elements first pass through a renaming step against the document.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace PDFDocumentComponents
{
	public class AddNewElementCommand : Command
	{
		/// <summary>
		/// The element kind this command adds: non-empty, fixed at construction, and matched
		/// against the literal names in Execute's switch.
		/// </summary>
		private string m_type;
		
		public AddNewElementCommand(string type)
		{
			if (string.IsNullOrEmpty(type))
			{
				throw new ArgumentNullException("type");
			}
			this.m_type = type;
		}

		/// <summary>
		/// Shared by every instance: the type of the last tool started, except Image and
		/// SingleTable. OnModeChanged compares against it so that only the tool whose type is
		/// recorded here stays checked.
		/// </summary>
		private static string s_lastType = "";
		public DocumentPresenter DocumentPresenter
		{
            protected get
			{
				return this.m_docPresenter;
			}
			// Assigning the same presenter again is skipped, which prevents a second ModeChanged
			// subscription; the old presenter is unhooked first so it no longer calls this
			// command.
			set
			{
				if (this.m_docPresenter == value)
				{
					return;
				}
                if (this.m_docPresenter != null)
				{
					this.m_docPresenter.ModeChanged -= new EventHandler(this.OnModeChanged);
				}
				this.m_docPresenter = value;
				if (this.m_docPresenter != null)
				{
					this.m_docPresenter.ModeChanged += new EventHandler(this.OnModeChanged);
				}
			}
		}

        protected static string LastType
		{
            get
			{
				return s_lastType;
			}
			set
			{
				s_lastType = value;
			}
		}

        public override void Execute(bool addToHistory)
		{
            if (!canContinue())
			{
				return;
			}
			//修改bug 当进行添加文本框后，取消选择
			//直接修改checked=flase,会再次执行，所以直接修改没有作用，
			//一定要现这个，滤镜才可以进行添加文本框
            if (ChangeFillerModeCommand.Instance().Checked)
			{
				//直接关闭滤镜操作
				ChangeFillerModeCommand.Instance().Execute();
			}
            // Image and SingleTable uncheck themselves after one insertion, so they leave the
            // previously recorded drawing type in LastType.
            if (this.m_type != "Image" && this.m_type != "SingleTable")
			{
				LastType = this.m_type;
			}
            switch (this.m_type)
			{
			// An unknown type returns without adding anything, although LastType has already been
			// set to it.
			default:
				return;
			case "Image":
				this.AddImage();
				return;
            case "Text":
                this.AddText();
                return;
            case "EditBox":
                this.AddEditBox();
				return;
            case "CheckBox":
                this.AddCheckBox();
				return;
			case "RadioButton":
                this.AddRadioButton();
				return;
            case "Rectangle":
                this.AddRectangle();
				return;
            case "Ellipse":
                this.AddEllipse();
				return;
			case "Line":
                this.AddLine();
				return;
            case "Arrow":
                this.AddArrow();
				return;
			case "SizeArrow":
                this.AddSizeArrow();
				return;
			case "Polygon":
                this.AddPolygon();
				return;
			case "FreehandLine":
                this.AddFreehandLine();
				return;
			case "Brace":
                this.AddBrace();
				return;
			case "SingleTable":
                this.AddSingleTable();
				return;
			}
		}


        /// <summary>
        /// Works as a toggle: an unchecked tool is checked and executed, while a checked one
        /// cancels any pending element through ResetAddingNewElement.
        /// </summary>
        public override void ExecuteOnClick()
		{
            if (!canContinue())
			{
				return;
			}
            if (!this.Checked)
			{
                if (this.m_type == "FreehandLine" || this.m_type == "Polygon")
				{
                    IPropertiesSettingsPresenter properties = this.m_docPresenter.MainAppPresenter.Properties;
					// The notice appears only while IsInformation is set; if the dialog returns OK
					// with Checked true, IsInformation becomes false and the notice is not shown
					// again.
					if (properties.IsInformation)
					{
						InformationDialog informationDialog = new InformationDialog();
						informationDialog.InformationText = Properties.Resource.INFORMATIONTEXT;
                        if (informationDialog.ShowDialog() == DialogResult.OK)
						{
							properties.IsInformation = !informationDialog.Checked;
						}
					}
				}
				this.Checked = true;
                this.Execute(true);
				return;
			}
            AddNewElementCommand.ResetAddingNewElement(this.m_docPresenter);
		}

        /// <summary>
        /// Does nothing when no element is pending. NewElement is cleared before the page returns
        /// to General mode, so any handler reacting to that change that reads NewElement, such as
        /// OnModeChanged, sees null.
        /// </summary>
        public static void ResetAddingNewElement(DocumentPresenter docPresenter)
		{
			if (docPresenter.MainAppPresenter.NewElement != null)
			{
				docPresenter.MainAppPresenter.NewElement = null;
				PagePresenter currentPagePresenter = docPresenter.GetCurrentPagePresenter();
				if (currentPagePresenter != null)
				{
					currentPagePresenter.Mode = Mode.General;
				}
			}
		}

        /// <summary>
        /// Skips the types that open a dialog or show the drawing notice in ExecuteOnClick: Image,
        /// Polygon, FreehandLine and SingleTable.
        /// </summary>
        public override void ExecuteByDefault()
		{
            if (!canContinue())
			{
				return;
            }
            if (this.m_type.Equals("Image"))
            {
                return;
            }
            if (this.m_type.Equals("Polygon"))
            {
                return;
            }
            if (this.m_type.Equals("FreehandLine"))
            {
                return;
            }
            if (this.m_type.Equals("SingleTable"))
			{
				return;
			}
			// With an element pending, ExecuteOnClick runs first. If this tool is checked, that
			// cancels the pending element; otherwise it checks and executes this tool. Only then
			// does the presenter add an element by default.
			if (m_docPresenter.MainAppPresenter.NewElement != null)
			{
				this.ExecuteOnClick();
			}
			m_docPresenter.ExecuteAddElementByDefault();
		}

        /// <summary>
        /// Enabled only when a presenter is set and it has a current page.
        /// </summary>
        protected override void checkEnableState()
        {
            int enabled;
            if (m_docPresenter == null || m_docPresenter.GetCurrentPagePresenter() == null)
            {
                enabled = 0;
            }
            else
            {
                enabled = 1;
            }
            Enabled = (enabled != 0);
        }

        /// <summary>
        /// Unchecks this tool once nothing is pending, or once another type has become LastType.
        /// Otherwise, when the presenter's Repeat is set, Execute runs again so the same element
        /// type is armed once more.
        /// </summary>
        private void OnModeChanged(object sender, EventArgs e)
        {
            if (m_docPresenter.MainAppPresenter.NewElement == null)
            {
                Checked = false;
                return;
            }
            if (LastType != this.m_type)
            {
                Checked = false;
                return;
            }
            //主要为了可以同时提供之前的几种操作
            if (m_docPresenter.Repeat)
            {
                Execute();
            }
        }

        private void AddImage()
        {
            string imageFileName = FolderPath.GetImageFileName();
            // The tool is released whether a picture was chosen or not.
            this.Checked = false;
            // File.Exists is false for a null or empty path too, so a missing or empty path adds
            // nothing.
            if (!File.Exists(imageFileName))
            {
                return;
            }
            GraphicsImage graphicsImage = new GraphicsImage(imageFileName);
            // The image goes in through AddElement, not the AddElementAfterPositionLocation call
            // that the other element types use.
            this.m_docPresenter.AddElement(graphicsImage);
        }

        private void AddText()
        {
            TextBlockWithCarriage textBlockWithCarriage = new TextBlockWithCarriage();
            RenameIfNeeded(textBlockWithCarriage);
            this.m_docPresenter.AddElementAfterPositionLocation(textBlockWithCarriage);
        }

        private void AddEditBox()
        {
            TextBlockWithCarriage textBlockWithCarriage = new TextBlockWithCarriage();
            // An edit box is the same text-block type as Text, differing only by IsEditBlock.
            textBlockWithCarriage.IsEditBlock = true;
            RenameIfNeeded(textBlockWithCarriage);
            this.m_docPresenter.AddElementAfterPositionLocation(textBlockWithCarriage);
        }
        /// <summary>
        /// Renaming is skipped when no presenter or document is attached.
        /// </summary>
        private void RenameIfNeeded(UIElementBase element)
        {
            if (m_docPresenter != null && m_docPresenter.Document != null)
            {
                RenameObjectIfNeed(m_docPresenter.Document, element);
            }
        }

        /// <summary>
        /// Leaves the element's name unchanged when it is empty or not yet used in the document; a
        /// new name is written back only after a clash.
        /// </summary>
        public static void RenameObjectIfNeed(DocumentBase document, UIElementBase element)
        {
            string name = element.Name;
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            if (!document.ContainsOf(name))
            {
                return;
            }
            if (name.StartsWith("Text"))
            {
                for (int i = 1; document.ContainsOf(name) && i < 10000; i++, name = "editBox_" + i.ToString())
                {
                }
            }
            else if (name.StartsWith("editBox") || name.StartsWith("checkBox"))
            {
                string[] array = name.Split(new char[]
				{
					'_'
				});
                // Names without exactly one underscore, such as "checkBox_a_1", or with a
                // non-numeric suffix, such as "checkBox_x", are left unchanged.
                if (2 != array.Length)
                {
                    return;
                }
                int num;
                if (!int.TryParse(array[1], out num))
                {
                    return;
                }
                // The number is raised until the name is free. With checkBox_3 and checkBox_4
                // taken, checkBox_3 becomes checkBox_5. The search also stops once the number
                // reaches 10000, even if that name is in use.
                while (document.ContainsOf(name) && num < 10000)
                {
                    num++;
                    name = array[0] + "_" + num.ToString();
                }
            }
            element.Name = name;
        }

        private void AddRectangle()
        {
            GraphicsRectangle element = new GraphicsRectangle();
            this.m_docPresenter.AddElementAfterPositionLocation(element);
        }

        private void AddEllipse()
        {
            GraphicsEllipse element = new GraphicsEllipse();
            this.m_docPresenter.AddElementAfterPositionLocation(element);
        }

        private void AddCheckBox()
        {
            GraphicsCheckBox graphicsCheckBox = new GraphicsCheckBox();
            RenameIfNeeded(graphicsCheckBox);
            this.m_docPresenter.AddElementAfterPositionLocation(graphicsCheckBox);
        }

        private void AddRadioButton()
        {
            GraphicsRadioButton graphicsRadioButton = new GraphicsRadioButton();
            RenameIfNeeded(graphicsRadioButton);
            this.m_docPresenter.AddElementAfterPositionLocation(graphicsRadioButton);
        }

        private void AddBrace()
        {
            GraphicsBrace element = new GraphicsBrace();
            this.m_docPresenter.AddElementAfterPositionLocation(element);
        }

        private void AddLine()
        {
            GraphicsLine element = new GraphicsLine();
            this.m_docPresenter.AddElementAfterPositionLocation(element);
        }

        private void AddArrow()
        {
            GraphicsArrow element = new GraphicsArrow();
            this.m_docPresenter.AddElementAfterPositionLocation(element);
        }

        private void AddPolygon()
        {
            GraphicsPolygon element = new GraphicsPolygon();
            this.m_docPresenter.AddElementAfterPositionLocation(element);
        }

        private void AddSizeArrow()
        {
            GraphicsSizeArrow element = new GraphicsSizeArrow();
            this.m_docPresenter.AddElementAfterPositionLocation(element);
        }

        private void AddFreehandLine()
        {
            GraphicsFreehandLine element = new GraphicsFreehandLine();
            this.m_docPresenter.AddElementAfterPositionLocation(element);
        }

        private void AddSingleTable()
        {
            // X carries the row count and Y the column count from the dialog.
            Point tableParameters = GetTableParameters();
            // Unchecked before the cancel test, so the tool is released whether or not a table is
            // inserted.
            this.Checked = false;
            // Point.Empty stands for a dialog closed without OK; a confirmed 0-by-0 size is
            // treated the same way.
            if (Point.Empty == tableParameters)
            {
                return;
            }
            SingleTable element = new SingleTable(tableParameters.X, tableParameters.Y);
            this.m_docPresenter.AddElement(element);
        }

        /// <summary>
        /// Shows the insert-table dialog and packs rows and columns into a Point, returning
        /// Point.Empty unless it closes with OK.
        /// </summary>
        public static Point GetTableParameters()
		{
			InsertTableDialog insertTableDialog = new InsertTableDialog();
            if (DialogResult.OK == insertTableDialog.ShowDialog())
			{
				return new Point(insertTableDialog.Rows, insertTableDialog.Columns);
			}
			return Point.Empty;
		}
	}
}

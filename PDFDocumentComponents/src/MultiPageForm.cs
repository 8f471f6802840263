/*
 * Dialog that lists pages with checkboxes so the user can choose which ones to take. Before it is
 * shown, the caller sets either ImageFileName with MultiImage true, or DocumentPresentersList;
 * OnLoadForm reads these on the Load event to fill the list. In image mode each frame of the file
 * becomes a new GraphicsPage, checked by default. Otherwise every page of every presenter's
 * non-null document is listed unchecked. OnClickButtonOk copies the checked pages into Pages,
 * which the caller reads after an OK result.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
	public class MultiPageForm : Form
	{
		private IContainer components;
		private List<GraphicsPage>      m_pages = new List<GraphicsPage>();
		private bool  imageFlag = false;
		private string imagePath = "";
		private List<DocumentPresenter> doc_presenters = null;
		private ListView listViewPagesList;
		private Button buttonOk;
		private Button buttonCancel;
		private ColumnHeader columnHeaderDocument;
		private ColumnHeader columnHeaderPage;
		private TextBox textBoxMessage;
		
		public MultiPageForm()
		{
			InitializeComponent();

			textBoxMessage.Text = Properties.Resource.NEWMD_MESSAGE;
			buttonOk.Text = Properties.Resource.OK;
			buttonCancel.Text = Properties.Resource.CANCEL;
		}

		/// <summary>
		/// returns page number of tiff file in <paramref name="filePath"/>
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static int GetPageNumber(string filePath)
		{
			Image img = Image.FromFile(filePath);

			// Frames are counted along the image's first frame dimension, so a three-page TIFF
			// returns 3.
			Guid objGuid = img.FrameDimensionsList[0];
			FrameDimension fd = new FrameDimension(objGuid);
			//Gets the total number of frames in the .tiff file
			int count = img.GetFrameCount(fd);
			return count;
		}

		private void OnLoadForm(object sender, EventArgs e)
		{
			if (imageFlag)  // if single image opened
			{
				int page_number = GetPageNumber(imagePath);
				string fileName = Path.GetFileName(imagePath);
				for (int i = 0; i < page_number; i++)
				{
					// Each frame reloads the file so that it gets its own Image object with frame
					// i selected as active.
					Image im = Image.FromFile(imagePath);
					Guid objGuid = im.FrameDimensionsList[0];
					FrameDimension objDimension = new FrameDimension(objGuid);
					im.SelectActiveFrame(objDimension, i);
					GraphicsImage image = new GraphicsImage(im);
					GraphicsPage gp = new GraphicsPage();
					gp.Background = new UIElement(image, PointF.Empty);
					// Each row keeps its page in Tag; the Page column is one-based, so frame 0
					// shows as 1.
					ListViewItem item = new ListViewItem(fileName, 0);
					item.Tag = gp;
					item.Checked = true;
					item.SubItems.Add((i + 1).ToString());
					listViewPagesList.Items.Add(item);
				}
			}
			else
			{
				// Needs DocumentPresentersList to be set, since doc_presenters starts out null;
				// presenters whose Document is null are skipped.
				for (int j = 0; j < doc_presenters.Count; j++)
				{
					GraphicsDocument d = doc_presenters[j].Document;
					if (d != null)
					{
						string fileName = d.Title;
						for (int i = 1; i < d.PageCount + 1; i++)
						{
							ListViewItem item = new ListViewItem(fileName, 0);
							// The loop counter is one-based for the Page column, while GetPage
							// takes the zero-based index i - 1.
							item.Tag = d.GetPage(i - 1) as GraphicsPage;
							item.Checked = false;
							item.SubItems.Add(i.ToString());
							listViewPagesList.Items.Add(item);
						}
					}
				}
			}
		}
		/// <summary>
		///  true if user needs to import only single image
		/// </summary>
		public bool MultiImage
		{
			set
			{
				imageFlag = value;
			}
		}
		/// <summary>
		/// sets path to single image file
		/// </summary>
		public string ImageFileName
		{
			set
			{
				imagePath = value;
			}
		}
		/// <summary>
		/// sets list of <see cref="DocumentPresenter"/> in project
		/// </summary>
		public List<DocumentPresenter> DocumentPresentersList
		{
			set
			{
				doc_presenters = value;
			}
		}
		/// <summary>
		/// all selected by user images will be returned in this list as <see cref="GraphicsPage"/>
		/// </summary>
		public List<GraphicsPage> Pages
		{
			get
			{
				return m_pages;
			}
		}
		
		/// <summary>
		/// button OK handler
		/// </summary>
		private void OnClickButtonOk(object sender, EventArgs e)
		{
			// Pages are appended in list order, and m_pages is not cleared first.
			for (int i = 0; i < listViewPagesList.Items.Count; i++)
			{	// check items  in listview control
				ListViewItem item = listViewPagesList.Items[i];
				if (item.Checked == true)
				{	// if item checked, add item's page to result list
					GraphicsPage tmp = item.Tag as GraphicsPage;
					m_pages.Add(tmp);
				}
			}
			// Cancel closes through the button's own DialogResult instead, which leaves Pages
			// unfilled.
			DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listViewPagesList = new System.Windows.Forms.ListView();
			this.columnHeaderDocument = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderPage = new System.Windows.Forms.ColumnHeader();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.textBoxMessage = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// listViewPagesList
			// 
			this.listViewPagesList.CheckBoxes = true;
			this.listViewPagesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDocument,
            this.columnHeaderPage});
			this.listViewPagesList.Location = new System.Drawing.Point(12, 39);
			this.listViewPagesList.Name = "listViewPagesList";
			this.listViewPagesList.Size = new System.Drawing.Size(348, 309);
			this.listViewPagesList.TabIndex = 0;
			this.listViewPagesList.UseCompatibleStateImageBehavior = false;
			this.listViewPagesList.View = System.Windows.Forms.View.Details;
			// 
			// columnHeaderDocument
			// 
			this.columnHeaderDocument.Text = "Document";
			this.columnHeaderDocument.Width = 263;
			// 
			// columnHeaderPage
			// 
			this.columnHeaderPage.Text = "Page";
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(94, 365);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 1;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.OnClickButtonOk);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(202, 364);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// textBoxMessage
			// 
			this.textBoxMessage.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.textBoxMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBoxMessage.ForeColor = System.Drawing.SystemColors.WindowText;
			this.textBoxMessage.Location = new System.Drawing.Point(13, 4);
			this.textBoxMessage.Multiline = true;
			this.textBoxMessage.Name = "textBoxMessage";
			this.textBoxMessage.ReadOnly = true;
			this.textBoxMessage.Size = new System.Drawing.Size(347, 29);
			this.textBoxMessage.TabIndex = 3;
			this.textBoxMessage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// MultiPageForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(372, 400);
			this.Controls.Add(this.textBoxMessage);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.listViewPagesList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "MultiPageForm";
			this.Text = "MultiPageForm";
			this.Load += new System.EventHandler(this.OnLoadForm);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}

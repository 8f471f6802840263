/*
 * Builds and maintains the main form's menu strip and tool strips, choosing which strips exist
 * from the presenter's Project value. The constructor loads saved display settings into a
 * ToolbarCustomization, creates the changeable toolbar and menu objects, and adds empty strips and
 * an empty menu strip to the form. UpdateToolbarAndMenu rebuilds the layer items, fills the strips
 * and menu with them, and reapplies icon size and display style. Strips a project does not create
 * stay null, so they are only reached on the same Project branches that created them. OnFormClosed
 * writes the customization back to Properties, and ProcessCmdKey turns shortcuts into toolbar
 * button clicks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Security.AccessControl;
namespace PDFDocumentComponents
{
	public 	class MenuAndToolbarPresenter
	{	
        #region Variables and properties
        #region Constructors
		/// <summary>
		/// Both arguments must be non-null, and mainForm must also implement IMainAppView, because
		/// the cast result is used directly to subscribe to tab changes.
		/// </summary>
		public MenuAndToolbarPresenter(MainAppPresenter mainAppPresenter, Form mainForm) 
          {             
            if(mainAppPresenter == null) 
            {
		          throw new ArgumentNullException("mainAppPresenter");
            }    

            if(mainForm == null) 
            {
		          throw new ArgumentNullException("mainForm");
            }
            
            m_mainAppPresenter = mainAppPresenter;
            m_mainForm = mainForm;

            (m_mainForm as IMainAppView).OnSelectedTabChanged += new EventHandler(onSelectedTabChanged);
           
            // This must come before loadSettings, which writes the saved display style and icon
            // size into this object.
            m_toolbarCustomization = new ToolbarCustomization(m_mainAppPresenter);
            
            loadSettings();

            m_changeableToolbar = new ChangeableToolbar(m_mainAppPresenter);
            m_changeableMenu = new ChangeableMenu(m_mainAppPresenter);            
                      
            // The strips and the menu strip start with no items; UpdateToolbarAndMenu fills them
            // later.
            createToolStrips();
            createMainMenuStrip();
          }    
		
		#endregion
        private MainAppPresenter m_mainAppPresenter = null;
        private Form m_mainForm = null;
        
        /// <summary>
        /// Only the strips for the current project are created: PhotoPilot gets the image strip
        /// only, PDFFiller and FillerPilot get the edit and file strips, and every other project
        /// gets the edit, doc and file strips.
        /// </summary>
        private MyToolStrip m_fileToolStrip = null;
        private MyToolStrip m_docToolStrip = null;
        private MyToolStrip m_editToolStrip = null;
        private MyToolStrip m_imageToolStrip = null;
       
        private ToolbarCustomization m_toolbarCustomization;
        /// <summary>
        /// Holds the per-layer toolbars whose item arrays are moved into the tool strips by the
        /// place* methods.
        /// </summary>
        private ChangeableToolbar m_changeableToolbar;
                 
        private MyMenuStrip m_mainMenuStrip = null;
        /// <summary>
        /// Holds the per-layer menus whose top-level items createMenu puts into the main menu
        /// strip.
        /// </summary>
        private ChangeableMenu m_changeableMenu;

      #endregion

      #region Public members
		/// <summary>
		/// Assigning the same object does nothing; a different object has its icon size and display
		/// style applied to the existing strips at once.
		/// </summary>
		public ToolbarCustomization ToolbarCustomization        
        {
          get {
		    return m_toolbarCustomization;
          }

          set {
		    if(m_toolbarCustomization == value) return;
		    
		    m_toolbarCustomization = value;
		    UpdateToolbarImageList();
		    UpdateToolbarDisplayStyle();
          }
        }
        
		/// <summary>
		/// PDFFiller and FillerPilot use the variant that skips the doc strip, which those projects
		/// never create; every other value, including unlisted ones, takes the general path, which
		/// in turn branches on PhotoPilot.
		/// </summary>
		public void UpdateToolbarImageList() 
        {
		   switch(m_mainAppPresenter.Project) 
           {
		     case ProjectType.PDFFiller:
		     case ProjectType.FillerPilot:
		       updateImageListOfToolbarItemF();
		       break;
		    case ProjectType.PhotoPilot:
		    case ProjectType.AnyPictureToPDF:
		    case ProjectType.ScanPilot:
		    default:
		       updateImageListOfToolbarItem();
		       break;
		   }
        }

		/// <summary>
		/// Chooses the display-style routine with the same project split as UpdateToolbarImageList,
		/// for the same reason.
		/// </summary>
		public void UpdateToolbarDisplayStyle() 
        {
		   switch(m_mainAppPresenter.Project) 
           {
		     case ProjectType.PDFFiller:
		     case ProjectType.FillerPilot:
		       updateDisplayStyleOfToolbarItemF();
		       break;
		    case ProjectType.PhotoPilot:
		    case ProjectType.AnyPictureToPDF:
		    case ProjectType.ScanPilot:
		    default:
		       updateDisplayStyleOfToolbarItem();
		       break;
		   }
        }

        /// <summary>
        /// The layer objects are built and updated first, then their items are placed into the
        /// strips (which also reapplies icons and style) and the menu is rebuilt. While the static
        /// FirstCreation flag is set, the toolbar is built, updated and placed a second time and
        /// the flag is cleared. Because the flag is static, this repeat happens on one call only,
        /// shared by every instance.
        /// </summary>
        public void UpdateToolbarAndMenu(bool app, bool doc, bool page, bool elem)
        {
            m_changeableToolbar.CreateToolbar(app, doc, page, elem);
            m_changeableMenu.CreateMenu(app, doc, page, elem);
            
            m_changeableToolbar.UpdateToolbar(app, doc, page, elem);
            m_changeableMenu.UpdateMenu(app, doc, page, elem);
            
            placeToolStrips();
            createMenu();
            
            if(ChangeableToolbar.FirstCreation == true)
            {
                ChangeableToolbar.FirstCreation = false;
                
                m_changeableToolbar.CreateToolbar(app, doc, page, elem);
                m_changeableToolbar.UpdateToolbar(app, doc, page, elem);
                placeToolStrips();                
            }
        }

        /// <summary>
        /// Call this when the form closes so the current icon size and display style are saved.
        /// </summary>
        public void OnFormClosed()
        {
            onClosedForm();
        }
        /// <summary>
        /// For a document tab, PhotoPilot enables editing on its image layer only, and other
        /// projects enable the doc and app layers. A database tab disables editing on the doc and
        /// app layers. Other tab types leave every flag unchanged.
        /// </summary>
        public void SetAllowEditDocument(TabType type) 
        {
          switch(type)
          {
            case TabType.DocumentType:
              if(m_mainAppPresenter.Project == ProjectType.PhotoPilot)
              {
                m_changeableMenu.ImageLayerMenu.AllowEditDocument = true;
                m_changeableToolbar.ImageLayerToolbar.AllowEditDocument = true;

                break;
              }

              m_changeableMenu.DocLayerMenu.AllowEditDocument = true;
              m_changeableToolbar.DocLayerToolbar.AllowEditDocument = true;

              m_changeableMenu.AppLayerMenu.AllowEditDocument = true;
              m_changeableToolbar.AppLayerToolbar.AllowEditDocument = true;
              break;
             
            case TabType.DatabaseType:

              m_changeableMenu.DocLayerMenu.AllowEditDocument = false;
              m_changeableToolbar.DocLayerToolbar.AllowEditDocument = false;

              m_changeableMenu.AppLayerMenu.AllowEditDocument = false;
              m_changeableToolbar.AppLayerToolbar.AllowEditDocument = false;
              break;
          }
        }

        /// <summary>
        /// Returns true only when the key was handled by clicking a toolbar button, so the caller
        /// can handle other keys itself. PDFFiller and FillerPilot react to Ctrl+O only; other
        /// projects map Ctrl+B, I, U, L, E and R. Example: Ctrl+B with UIElementToolbar holding an
        /// element clicks its "Ctrl+B" button and returns true.
        /// </summary>
        public bool ProcessCmdKey(Keys keyData)
        {
			if(m_mainAppPresenter.Project == ProjectType.PDFFiller
				|| m_mainAppPresenter.Project == ProjectType.FillerPilot)
			{
				switch(keyData)
				{
					// keyData must equal the combination exactly, so Ctrl+Shift+O falls to default
					// and returns false.
					case (Keys.Control | Keys.O):
						if(m_changeableToolbar.AppLayerToolbar != null)
						{
							m_changeableToolbar.AppLayerToolbar.ClickButton("Ctrl+O");
							return true;
						}
						break;
					default:
						return false;
				}
			}
			else
			{
				switch(keyData)
				{
					case (Keys.Control | Keys.B):
						// The single-element toolbar takes precedence; the multi-element toolbar
						// is used only when no single element is present.
						if(m_changeableToolbar.UIElementToolbar != null && m_changeableToolbar.UIElementToolbar.UIElement != null)
						{
							m_changeableToolbar.UIElementToolbar.ClickButton("Ctrl+B");
							return true;
						}
						else if(m_changeableToolbar.UIElementsToolbar != null && m_changeableToolbar.UIElementsToolbar.UIElements != null)
						{
							m_changeableToolbar.UIElementsToolbar.ClickButton("Ctrl+B");
							return true;
						}
						break;
					case (Keys.Control | Keys.I):
						if(m_changeableToolbar.UIElementToolbar != null && m_changeableToolbar.UIElementToolbar.UIElement != null)
						{
							m_changeableToolbar.UIElementToolbar.ClickButton("Ctrl+I");
							return true;
						}
						else if(m_changeableToolbar.UIElementsToolbar != null && m_changeableToolbar.UIElementsToolbar.UIElements != null)
						{
							m_changeableToolbar.UIElementsToolbar.ClickButton("Ctrl+I");
							return true;
						}
						break;
					case (Keys.Control | Keys.U):
						if(m_changeableToolbar.UIElementToolbar != null && m_changeableToolbar.UIElementToolbar.UIElement != null)
						{
							m_changeableToolbar.UIElementToolbar.ClickButton("Ctrl+U");
							return true;
						}
						else if(m_changeableToolbar.UIElementsToolbar != null && m_changeableToolbar.UIElementsToolbar.UIElements != null)
						{
							m_changeableToolbar.UIElementsToolbar.ClickButton("Ctrl+U");
							return true;
						}
						break;
					case (Keys.Control | Keys.L):
						if(m_changeableToolbar.UIElementToolbar != null && m_changeableToolbar.UIElementToolbar.UIElement != null)
						{
							m_changeableToolbar.UIElementToolbar.ClickButton("Ctrl+L");
							return true;
						}
						else if(m_changeableToolbar.UIElementsToolbar != null && m_changeableToolbar.UIElementsToolbar.UIElements != null)
						{
							m_changeableToolbar.UIElementsToolbar.ClickButton("Ctrl+L");
							return true;
						}
						break;
					case (Keys.Control | Keys.E):
						if(m_changeableToolbar.UIElementToolbar != null && m_changeableToolbar.UIElementToolbar.UIElement != null)
						{
							m_changeableToolbar.UIElementToolbar.ClickButton("Ctrl+E");
							return true;
						}
						else if(m_changeableToolbar.UIElementsToolbar != null && m_changeableToolbar.UIElementsToolbar.UIElements != null)
						{
							m_changeableToolbar.UIElementsToolbar.ClickButton("Ctrl+E");
							return true;
						}
						break;
					case (Keys.Control | Keys.R):
						if(m_changeableToolbar.UIElementToolbar != null && m_changeableToolbar.UIElementToolbar.UIElement != null)
						{
							m_changeableToolbar.UIElementToolbar.ClickButton("Ctrl+R");
							return true;
						}
						else if(m_changeableToolbar.UIElementsToolbar != null && m_changeableToolbar.UIElementsToolbar.UIElements != null)
						{
							m_changeableToolbar.UIElementsToolbar.ClickButton("Ctrl+R");
							return true;
						}
						break;
					default:                    
						return false;
				}

			}
            
            // Reached when a listed shortcut matched but no toolbar was available to take it.
            return false;
        }
        #endregion        
        #region Event handlers
        /// <summary>
        /// The early return covers the projects whose doc strip is never created, so the accesses
        /// below are only made when it exists. The doc strip is hidden while a database tab is
        /// selected and shown for any other tab type.
        /// </summary>
        private void onSelectedTabChanged(object sender, EventArgs e)
        {
            if(m_mainAppPresenter.Project == ProjectType.PDFFiller
                || m_mainAppPresenter.Project == ProjectType.FillerPilot
                || m_mainAppPresenter.Project == ProjectType.PhotoPilot)
            {
                return;
            }

            if(TabType.DatabaseType == (m_mainForm as IMainAppView).SelectedTabType)
            {
                m_docToolStrip.Visible = false;
                return;
            }

            m_docToolStrip.Visible = true;
        }
        #endregion

        /// <summary>
        /// An empty working directory is replaced by the default folder joined with the product
        /// name, with a backslash as separator.
        /// </summary>
        private void loadSettings()
        {
          m_toolbarCustomization.DisplayStyle = m_mainAppPresenter.Properties.DisplayStyle;
          m_toolbarCustomization.SmallIcons = m_mainAppPresenter.Properties.SmallIcons;

          if(m_mainAppPresenter.Properties.WorkingDirectory == "")
          {
            m_mainAppPresenter.Properties.WorkingDirectory = FolderPath.DefaultFolderPath + @"\" + FolderPath.GetApplicationProductName();
          }
        }
        
		/// <summary>
		/// The menu strip uses the small image list and becomes the form's MainMenuStrip; its items
		/// are added later by createMenu.
		/// </summary>
		private void createMainMenuStrip() 
        {
            ((Control)m_mainForm).SuspendLayout();
            
            m_mainMenuStrip = new MyMenuStrip();
            m_mainMenuStrip.SuspendLayout();
            m_mainMenuStrip.TabIndex = 0;
            m_mainMenuStrip.ImageList = m_mainAppPresenter.SmallImageList;

            ((Control)m_mainForm).Controls.Add(m_mainMenuStrip);

            m_mainForm.MainMenuStrip = m_mainMenuStrip;
                        
            m_mainMenuStrip.ResumeLayout(false);
            m_mainMenuStrip.PerformLayout();

            ((Control)m_mainForm).ResumeLayout(false);
            ((Control)m_mainForm).PerformLayout();
        }

        /// <summary>
        /// Edit, doc and file strips are created in that order for non-PhotoPilot projects, with
        /// the doc strip skipped for PDFFiller and FillerPilot.
        /// </summary>
        private void createToolStrips()
        {
            ((Control)m_mainForm).SuspendLayout();

            if(m_mainAppPresenter.Project == ProjectType.PhotoPilot) 
            {
                createImageToolStrip();
            } 
            else 
            {
                createEditToolStrip();

                if(m_mainAppPresenter.Project != ProjectType.PDFFiller && m_mainAppPresenter.Project != ProjectType.FillerPilot)
                {
                    createDocToolStrip();
                }

                createFileToolStrip();
            }

            ((Control)m_mainForm).ResumeLayout(false);
            ((Control)m_mainForm).PerformLayout();
        }

        private void createImageToolStrip()
        {
            m_imageToolStrip = new MyToolStrip();
            initToolStrip(m_imageToolStrip);
        }
             
        private void createFileToolStrip()
        {
            m_fileToolStrip = new MyToolStrip();
            initToolStrip(m_fileToolStrip);
        }
        
        private void createDocToolStrip()
        {
            m_docToolStrip = new MyToolStrip();
            initToolStrip(m_docToolStrip);
        }

        private void createEditToolStrip()
        {
            m_editToolStrip = new MyToolStrip();
            initToolStrip(m_editToolStrip);
        }
        
        /// <summary>
        /// Each new strip starts with the large image list at 32x32; setImageListOfToolbarItem may
        /// later switch it to 16x16.
        /// </summary>
        private void initToolStrip(ToolStrip toolStrip)
        {
            toolStrip.SuspendLayout();
            
            toolStrip.TabIndex = 1;

            toolStrip.ImageList = m_mainAppPresenter.LargeImageList;
            toolStrip.ImageScalingSize = new Size(32, 32);            
            
		    ((Control)m_mainForm).Controls.Add(toolStrip);
		    
		    toolStrip.ResumeLayout(false);
		    toolStrip.PerformLayout();
        }

        /// <summary>
        /// PhotoPilot returns early with only the image strip updated. Other projects update all
        /// three strips and then match the edit strip's height, which has to wait until layout has
        /// run so the file strip's height reflects the new icon size.
        /// </summary>
        private void updateImageListOfToolbarItem()
        {
            m_mainForm.SuspendLayout();

            if(m_mainAppPresenter.Project == ProjectType.PhotoPilot)
            {
                setImageListOfToolbarItem(m_imageToolStrip);

                m_mainForm.ResumeLayout(false);
                m_mainForm.PerformLayout();
                return;
            }

            setImageListOfToolbarItem(m_fileToolStrip);
            setImageListOfToolbarItem(m_docToolStrip);
            setImageListOfToolbarItem(m_editToolStrip);

            m_mainForm.ResumeLayout(false);
            m_mainForm.PerformLayout();

            placeEditToolStrip();
        }

        /// <summary>
        /// Same as the general path but without the doc strip, which PDFFiller and FillerPilot do
        /// not create.
        /// </summary>
        private void updateImageListOfToolbarItemF()
        {
            m_mainForm.SuspendLayout();

            setImageListOfToolbarItem(m_fileToolStrip);
            setImageListOfToolbarItem(m_editToolStrip);

            m_mainForm.ResumeLayout(false);
            m_mainForm.PerformLayout();

            placeEditToolStrip();
        }

        /// <summary>
        /// Clears any Image set directly on an item before switching the strip's image list.
        /// SmallIcons true selects the small list at 16x16; otherwise the large list at 32x32 is
        /// used.
        /// </summary>
        private void setImageListOfToolbarItem(ToolStrip toolStrip) 
        {
            toolStrip.SuspendLayout();
            
            for(int i = 0; i < toolStrip.Items.Count; i++) 
            {
                ToolStripItem item = toolStrip.Items[i];
                        
                if(item.Image != null) 
                {
                    item.Image = null;
                }
            }
            if(m_toolbarCustomization.SmallIcons == true)
            {
                toolStrip.ImageList = m_mainAppPresenter.SmallImageList;
                toolStrip.ImageScalingSize = new Size(16, 16);
            } 
            else 
            {
                toolStrip.ImageList = m_mainAppPresenter.LargeImageList;
                toolStrip.ImageScalingSize = new Size(32, 32);
            }
            
            toolStrip.ResumeLayout(false);
		    toolStrip.PerformLayout();
        }        
        
        /// <summary>
        /// Rebuilds the menu from scratch. PhotoPilot shows File, View and Help from the image
        /// layer. Other projects interleave app and doc items as File, Edit, View, Doc, Options,
        /// ImageBase and Help, leaving out ImageBase for PDFFiller and FillerPilot. If a needed
        /// layer menu is null, the menu stays empty.
        /// </summary>
        private void createMenu() 
        {
            ((Control)m_mainForm).SuspendLayout();

            m_mainMenuStrip.SuspendLayout();

            m_mainMenuStrip.Items.Clear();
			if(m_mainAppPresenter.Project == ProjectType.PhotoPilot) 
            { 
				if(m_changeableMenu.ImageLayerMenu != null) 
                {
					m_mainMenuStrip.Items.Add(m_changeableMenu.ImageLayerMenu.FileItem);
					m_mainMenuStrip.Items.Add(m_changeableMenu.ImageLayerMenu.ViewItem);
					m_mainMenuStrip.Items.Add(m_changeableMenu.ImageLayerMenu.HelpItem);
				}
			}
			else
			{
				if(m_changeableMenu.AppLayerMenu != null && m_changeableMenu.DocLayerMenu != null) 
                {
					m_mainMenuStrip.Items.Add(m_changeableMenu.AppLayerMenu.FileItem);
					m_mainMenuStrip.Items.Add(m_changeableMenu.DocLayerMenu.EditItem);
					m_mainMenuStrip.Items.Add(m_changeableMenu.AppLayerMenu.ViewItem);
					m_mainMenuStrip.Items.Add(m_changeableMenu.DocLayerMenu.DocItem);
					m_mainMenuStrip.Items.Add(m_changeableMenu.AppLayerMenu.OptionsItem);
                    if(m_mainAppPresenter.Project != ProjectType.FillerPilot && m_mainAppPresenter.Project != ProjectType.PDFFiller)
                    {
					  m_mainMenuStrip.Items.Add(m_changeableMenu.DocLayerMenu.ImageBaseItem);
                    }
					m_mainMenuStrip.Items.Add(m_changeableMenu.AppLayerMenu.HelpItem);
				}
			}
            // Gives each top-level item its image from the menu strip's image list.
            foreach (ToolStripItem item in m_mainMenuStrip.Items)
            {
                MyToolStripMenuItem.SetImage(this.m_mainMenuStrip.ImageList, item);
            }
          
            m_mainMenuStrip.ResumeLayout(false);
		    m_mainMenuStrip.PerformLayout();

            ((Control)m_mainForm).ResumeLayout(false);
            ((Control)m_mainForm).PerformLayout();
        }

        /// <summary>
        /// Forwards the state check to the layer menus.
        /// </summary>
        public void CheckItemsStatesMenu()
        {
            m_changeableMenu.CheckItemsStates();
        }

        /// <summary>
        /// Forwards the state check to the layer toolbars.
        /// </summary>
        public void CheckItemsStatesToolbar()
        {
            m_changeableToolbar.CheckItemsStates();
        }

        /// <summary>
        /// After the items are placed, the icon list and display style are reapplied so the newly
        /// added items pick up the current settings.
        /// </summary>
        private void placeToolStrips()  
        {
            ((Control)m_mainForm).SuspendLayout();

            if(m_mainAppPresenter.Project == ProjectType.PhotoPilot) 
            {
                placeImageToolStrip();
            } 
            else 
            {
			    placeFileToolStrip();

			    if(m_mainAppPresenter.Project != ProjectType.PDFFiller && m_mainAppPresenter.Project != ProjectType.FillerPilot)
			    {
			      placeDocToolStrip();
			    }

			    placeUIElementToolStrip();
            }

            ((Control)m_mainForm).ResumeLayout(false);
		    ((Control)m_mainForm).PerformLayout();

            UpdateToolbarImageList();
            UpdateToolbarDisplayStyle();
        }
        
        /// <summary>
        /// Adds file, add, set and zoom items in that order after clearing; a null image layer
        /// toolbar leaves the strip empty.
        /// </summary>
        private void placeImageToolStrip() 
        {
            m_imageToolStrip.SuspendLayout();
            
            m_imageToolStrip.Items.Clear();

            if(m_changeableToolbar.ImageLayerToolbar != null) 
            {
                m_imageToolStrip.Items.AddRange(m_changeableToolbar.ImageLayerToolbar.FileItems);
                m_imageToolStrip.Items.AddRange(m_changeableToolbar.ImageLayerToolbar.AddItems);
                m_imageToolStrip.Items.AddRange(m_changeableToolbar.ImageLayerToolbar.SetItems);
                m_imageToolStrip.Items.AddRange(m_changeableToolbar.ImageLayerToolbar.ZoomItems);
            }

            m_imageToolStrip.ResumeLayout(false);
            m_imageToolStrip.PerformLayout();            
        }

        /// <summary>
        /// The file strip collects the app layer's file items and the doc layer's doc, edit and
        /// zoom items; image-base items are added only outside PDFFiller and FillerPilot.
        /// </summary>
        private void placeFileToolStrip()
        {
            m_fileToolStrip.SuspendLayout();

            m_fileToolStrip.Items.Clear();
            if(m_changeableToolbar.AppLayerToolbar != null)
            {
                 m_fileToolStrip.Items.AddRange(m_changeableToolbar.AppLayerToolbar.FileItems);
            }
            if(m_changeableToolbar.DocLayerToolbar != null)
            {
                m_fileToolStrip.Items.AddRange(m_changeableToolbar.DocLayerToolbar.DocItems);
                m_fileToolStrip.Items.AddRange(m_changeableToolbar.DocLayerToolbar.EditItems);
                m_fileToolStrip.Items.AddRange(m_changeableToolbar.DocLayerToolbar.ZoomItems);
                 if(m_mainAppPresenter.Project != ProjectType.FillerPilot && m_mainAppPresenter.Project != ProjectType.PDFFiller)
                 {
                     m_fileToolStrip.Items.AddRange(m_changeableToolbar.DocLayerToolbar.ImageBaseItems);
                 }
            }
		    m_fileToolStrip.ResumeLayout(false);
		    m_fileToolStrip.PerformLayout();
        }

        /// <summary>
        /// The doc strip holds only the doc layer's add items.
        /// </summary>
        private void placeDocToolStrip()
        {
            m_docToolStrip.SuspendLayout();

            m_docToolStrip.Items.Clear();
            if(m_changeableToolbar.DocLayerToolbar != null)
            {
                 m_docToolStrip.Items.AddRange(m_changeableToolbar.DocLayerToolbar.AddItems);
            }

            m_docToolStrip.ResumeLayout(false);
            m_docToolStrip.PerformLayout();
        }

        /// <summary>
        /// For PDFFiller and FillerPilot the strip is cleared only when an element toolbar has
        /// content, so otherwise the previous items remain. If both the single- and multi-element
        /// toolbars have content, the multi-element items win because they are cleared and added
        /// last.
        /// </summary>
        private void placeUIElementToolStrip() 
        {
            m_editToolStrip.SuspendLayout();

            if(m_mainAppPresenter.Project != ProjectType.FillerPilot && m_mainAppPresenter.Project != ProjectType.PDFFiller)
            {
              m_editToolStrip.Items.Clear();
            }
            
            if(m_changeableToolbar.UIElementToolbar != null
                  && m_changeableToolbar.UIElementToolbar.UIElement != null)
            {
              m_editToolStrip.Items.Clear();
              m_editToolStrip.Items.AddRange(m_changeableToolbar.UIElementToolbar.Items);
            }
            if(m_changeableToolbar.UIElementsToolbar != null
              && m_changeableToolbar.UIElementsToolbar.UIElements != null)
            {
              m_editToolStrip.Items.Clear();
              m_editToolStrip.Items.AddRange(m_changeableToolbar.UIElementsToolbar.Items);
            }             
            m_editToolStrip.ResumeLayout(false);
            m_editToolStrip.PerformLayout();
        }

        /// <summary>
        /// Sets the edit strip's minimum height to the file strip's current height, so it is at
        /// least as tall as the file strip.
        /// </summary>
        private void placeEditToolStrip()
        {
            m_mainForm.SuspendLayout();

            m_editToolStrip.SuspendLayout();

            m_editToolStrip.MinimumSize = new Size(0, m_fileToolStrip.Size.Height);
            
		    m_editToolStrip.ResumeLayout(false);
		    m_editToolStrip.PerformLayout();

            m_mainForm.ResumeLayout(false);
            m_mainForm.PerformLayout();
        }

        /// <summary>
        /// Both branches call the same SetDisplayStyle; only the set of strips suspended around it
        /// differs. The non-PhotoPilot branch then matches the edit strip's height to the file
        /// strip's new height.
        /// </summary>
        private void updateDisplayStyleOfToolbarItem() 
        {
            m_mainForm.SuspendLayout();

			if(m_mainAppPresenter.Project == ProjectType.PhotoPilot) 
            { 
                m_imageToolStrip.SuspendLayout();
                
                m_changeableToolbar.SetDisplayStyle(m_toolbarCustomization.DisplayStyle);

                m_imageToolStrip.ResumeLayout(false);
                m_imageToolStrip.PerformLayout();

                m_mainForm.ResumeLayout(false);
                m_mainForm.PerformLayout();
			}
            else
			{
                m_fileToolStrip.SuspendLayout();
                m_docToolStrip.SuspendLayout();
                m_editToolStrip.SuspendLayout();

                m_changeableToolbar.SetDisplayStyle(m_toolbarCustomization.DisplayStyle);
            
                m_fileToolStrip.ResumeLayout(false);
                m_docToolStrip.ResumeLayout(false);
                m_editToolStrip.ResumeLayout(false);

                m_fileToolStrip.PerformLayout();
                m_docToolStrip.PerformLayout();
                m_editToolStrip.PerformLayout();
                            
                m_mainForm.ResumeLayout(false);
                m_mainForm.PerformLayout();

                placeEditToolStrip();
            }
        }

		/// <summary>
		/// Variant for PDFFiller and FillerPilot that leaves out the doc strip.
		/// </summary>
		private void updateDisplayStyleOfToolbarItemF() 
        {
            m_mainForm.SuspendLayout();
        
            m_fileToolStrip.SuspendLayout();
            m_editToolStrip.SuspendLayout();

            m_changeableToolbar.SetDisplayStyle(m_toolbarCustomization.DisplayStyle);
            
            m_fileToolStrip.ResumeLayout(false);
            m_editToolStrip.ResumeLayout(false);

            m_fileToolStrip.PerformLayout();
            m_editToolStrip.PerformLayout();
                        
            m_mainForm.ResumeLayout(false);
            m_mainForm.PerformLayout();

            placeEditToolStrip();
        }

        /// <summary>
        /// Mirrors loadSettings: copies the current style and icon size into Properties and saves
        /// them.
        /// </summary>
        private void onClosedForm()
        {
            m_mainAppPresenter.Properties.DisplayStyle = m_toolbarCustomization.DisplayStyle;
            m_mainAppPresenter.Properties.SmallIcons = m_toolbarCustomization.SmallIcons;

            m_mainAppPresenter.Properties.Save();
        }
    }
}

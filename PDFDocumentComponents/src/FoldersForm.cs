/*
 * Builds an Explorer-style folder tree in a dockable panel and passes the selected node's path to
 * the thumbnail view. On load, GetDirectory() rebuilds the root: a Desktop node holding My
 * Documents, My Computer, and optional network and favorites nodes, each with a Tag that is either
 * a filesystem path or a fixed label. Children load lazily. Placeholder nodes give unread nodes an
 * expander, and the AfterExpand handler replaces them with drives, folders, network machines or
 * shares. Each folder expansion also reads one level below its children so their expanders appear.
 * Enumeration errors are discarded, so a folder that cannot be read keeps the children it already
 * has.
 */
using PDFDocumentComponents;
using PDFDocumentComponents.Network;

using WeifenLuo.WinFormsUI.Docking;

using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using System;

namespace PDFDocumentComponents
{
	public class FoldersForm : DockContent
	{
		/// <summary>
		/// Scratch reference reused by the folder-listing loops; it holds the last node created and
		/// carries nothing between calls.
		/// </summary>
		TreeNode currentNode;
		/// <summary>
		/// Point at the My Computer and Desktop nodes of the latest build and are replaced on every
		/// GetDirectory() call.
		/// </summary>
		TreeNode	myComputer;
		TreeNode	desktop;
		string selectedPath;

		/// <summary>
		/// These flags are read only when GetDirectory() builds the tree, so a change shows on the
		/// next rebuild; the setters themselves only repaint.
		/// </summary>
		private bool showMyDocuments = true;
		private bool showMyFavorites = true;
		private bool showMyNetwork = true;

        private System.ComponentModel.IContainer components;
        private ListView listView;
        private ColumnHeader columnHeaderImages;
        private ColumnHeader columnHeaderText;
        private TreeView foldersView;
        private ImageList imageList;

        public FoldersForm()
        {
            selectedPath = "home";

            InitializeComponent();
        }

        public bool ShowMyDocuments
        {
            get
            {
                return showMyDocuments;
            }
            set
            {
                showMyDocuments = value;
                this.Refresh();
            }
        }

        public bool ShowMyFavorites
        {
            get
            {
                return showMyFavorites;
            }
            set
            {
                showMyFavorites = value;
                this.Refresh();
            }
        }

        public bool ShowMyNetwork
        {
            get
            {
                return showMyNetwork;
            }
            set
            {
                showMyNetwork = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Starts as "home"; the setter stores the value and schedules a repaint without touching
        /// the tree's selection.
        /// </summary>
        public string SelectedPath
        {
            get
            {
                return selectedPath;
            }
            set
            {
                selectedPath = value;
                Invalidate();
            }
        }

		/// <summary>
		/// Rebuilds the tree from scratch, since Clear drops every earlier node, then fills Desktop
		/// and the level below it.
		/// </summary>
		public void GetDirectory()
		{

			foldersView.Nodes.Clear();

			string[] drives=Environment.GetLogicalDrives();

			// »щем и показываем десктоп
			TreeNode desktop=new TreeNode();
			// Tag holds the path that folder listing and the selection handler read; My Computer
			// and the network nodes carry text labels instead, which is why the handlers skip them
			// by name.
			desktop.Tag=Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			desktop.Text="Desktop";
			desktop.ImageIndex=10;
			desktop.SelectedImageIndex=10;
			foldersView.Nodes.Add(desktop);
			this.desktop=desktop;
	
			// ѕоказываем документы текущего пользовател€
			TreeNode docs;
			if (ShowMyDocuments)
			{
				docs=new TreeNode();
				docs.Tag=Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				docs.Text="My Documents";
				docs.ImageIndex=9;
				docs.SelectedImageIndex=9;
				desktop.Nodes.Add(docs);
				GetDirectoryProtected(docs);
			}

			// ѕоказываем мой  омпьютер
            TreeNode mycomp = new TreeNode();
			mycomp.Tag="My Computer";
			mycomp.Text="My Computer";
			mycomp.ImageIndex=12;
			mycomp.SelectedImageIndex=12;
			desktop.Nodes.Add(mycomp);

			mycomp.EnsureVisible();
			myComputer=mycomp;

            // ѕоказываем пустышку ¬ мой компьютер
			TreeNode my=new TreeNode();
			my.Tag="my Node";
			my.Text="my Node";
			my.ImageIndex=12;
			my.SelectedImageIndex=12;
			mycomp.Nodes.Add(my);
			// ѕоказываем сетевые диски и компьютеры
			if (ShowMyNetwork)
			{
				TreeNode net=new TreeNode();
				net.Tag="My Network Places";
				net.Text="My Network Places";
				net.ImageIndex=13;
				net.SelectedImageIndex=13;
				desktop.Nodes.Add(net);
				net.EnsureVisible();

                TreeNode entireNet = new TreeNode();
				entireNet.Tag="Entire Network";
				entireNet.Text="Entire Network";
				entireNet.ImageIndex=14;
				entireNet.SelectedImageIndex=14;
				net.Nodes.Add(entireNet);

				// ¬ставл€ем пустышку дл€ определени€ нет ли подкаталогов
				TreeNode netNode=new TreeNode();
				netNode.Tag="Network Node";
				netNode.Text="Network Node";
				netNode.ImageIndex=15;
				netNode.SelectedImageIndex=15;
				entireNet.Nodes.Add(netNode);
				entireNet.EnsureVisible();
			}
			// –аскрываем текущего пользовател€ Ц избранное
			if (ShowMyFavorites)
			{
				docs=new TreeNode();
				docs.Tag=Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
				docs.Text="My Favorites";
				docs.ImageIndex=26;
				docs.SelectedImageIndex=26;
				desktop.Nodes.Add(docs);
				GetDirectoryProtected(docs);
			}

			// –аскрываем до второго уровн€
			GetDirectory(desktop, true);
		}

        /// <summary>
        /// With isFilling set, lists node's own subfolders first; then lists one level under each
        /// child so they show an expander. Under Desktop, children whose Tag is a label, and My
        /// Documents, which was already filled, are skipped.
        /// </summary>
        private void GetDirectory(TreeNode node, bool isFilling)
        {
            if (isFilling)
            {
                GetDirectoryProtected(node);
            }
            // Ќаходим все подкаталоги каждого из данных каталогов
            foreach (TreeNode xnode in node.Nodes)
            {
                if (String.Compare(node.Text, "Desktop") == 0)
                {
                    if (String.Compare(xnode.Text, "My Documents") != 0 &&
                        String.Compare(xnode.Text, "My Computer") != 0 &&
                        String.Compare(xnode.Text, "Microsoft Windows Network") != 0 &&
                        String.Compare(xnode.Text, "My Network Places") != 0)
                    {
                        GetDirectoryProtected(xnode);
                    }
                }																	   
                else
                {
                    GetDirectoryProtected(xnode);
                }
            }
        }

        /// <summary>
        /// Lists the subfolders of the path in Tag, sorted by name, and adds one child per folder.
        /// </summary>
        private void GetDirectory(TreeNode parentNode)
        {
            string[] dir = Directory.GetDirectories(parentNode.Tag.ToString());
            Array.Sort(dir);
            // ≈сли число подкаталогов равно числу веток дл€ них, то просматривать все заново не нужно
            if (dir.Length == parentNode.Nodes.Count)
                return;
            // Removes from the end so RemoveAt does not shift unvisited indexes; only image-1
            // nodes, the index given to folders, are removed, so special nodes under Desktop stay.
            for (int i = parentNode.Nodes.Count - 1; i >= 0; i--)
            {
                if (parentNode.Nodes[i].ImageIndex == 1)
                    parentNode.Nodes.RemoveAt(i);
            }
            for (int i = 0; i < dir.Length; i++)
            {
                currentNode = new TreeNode();
                currentNode.Tag = dir[i];
                //  аталог показываем только его им€
                currentNode.Text = dir[i].Substring(dir[i].LastIndexOf("\\") + 1);
                currentNode.ImageIndex = 1;
                parentNode.Nodes.Add(currentNode);
            }
        }
        /// <summary>
        /// Any exception from listing, such as an unreadable or missing path, is discarded and the
        /// node keeps its current children.
        /// </summary>
        private void GetDirectoryProtected(TreeNode comunalNode)
        {
            try
            {
                GetDirectory(comunalNode);
            }
            catch (Exception)
            {
            }
        }

		private void DirectoryForm_Load(object sender, System.EventArgs e)
		{
            GetDirectory();
		}

		/// <summary>
		/// Replaces the My Computer placeholder with one node per logical drive, each already
		/// holding its first-level folders.
		/// </summary>
		private void AddDrives(TreeNode node)
		{		
			TreeNode currentDrive;

			// ƒелаем список дисков
			string[] drives=Environment.GetLogicalDrives();
			// ”дал€ем первый узел, чтобы не циклилось закрывание-открывание
			node.FirstNode.Remove();

			// ¬ставл€ем все диски
			foreach(string drive in drives)
			{
				currentDrive=new TreeNode();
				currentDrive.Tag=drive;
				currentDrive.Text=drive;
				// Chooses the drive's image by drive type; fixed drives and unrecognized types
				// share index 0.
				switch(Win32Shell.GetDriveType(drive))
				{
					case Win32Shell.DriveTypes.DRIVE_CDROM:
						currentDrive.ImageIndex=17;
						currentDrive.SelectedImageIndex=17;
						break;
					case Win32Shell.DriveTypes.DRIVE_FIXED:
						currentDrive.ImageIndex=0;
						currentDrive.SelectedImageIndex=0;
						break;
					case Win32Shell.DriveTypes.DRIVE_NETWORK:
						currentDrive.ImageIndex=8;
						currentDrive.SelectedImageIndex=8;
						break;
					case Win32Shell.DriveTypes.DRIVE_REMOVABLE:
						currentDrive.ImageIndex=7;
						currentDrive.SelectedImageIndex=7;
						break;
					default:
						currentDrive.ImageIndex=0;
						currentDrive.SelectedImageIndex=0;
						break;
				}
				node.Nodes.Add(currentDrive);
				currentDrive.EnsureVisible();
				
				// Repaints after each drive is added so it appears before that drive's folders are
				// read.
				foldersView.Refresh();
				try
				{
					// Ќаходим все подкаталоги первой части диска
					if (Directory.Exists (drive))
					{
						foreach(string dir in Directory.GetDirectories(drive))			
						{
							currentNode=new TreeNode();
							currentNode.Tag=dir;
							// ѕоказываем только последнюю часть каталога
							currentNode.Text=dir.Substring(dir.LastIndexOf("\\")+1);
							currentNode.ImageIndex=1;
							currentDrive.Nodes.Add(currentNode);
						}
					}
				}
				catch (Exception)
				{
				}
				// –аскрываем каталог мой  омпьютер
				node.Expand();
			}
		}

		/// <summary>
		/// Replaces the Entire Network placeholder with network nodes, each holding its computers.
		/// </summary>
		private void GetEnumerationNetwork(TreeNode node)
		{
			if (node.FirstNode.Text=="Network Node")
			{
				// ”дал€ем пустышку дл€ того, чтобы не было циклического открывани€-закрывани€
				node.FirstNode.Remove();

				// ѕоказываем все сетевые компьютеры
				TreeNode netNod;
				TreeNode subNod; // Ётот узел больше не вставл€етс€
				// ¬ этом массиве названи€ самих компьютеров вставл€ютс€ с символом | на конце
				Enumerable allNet=new Enumerable(ResourceScope.RESOURCE_GLOBALNET,
					ResourceType.RESOURCETYPE_DISK,ResourceUsage.RESOURCEUSAGE_ALL,
					ResourceDisplayType.RESOURCEDISPLAYTYPE_NETWORK,"");

				string y="";
				TreeNode my;
				foreach (string x in allNet)
				{
					y="";
					// Takes the text before the first '|' found from index 1; for an entry "A|B",
					// y is "A".
					y=x.Substring(0,x.IndexOf("|",1));
					
					// Entries containing "NETWORK" after the first character become top-level
					// nodes; every other entry is attached to the most recently added one, so the
					// enumeration must yield each network before its computers.
					if (x.IndexOf ("NETWORK", 1)>0)
					{
						netNod=new TreeNode();
						netNod.Tag=y;
						netNod.Text=y;
						netNod.ImageIndex=15;
						netNod.SelectedImageIndex=15;
						node.Nodes.Add(netNod);
					}
					else
					{
						subNod=new TreeNode();
						subNod.Tag=y;
						subNod.Text=y;
						subNod.ImageIndex=16;
						subNod.SelectedImageIndex=16;
						node.LastNode.Nodes.Add(subNod);
						// ¬ставл€ем ¬ каждый компьютер пустышку, чтобы однократно выводить его подкаталоги
						my=new TreeNode();
						my.Tag="my netNode";
						my.Text="my netNode";
						my.ImageIndex=12;
						my.SelectedImageIndex=12;
						subNod.Nodes.Add(my);
					}
				}
			}
		}

        /// <summary>
        /// Lists a computer's resources: entries without the "-share" suffix become nodes, and
        /// matching "-share" entries become their children.
        /// </summary>
        private void GetEnumerationNetworkDrives(TreeNode node)
        {
            if (node.FirstNode.Text == "my netNode")
            {
                node.FirstNode.Remove();

                TreeNode normalNode, netNode;
                string computerName = node.Text;

                Enumerable enuNet = new Enumerable(ResourceScope.RESOURCE_GLOBALNET, ResourceType.RESOURCETYPE_DISK, ResourceUsage.RESOURCEUSAGE_ALL, ResourceDisplayType.RESOURCEDISPLAYTYPE_SERVER, computerName);

                string z;
                string detectedName;
                foreach (string y in enuNet)
                {
                    detectedName = "";
                    // The length test keeps Substring from running on strings shorter than the
                    // six-character suffix.
                    if (y.Length<6 || String.Compare(y.Substring(y.Length-6,6),"-share")!=0)
                    {
                        detectedName=y;

                        netNode=new TreeNode();
                        netNode.Tag=detectedName;
                        // Drops the first two characters of the name for display.
                        netNode.Text=detectedName.Substring(2);
                        netNode.ImageIndex=12;
                        netNode.SelectedImageIndex=12;
                        node.Nodes.Add(netNode);
                        // Ќе известен еще один способ определени€ сетевых каталогов, когда ResourceDisplayType.RESOURCEDISPLAYTYPE_SHARE во втором параметре
						foreach (string x in enuNet)
						{
							if (x.Length>6 && String.Compare(x.Substring(x.Length-6,6),"-share") ==0 && detectedName.Length<=x.Length)
							{
								try
								{
									z=x.Substring(0, detectedName.Length+1);
							
									if (String.Compare(z, detectedName+"\\")==0)
									{
										normalNode=new TreeNode();
										normalNode.Tag=x.Substring(0,x.Length-6);
										normalNode.Text=x.Substring(detectedName.Length+1, x.Length-detectedName.Length-7);
										normalNode.ImageIndex=28;
										normalNode.SelectedImageIndex=28;
										netNode.Nodes.Add(normalNode);
									}
								}
								catch
								{
								}
							}
						}
                    }
                }
            }
        }

		/// <summary>
		/// Chooses how to fill an expanded node from its text alone.
		/// </summary>
		private void foldersView_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeNode node=e.Node;
			// ≈сли выбран диск
			if (node.Text.IndexOf(":",1)>0)
			{
				// ≈сли это не одни и те же диски
				this.GetDirectory(node, true);
			}
			// ≈сли это Desktop иле "Microsoft Windows Network" или "My Computer" или "My Network Places" или "Entire Network" или родителем узла €вл€етс€ Microsoft
			// Windows Network или любой каталог
			else
			{
				if (String.Compare(node.Text,"Desktop")==0 ||
					String.Compare(node.Text,"Microsoft Windows Network")==0 ||
					String.Compare(node.Text,"My Computer")==0 ||
					String.Compare(node.Text,"My Network Places")==0 ||
					String.Compare(node.Text,"Entire Network")==0 ||
					node.Parent != null && String.Compare(node.Parent.Text ,"Microsoft Windows Network")==0)
				{
					// Fewer than two descendants means only the placeholder remains, so drives are
					// added once.
					if (String.Compare(node.Text,"My Computer")==0 && node.GetNodeCount(true)<2)
					{
						AddDrives(node);
					}

					if ( String.Compare(node.Text,"Entire Network")==0)
					{
						// –аскрываем подкаталоги сети
                        GetEnumerationNetwork(node);
					}
			
					// Computers are expanded only when their parent's text is exactly "Microsoft
					// Windows Network".
					if (node.Parent != null && String.Compare(node.Parent.Text,"Microsoft Windows Network")==0)
					{
                        GetEnumerationNetworkDrives(node);
						return;
					}
				}
				else
				{
					// –аскрываем все вложенные каталоги
					this.GetDirectory(node, true);
				}
			}
		}

		/// <summary>
		/// Sends the node's Tag as the thumbnail view's path, except for the three label-only
		/// nodes.
		/// </summary>
		private void foldersView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeNode node=e.Node;
            if (String.Compare(node.Text, "My Computer") != 0 && String.Compare(node.Text, "My Network Places") != 0 && String.Compare(node.Text, "Entire Network") != 0)
            {
                ThumbnailView.Instanse().PathName = node.Tag.ToString();
            }
		}

		/// <summary>
		/// Runs on double-click; an expanded node gets its children's subfolders listed without
		/// relisting the node itself.
		/// </summary>
		private void NodeCollapsedToggled(object sender, System.EventArgs e)
		{
			// ѕроверка состо€ни€ узла перед закрытием открывш. и открытием закрывш.
			TreeNode node=foldersView.SelectedNode;
			if (!foldersView.SelectedNode.IsExpanded)
			{
				foldersView.SelectedNode.Collapse();
            }
			else
            {
				// –аскрываем каталоги, в которых от этого есть смысл
                GetDirectory(node, false);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FoldersForm));
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderImages = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderText = new System.Windows.Forms.ColumnHeader();
            this.foldersView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderImages,
            this.columnHeaderText});
            this.listView.Location = new System.Drawing.Point(12, 12);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(111, 76);
            this.listView.TabIndex = 68;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Visible = false;
            // 
            // columnHeaderImages
            // 
            this.columnHeaderImages.Width = 0;
            // 
            // foldersView
            // 
            this.foldersView.AllowDrop = true;
            this.foldersView.BackColor = System.Drawing.Color.White;
            this.foldersView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.foldersView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.foldersView.ImageIndex = 1;
            this.foldersView.ImageList = this.imageList;
            this.foldersView.Location = new System.Drawing.Point(0, 0);
            this.foldersView.Name = "foldersView";
            this.foldersView.SelectedImageIndex = 2;
            this.foldersView.ShowLines = false;
            this.foldersView.ShowRootLines = false;
            this.foldersView.Size = new System.Drawing.Size(168, 451);
            this.foldersView.TabIndex = 59;
            this.foldersView.DoubleClick += new System.EventHandler(this.NodeCollapsedToggled);
            this.foldersView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.foldersView_AfterSelect);
            this.foldersView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.foldersView_AfterExpand);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            this.imageList.Images.SetKeyName(21, "");
            this.imageList.Images.SetKeyName(22, "");
            this.imageList.Images.SetKeyName(23, "");
            this.imageList.Images.SetKeyName(24, "");
            this.imageList.Images.SetKeyName(25, "");
            this.imageList.Images.SetKeyName(26, "");
            this.imageList.Images.SetKeyName(27, "");
            this.imageList.Images.SetKeyName(28, "");
            // 
            // FoldersForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(168, 451);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.foldersView);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "FoldersForm";
            this.Text = "Folders";
            this.Load += new System.EventHandler(this.DirectoryForm_Load);
            this.ResumeLayout(false);

		}
		#endregion
    }
}

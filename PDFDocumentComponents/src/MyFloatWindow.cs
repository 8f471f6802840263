/*
 * Floating windows for the docking library that the user can resize: both MyFloatWindow
 * constructors pass through to FloatWindow and then set a Sizable border.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace PDFDocumentComponents
{
	internal class MyFloatWindow : FloatWindow
	{
		
		internal MyFloatWindow(DockPanel dockPanel, DockPane pane)
			: base(dockPanel, pane)
		{
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
		}

		internal MyFloatWindow(DockPanel dockPanel, DockPane pane, System.Drawing.Rectangle bounds)
			: base(dockPanel, pane, bounds)
		{
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
		}
    
	}

	/// <summary>
	/// A DockPanel can use this factory through its extender to create MyFloatWindow instances,
	/// with one overload per FloatWindow constructor.
	/// </summary>
	internal class MyFloatWindowFactory:WeifenLuo.WinFormsUI.Docking.DockPanelExtender.IFloatWindowFactory
	{
		#region IFloatWindowFactory Members

		public MyFloatWindowFactory()
			:base()
		{
		}

		public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane)
		{
			return new MyFloatWindow(dockPanel, pane);
		}

		public FloatWindow CreateFloatWindow(DockPanel dockPanel, DockPane pane, System.Drawing.Rectangle bounds)
		{
			return new MyFloatWindow(dockPanel, pane, bounds);
		}

		#endregion

	}
}

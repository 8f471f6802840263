namespace PDFDocumentComponents
{
  using System;
  using System.Windows.Forms;
  using PPDDocumentLib;
  
  /// <summary>
  /// A shared context menu for a database tab that offers a single Close item. The item's command
  /// is flagged to close the database tab. Update gives that command the current application and
  /// document presenters, and every document-changed notification runs Update again, so Close
  /// always targets the document active at that time.
  /// </summary>
  public class TabDatabaseContextMenu : UIContextMenu
  {
    /// <summary>
    /// The menu is created by the first Instance call, using that call's presenter. Later calls
    /// return the same menu.
    /// </summary>
    private static TabDatabaseContextMenu m_tabDatabaseContextMenu;

    private CloseCommand m_closeCommand;

    protected TabDatabaseContextMenu(MainAppPresenter appPresenter)
      : base(appPresenter)
    {
      
    }

    public static TabDatabaseContextMenu Instance(MainAppPresenter appPresenter)
    {
      if (null == m_tabDatabaseContextMenu)
      {
        m_tabDatabaseContextMenu = new TabDatabaseContextMenu(appPresenter);
      }
      return m_tabDatabaseContextMenu;
    }

    public override void Update()
    {
      // Until create has built the items, there is no command wired to a menu item to update.
      if (null == m_items)
      {
        return;
      }
      updateCloseCommandAppPresenter();
      updateCloseCommandDocumentPresenter();
    }

    protected override void createCommand()
    {
      // CloseDatabaseTab is set once, when the command is made. Every Close from this menu uses
      // that flag.
      m_closeCommand = new CloseCommand();
      m_closeCommand.CloseDatabaseTab = true;
    }

    protected override void create()
    {
      // createCloseToolStripMenuItem reads m_closeCommand, so createCommand must already have run.
      m_items = new ToolStripItem[] { createCloseToolStripMenuItem()
                                    };
    }

    private MyToolStripMenuItem createCloseToolStripMenuItem()
    {
      MyToolStripMenuItem item = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.CLOSE_MENU,
                                                            m_closeCommand);
      return item;
    }

    private void updateCloseCommandAppPresenter()
    {
      m_closeCommand.AppPresenter = m_appPresenter;
    }

    private void updateCloseCommandDocumentPresenter()
    {
      m_closeCommand.DocumentPresenter = m_docPresenter;
    }

    protected override void m_form_OnDocumentChanged(object sender, EventArgs e)
    {
      Update();
    }
  }
}

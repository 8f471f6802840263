namespace PDFDocumentComponents
{
  using System;
  using System.Windows.Forms;
  using PPDDocumentLib;
  
  /// <summary>
  /// A shared context menu for a document tab, offering Save, Close, a separator and Open
  /// Containing Folder. Save and Close use commands owned by this menu. The folder item uses the
  /// process-wide OpenContainingFolderCommand instance. Update, which also runs on every
  /// document-changed notification, hands the current presenters to all three commands.
  /// </summary>
  public class TabDocumentContextMenu : UIContextMenu
  {
    private static TabDocumentContextMenu m_tabDocumentContextMenu;

    private SaveCommandBase m_saveCommand;
    private CloseCommand m_closeCommand;
    

    protected TabDocumentContextMenu(MainAppPresenter appPresenter)
      : base(appPresenter)
    {
      
    }

    /// <summary>
    /// Only the first call's presenter is used. Every later call returns the same menu.
    /// </summary>
    public static TabDocumentContextMenu Instance(MainAppPresenter appPresenter)
    {
      if (null == m_tabDocumentContextMenu)
      {
        m_tabDocumentContextMenu = new TabDocumentContextMenu(appPresenter);
      }
      return m_tabDocumentContextMenu;
    }

    public override void Update()
    {
      if (null == m_items)
      {
        // Returns early if the items are not built yet, because the commands behind them have not
        // been wired to menu items.
        return;
      }
      updateSaveCommandAndCloseCommandAppPresenter();
      updateCloseAndOpenCommandDocumentPresenter();
    }

    protected override void createCommand()
    {
      m_saveCommand = new SaveCommandBase(SaveCommandType.Save);
      m_closeCommand = new CloseCommand();
    }

    protected override void create()
    {
      // The item builders read the command fields, so createCommand must run before this method.
      m_items = new ToolStripItem[] {createSaveToolStripMenuItem(),
                                     createCloseToolStripItem(),
                                     createToolStripSeparator(),
                                     createOpenContainingFolderToolStripMenuItem()
                                    };
    }

    private MyToolStripMenuItem createSaveToolStripMenuItem()
    {
      MyToolStripMenuItem item = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.SAVE,
                                                           "save.png",
                                                           m_saveCommand);
      return item;
    }

    private MyToolStripMenuItem createCloseToolStripItem()
    {
      MyToolStripMenuItem item = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.CLOSE_MENU,
                                                           m_closeCommand);
      return item;
    }

    private MyToolStripMenuItem createOpenContainingFolderToolStripMenuItem()
    {
      MyToolStripMenuItem item = createMyToolStripMenuItem(PDFDocumentComponents.Properties.Resource.OPENCONTAININGFOLDER,
                                                           OpenContainingFolderCommand.Instance());
      return item;
    }

    private void updateSaveCommandAndCloseCommandAppPresenter()
    {
      m_saveCommand.AppPresenter = m_appPresenter;
      m_closeCommand.AppPresenter = m_appPresenter;
    }

    private void updateCloseAndOpenCommandDocumentPresenter()
    {
      m_closeCommand.DocumentPresenter = m_docPresenter;
      m_saveCommand.DocumentPresenter = m_docPresenter;
      // This sets the presenter on the shared OpenContainingFolderCommand instance, so every other
      // user of that instance also sees the new document presenter.
      OpenContainingFolderCommand.Instance().DocumentPresenter = m_docPresenter;
    }

    protected override void m_form_OnDocumentChanged(object sender, EventArgs e)
    {
      Update();
    }
  }
}

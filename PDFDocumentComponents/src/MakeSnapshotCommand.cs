/*
 * Controls snapshot selection on the currently selected page and copies snapshot bitmaps to the
 * clipboard. The command's Checked flag is the source of truth: toggling it and re-syncing through
 * checkCheckState both push it into the selected PagePresenter's IsSelectForSnapshotState.
 * Execute(Bitmap) ends selection mode and stores a captured image on the clipboard, then focuses
 * and refreshes the page. ExecuteByDefault copies the presenter's existing SnapshotImage without
 * changing the mode. Every path works on the page at SelectedPageIndex.
 */
using System.Drawing;

namespace PDFDocumentComponents
{
    public class MakeSnapshotCommand : Command
    {
        static MakeSnapshotCommand ms_instance = null;

        public MakeSnapshotCommand()
        { }

        public static MakeSnapshotCommand Instance()
        {
            // Creates the shared instance once, on the first call, and returns it from then on.
            if (ms_instance == null)
                ms_instance = new MakeSnapshotCommand();
            return ms_instance;
        }

        public override void Execute(bool addToHistory)
        {
            if (!canContinue())
                return;

            // Each call flips the mode: unchecked becomes checked and the selected page enters
            // snapshot selection, and the next call reverses it.
            Checked = !Checked;
            PagePresenter pagePresenter = m_docPresenter.GetPagePresenter(m_docPresenter.SelectedPageIndex);
            pagePresenter.IsSelectForSnapshotState = Checked;
        }

        /// <summary>
        /// Toggles the mode like the other overload, then puts the given image on the clipboard;
        /// returns false if the command cannot continue or the clipboard write fails, and true
        /// after the page is refreshed.
        /// </summary>
        public bool Execute(System.Drawing.Bitmap image)
        {
            if (!canContinue())
                return false;

            Checked = !Checked;
            PagePresenter pagePresenter = m_docPresenter.GetPagePresenter(m_docPresenter.SelectedPageIndex);
            pagePresenter.IsSelectForSnapshotState = Checked;

            // The flag starts true and is passed by reference so SetData can clear it on failure;
            // the format name used is "Bitmap", the simple name of the type.
            bool clipboard_setted = true;
            CheckClipboard.SetData(typeof(Bitmap).Name, image, ref clipboard_setted);
            // On failure the page is not refreshed, though the mode has already been toggled.
            if (!clipboard_setted)
                return false;
            
            refreshSelectedPage();
            return true;
        }

        public override void ExecuteByDefault()
        {
            if (!canContinue())
                return;

            PagePresenter pagePresenter = m_docPresenter.GetPagePresenter(m_docPresenter.SelectedPageIndex);
            // Nothing is copied when the presenter holds no snapshot yet; the clipboard result is
            // not checked here.
            System.Drawing.Bitmap image = pagePresenter.SnapshotImage;
            if (image == null) return;

            bool clipboard_setted = true;
            CheckClipboard.SetData(typeof(Bitmap).Name, image, ref clipboard_setted);
        }

        protected override void checkEnableState()
        {
            // Requires a presenter, an open document and a selected page; -1 is the index for no
            // selection.
            Enabled = !(m_docPresenter == null || m_docPresenter.Document == null || (-1) == m_docPresenter.SelectedPageIndex);
        }

        protected override void checkCheckState()
        {
            // Pushes the current Checked value to the selected page so presenter and command stay
            // in agreement; with no valid page it does nothing.
            if (m_docPresenter == null || m_docPresenter.Document == null || (-1) == m_docPresenter.SelectedPageIndex)
                return;
            PagePresenter pagePresenter = m_docPresenter.GetPagePresenter(m_docPresenter.SelectedPageIndex);
            pagePresenter.IsSelectForSnapshotState = Checked;
        }

        private void refreshSelectedPage()
        {
            refreshSelectedPage(AllowUpdating);
        }
        private void refreshSelectedPage(bool allowUpdating)
        {
            if (m_docPresenter == null)
                return;
            PagePresenter pagePresenter = m_docPresenter.GetPagePresenter(m_docPresenter.SelectedPageIndex);
            // Focus is given to the page view only when it does not already contain it, and the
            // repaint happens only when updating is allowed.
            if (!pagePresenter.ContainsFocus)
                pagePresenter.FocusView();
            if (allowUpdating)
                pagePresenter.RefreshView();
        }
    }
}

/*
 * Forwards each show, hide and is-hidden query for the docked panes unchanged to the stored main
 * view, with no logic or state of its own beyond that view reference. The view alone decides how
 * each pane actually appears or disappears.
 */
using WeifenLuo.WinFormsUI.Docking;

namespace PDFDocumentComponents
{
	/// <summary>
	/// Thin pass-through to the main view for showing and hiding the dockable panes. SetAppView
	/// must be called before any other member.
	/// </summary>
	public class DockableAppPresenter
	{
		#region private fields
		/// <summary>
		/// Null until SetAppView runs; every member dereferences it without a check, so an earlier
		/// call throws NullReferenceException.
		/// </summary>
		private IMainAppView m_appView;
		#endregion
		#region constructor
		public DockableAppPresenter()
		{
		}
		#endregion
		#region public methods
		/// <summary>
		/// A later call replaces the view, so all following calls go to the new one; passing null
		/// returns the presenter to its unset state.
		/// </summary>
		public void SetAppView(IMainAppView appView)
		{
			m_appView = appView;
		}
		#region properties
		/// <summary>
		/// Each hidden flag is read live from the view on every access and is never cached here.
		/// </summary>
		public bool FormsIsHidden
		{
			get { return m_appView.FormsIsHidden; }
		}
		public bool ShelfIsHidden
		{
			get { return m_appView.ShelfIsHidden; }
		}
        public bool PagesIsHidden
        {
            get { return m_appView.PagesIsHidden; }
        }
        public bool PropertiesIsHidden
        {
            get { return m_appView.PropertiesIsHidden; }
        }
        public bool FillingFromDatabaseIsHidden
        {
            get { return m_appView.FillingFromDatabaseIsHidden; }
        }
        public bool DatabaseViewIsHidden
        {
            get { return m_appView.DatabaseViewIsHidden; }
        }
		#endregion
		public void FormsShow()
		{
			m_appView.FormsShow();
		}
		public void ShelfShow()
		{
			m_appView.ShelfShow();
		}
        public void PagesShow()
		{
			m_appView.PagesShow();
		}
        public void PropertiesShow()
        {
            m_appView.PropertiesShow();
        }
        public void FillingFromDatabaseShow()
        {
            m_appView.FillingFromDatabaseShow();
        }
        public void DatabaseViewShow()
        {
            m_appView.DatabaseViewShow();
        }
        /// <summary>
        /// The filter kind is passed on to the view, which picks the pane to show.
        /// </summary>
        public void FiltersShow(FiltersType type)
        {
            m_appView.FiltersShow(type);
        }
		public void FormsHide()
		{
			m_appView.FormsHide();
		}
		public void ShelfHide()
		{
			m_appView.ShelfHide();
		}
        public void PagesHide()
		{
			m_appView.PagesHide();
		}
        public void PropertiesHide()
        {
            m_appView.PropertiesHide();
        }
        public void FillingFromDatabaseHide()
        {
            m_appView.FillingFromDatabaseHide();
        }
        public void DatabaseViewHide()
        {
            m_appView.DatabaseViewHide();
        }
        /// <summary>
        /// Unlike FiltersShow it takes no filter kind, so which pane closes is left wholly to the
        /// view.
        /// </summary>
        public void FiltersHide()
        {
            m_appView.FiltersHide();
        }
		#endregion
	}
}

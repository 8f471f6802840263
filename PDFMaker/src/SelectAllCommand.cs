/*
 * Selects all elements on the document view's selected page, as a command that cannot be undone.
 * Setting Document moves the PageCountChanged subscription from the old document to the new one
 * and then re-checks Enabled. Enabled is true only when a document is set and it has at least one
 * page. Page count changes run the same check again, so the command turns off when the last page
 * goes and back on when a page is added.
 */
using System;
using PDFDocumentComponents;

namespace PDFMaker
{
	internal class SelectAllCommand : PDFDocumentComponents.Command
	{
		private GraphicsDocument m_document;

		/// <summary>
		/// Construction.
		/// </summary>
		public SelectAllCommand()
		{
			checkEnableState();
		}

		/// <summary>
		/// The graphics document, this command refers to.
		/// </summary>
		public GraphicsDocument Document
		{
			get
			{
				return m_document;
			}
			set
			{
				// Unsubscribing first stops the previous document's page changes from toggling
				// this command after it is replaced.
				if (null != m_document)
				{
					m_document.PageCountChanged -= new EventHandler(m_document_PageCountChanged);
				}
				m_document = value;

				if (null != m_document)
				{
					m_document.PageCountChanged += new EventHandler(m_document_PageCountChanged);
				}

				checkEnableState();
			}
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="addToHistory">Registers the execute in history.</param>
		public override void Execute(bool addToHistory)
		{
			// Execute does not read Enabled; it just returns when there is no document or view.
			if (null == m_document || null == m_document.View) return;

			IGraphicsPageView view = m_document.View.SelectedPageView;
			if (null != view)
			{
				view.SelectAll();
			}
		}

		public override void UnExecute()
		{}
		
		/// <summary>
		/// Returns false, so there is nothing for the empty UnExecute to undo.
		/// </summary>
		public override bool Reversible()
		{
			return false;
		}

		protected override void checkEnableState()
		{
			if (null == m_document)
			{
				Enabled = false;
			}
			else
			{
				if (0 == m_document.PageCount)
				{
					Enabled = false;
				}
				else
				{
					Enabled = true;
				}
			}
		}

		#region Handling events

		private void m_document_PageCountChanged(object sender, EventArgs e)
		{
			checkEnableState();
		}

		#endregion
		
	}
}

/*
 * Builds the View menu: one top-level item whose dropdown holds the document layout choices (flow
 * or tab), the toolbar display style and small-icons options, and the grid drawing, step and snap
 * options. Each leaf item is bound to one command object that createCommand makes, and create
 * builds the items from those fields, so the commands must exist before the items are built.
 * Instance() hands out one shared menu object. Setting Form subscribes to the form's
 * OnDocumentChanged event and calls Update. Update passes the form, its view's document and its
 * toolbar customization to the commands, and every document change repeats this, so the grid
 * commands follow the current document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;


namespace PDFMaker
{
	//--------------------------------
	// 表示メニュークラス。
	internal		class		ViewMenu						:	UIMenu
	{
		//------------
		// メンバ変数。
		//---------
		// メインフォームへの参照。
		private		MainForm					m_form;

		// 文書レイアウトをフロー式に変更するコマンド。
		private		FlowLayoutCommand			m_flowLayoutCommand;

		// 文書レイアウトをタブ式に変更するコマンド。
		private		TabCommand					m_tabCommand;

		// ツールバー表示スタイルを画像に変更するコマンド。
		private		ChangeDisplayStyleImageCommand	m_changeDisplayStyleImageCommand;

		// ツールバー表示スタイルを文字に変更するコマンド。
		private		ChangeDisplayStyleTextCommand	m_changeDisplayStyleTextCommand;

		// ツールバー表示スタイルを画像と文字に変更するコマンド。
		private		ChangeDisplayStyleImageAndTextCommand	m_changeDisplayStyleImageAndTextCommand;

		// ツールバーアイコンサイズを小に変更するコマンド。
		private		ChangeSmallIconsCommand		m_changeSmallIconsCommand;

		// グリッドの表示非表示を反転させるコマンド。
		private		ChangeDrawGridCommand		m_changeDrawGridCommand;

		// グリッド幅変更コマンド。
		private		ChangeGridStepCommand		m_changeGridStepCommand;

		// グリッドスナップコマンド。
		private		ChangeSnapGridCommand		m_changeSnapGridCommand;

		// シングルトンインスタンス。
		private		static		ViewMenu	m_instance;

		//------------
		// 取得、設定。
		//---------
		// MainFormのプロパティ。
		// すでに設定されていた場合イベントハンドラを解除してから設定し、イベントハンドラを登録して
		// Update()を呼び出す。
		public		MainForm		Form
		{
			set
			{
				// The casts to object make this a reference comparison. Assigning the same form
				// again returns early, so the handler is not added a second time and Update is
				// skipped.
				if ( (object)m_form == (object)value )
				{
					return;
				}
				if ( null != m_form )
				{
					// Unhook from the previous form before replacing it, so document changes on
					// that form no longer drive Update on this menu.
					m_form.OnDocumentChanged	-=	new System.EventHandler( this.m_form_OnDocumentChanged );
				}
				m_form	=	value;
				// Null is accepted and detaches the menu. Update then gives every command a null
				// form, document and toolbar customization.
				if ( null != m_form )
				{
					m_form.OnDocumentChanged	+=	new System.EventHandler( this.m_form_OnDocumentChanged );
				}

				// Runs even when value is null, so the commands stop referring to the old form and
				// its document.
				Update();
			}
		}

		//------------
		// public メソッド。
		//---------
		// シングルトンを返す静的な関数。
		public static ViewMenu Instance()
		{
			// Created on the first call only. Later calls return the same object, so a Form set
			// through one caller is seen by all of them.
			if ( null == m_instance )
			{
				m_instance	=	new ViewMenu();
			}
			return m_instance;
		}

		// 状態更新関数。
		public	override	void	Update()
		{
			// m_items is assigned in create(). Until the items exist there is nothing to refresh,
			// so an earlier Form assignment or document event does nothing here.
			if( null == m_items )
			{
				return;
			}

			// コマンドの設定。
			setForm();
			// Each of these three calls sets a separate group of commands, so their order does not
			// matter.
			setDocument();
			setToolbarCustomization();
		}

		//------------
		// protected メソッド。
		//---------
		// コマンドインスタンス。
		protected	override	void	createCommand()
		{
			// These fields must be filled before create() runs, because the item factories pass
			// them to createMyToolStripMenuItem and would otherwise bind null commands.
			m_flowLayoutCommand				=	new FlowLayoutCommand();
			m_tabCommand					=	new TabCommand();
			m_changeDisplayStyleImageCommand	=	new ChangeDisplayStyleImageCommand();
			m_changeDisplayStyleTextCommand	=	new ChangeDisplayStyleTextCommand();
			m_changeDisplayStyleImageAndTextCommand	=	new ChangeDisplayStyleImageAndTextCommand();
			m_changeSmallIconsCommand		=	new ChangeSmallIconsCommand();
			m_changeDrawGridCommand			=	new ChangeDrawGridCommand();
			m_changeGridStepCommand			=	new ChangeGridStepCommand();
			m_changeSnapGridCommand			=	new ChangeSnapGridCommand();
		}

		// メニューアイテムクリエイトメソッド。
		protected	override	void	create()
		{
			// A one-element array: View is the only top-level item, and everything else is nested
			// beneath it.
			m_items					=	new MyToolStripMenuItem[]
											{
												// 表示メニュー。
												createViewToolStripMenuItem(),
											};
		}

		//------------
		// private メソッド。
		//---------
		// MainForm Document変更イベント。
		private void m_form_OnDocumentChanged(object sender, EventArgs e)
		{
			// Re-reading the document here moves the grid commands onto the document now shown.
			Update();
		}

		// メインフォーム設定メソッド。
		private void setForm()
		{
			m_flowLayoutCommand.Form	=	m_form;
			m_tabCommand.Form			=	m_form;
		}

		// 設定メソッド。
		private void setDocument()
		{
			GraphicsDocument	document	=	null;
			// No form, or a form without a DocumentView, leaves document null. For example, a form
			// whose DocumentView is null gives all three grid commands a null document.
			if( ( m_form != null ) && ( null != m_form.DocumentView ) )
			{
				document	=	m_form.DocumentView.Document;
			}
			m_changeDrawGridCommand.Document	=	document;
			m_changeGridStepCommand.Document	=	document;
			m_changeSnapGridCommand.Document	=	document;
		}

		// 設定メソッド。
		private void setToolbarCustomization()
		{
			// With no form, the four toolbar commands get null.
			ToolbarCustomization	toolbarCustomization	=	null;
			if ( null != m_form )
			{
				toolbarCustomization	=	m_form.ToolbarCustomization;
			}
			m_changeDisplayStyleImageCommand.ToolbarCustomization			=	toolbarCustomization;
			m_changeDisplayStyleTextCommand.ToolbarCustomization			=	toolbarCustomization;
			m_changeDisplayStyleImageAndTextCommand.ToolbarCustomization	=	toolbarCustomization;
			m_changeSmallIconsCommand.ToolbarCustomization					=	toolbarCustomization;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createViewToolStripMenuItem()
		{
			MyToolStripMenuItem	item	=	new MyToolStripMenuItem();
			// Array order is the on-screen order. The separator splits the layout and toolbar
			// submenus from the three grid items.
			item.DropDownItems.AddRange( new ToolStripItem[]
				{
					createDocumentLayoutToolStripMenuItem(),
					createToolbarToolStripMenuItem(),
					createToolStripSeparator(),
					createDrawGridToolStripMenuItem(),
					createGridStepToolStripMenuItem(),
					createSnapGridToolStripMenuItem(),
				});
			item.Text				=	Properties.Resource.VIEW;
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createDocumentLayoutToolStripMenuItem()
		{
			MyToolStripMenuItem	item	=	new MyToolStripMenuItem();
			item.DropDownItems.AddRange( new ToolStripItem[]
				{
					createFlowLayoutToolStripMenuItem(),
					createTabToolStripMenuItem(),
				});
			item.Text				=	Properties.Resource.DOCUMENTLAYOUT;
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createFlowLayoutToolStripMenuItem()
		{
			MyToolStripMenuItem	item	=	createMyToolStripMenuItem( Properties.Resource.FLOWLA_MENU, m_flowLayoutCommand );
			// The layout items pass a Keys value along with the shortcut text, while the grid
			// items below pass only the text.
			addShortcutKeyData( item, "Ctrl+F", Keys.F | Keys.Control );
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createTabToolStripMenuItem()
		{
			MyToolStripMenuItem	item	=	createMyToolStripMenuItem( Properties.Resource.TAB_MENU, m_tabCommand );
			addShortcutKeyData( item, "Ctrl+T", Keys.T | Keys.Control );
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createToolbarToolStripMenuItem()
		{
			MyToolStripMenuItem	item	=	new MyToolStripMenuItem();
			item.DropDownItems.AddRange( new ToolStripItem[]
				{
					createImageToolStripMenuItem(),
					createTextToolStripMenuItem(),
					createImageAndTextToolStripMenuItem(),
					createToolStripSeparator(),
					createSmallIconsToolStripMenuItem(),
				});
			item.Text				=	Properties.Resource.TOOLBAR_MENU;
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createImageToolStripMenuItem()
		{
			// The three display-style items and the small-icons item get neither an image nor a
			// shortcut.
			MyToolStripMenuItem	item	=	createMyToolStripMenuItem( Properties.Resource.ONLYIMAGE, m_changeDisplayStyleImageCommand );
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createTextToolStripMenuItem()
		{
			MyToolStripMenuItem	item	=	createMyToolStripMenuItem( Properties.Resource.ONLYTEXT, m_changeDisplayStyleTextCommand );
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createImageAndTextToolStripMenuItem()
		{
			MyToolStripMenuItem	item	=	createMyToolStripMenuItem( Properties.Resource.IMAGEANDTEXT, m_changeDisplayStyleImageAndTextCommand );
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createSmallIconsToolStripMenuItem()
		{
			MyToolStripMenuItem	item	=	createMyToolStripMenuItem( Properties.Resource.SMALLICONS, m_changeSmallIconsCommand );
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createDrawGridToolStripMenuItem()
		{
			// This overload also takes an image file name. Only the draw-grid and snap items use
			// it.
			MyToolStripMenuItem	item	=	createMyToolStripMenuItem( Properties.Resource.DRAWGRID_MENU, "grid.png", m_changeDrawGridCommand );
			addShortcutKeyData( item, "Ctrl+G" );
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createGridStepToolStripMenuItem()
		{
			MyToolStripMenuItem	item	=	createMyToolStripMenuItem( Properties.Resource.GRIDSTEP_MENU, m_changeGridStepCommand );
			// Shortcut text only, with no image, unlike its two grid neighbours.
			addShortcutKeyData( item, "Ctrl+Q" );
			return item;
		}

		// メニューアイテムクリエイトメソッド。
		private MyToolStripMenuItem createSnapGridToolStripMenuItem()
		{
			MyToolStripMenuItem	item	=	createMyToolStripMenuItem( Properties.Resource.SNAPGRID_MENU, "snap.png", m_changeSnapGridCommand );
			addShortcutKeyData( item, "Ctrl+M" );
			return item;
		}
	}
}

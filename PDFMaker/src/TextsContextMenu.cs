/*
 * Supplies the one shared context menu for selected text blocks. It derives straight from
 * UIElementsContextMenu, so it creates its own fill, stroke and line width commands and items. The
 * UIElements setter admits only TextBlockWithCarriage bodies. Once the menu items exist, Update
 * gives the text blocks to the font, alignment, border and edit-state commands. It then gives each
 * block's bordered rectangle to the color and stroke commands, so those commands act on that
 * rectangle rather than on the text block. createCommand must have run before specialCreate, since
 * every item builder binds to an existing command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties;


namespace PDFMaker
{
	/// <summary>
	/// テキストブロック型の UIElement 用のコンテキストメニュー
	/// </summary>
	class TextsContextMenu: UIElementsContextMenu
	{
		private static TextsContextMenu m_instance;
		
		private MyToolStripMenuItem m_changeShowBordersToolStripMenuItem;
		private MyToolStripMenuItem m_changeTextsStatesToolStripMenuItem;

		/// <summary>
		/// Built in createCommand. The first six receive text blocks in setTextBlocks; the last
		/// five receive border rectangles in setShapes.
		/// </summary>
		private ChangeFontsCommand m_changeFontsCommand;
		private ChangeAlignsLeftCommand m_changeAlignsLeftCommand;
		private ChangeAlignsCenterCommand m_changeAlignsCenterCommand;
		private ChangeAlignsRightCommand m_changeAlignsRightCommand;
		private ChangeShowBordersCommand m_changeShowBordersCommand;
		private ChangeTextsStatesCommand m_changeTextsStatesCommand;
		private ChangeFillColorsCommand m_changeFillColorsCommand;
		private ChangeIsFillsCommand m_changeIsFillsCommand;
		private ChangeStrokeColorsCommand m_changeStrokeColorsCommand;
		private ChangeIsStrokesCommand m_changeIsStrokesCommand;
		private ChangeLineWidthsCommand m_changeLineWidthsCommand;

		public TextsContextMenu() : base()
		{

		}

		/// <summary>
		/// このコンテキストメニューが対象とするテキストブロックの UIElement のプロパティを取得・設定します。null を設定したときは、このコンテキストメニューが無効になります。
		/// 引数の要素が、TextBlockWithCarriage 型でないときは、ArgumentException スロー
		/// </summary>
		public override List<UIElement> UIElements
		{
			get { return base.UIElements; }

			set
			{
				if (null != value)
				{
					for (int i = 0; i < value.Count; i++)
					{
						// Each body must be a TextBlockWithCarriage. The first mismatch throws
						// before the base list is replaced, and a null or empty list passes
						// unchecked.
						if (!(value[i].Body is TextBlockWithCarriage))
							throw new ArgumentException("not valid type");
					}
				}

				base.UIElements = value;
			}
		}

		/// <summary>
		/// テキストブロック用のコンテキストメニューのインスタンスを取得します。
		/// </summary>
		/// <returns></returns>
		public static UIElementsContextMenu Instance()
		{
			// Created on the first call only; afterward the same menu is returned.
			if (null == m_instance)
			{
				m_instance = new TextsContextMenu();
			}

			return m_instance;
		}

		/// <summary>
		/// メニューを更新します。
		/// </summary>
		public override void Update()
		{
			// Before the base has built items there is nothing to bind. The text blocks are set
			// before the shapes, and both are derived from the same m_elements.
			if (null == m_items)	return;

			base.Update();
			setTextBlocks();
			setShapes();
		}

		/// <summary>
		/// コマンドを作成します。
		/// </summary>
		protected override void createCommand()
		{
			base.createCommand();

			// These commands are created here rather than inherited, because this class does not
			// derive from ShapesContextMenu.
			m_changeFontsCommand = new ChangeFontsCommand();
			m_changeAlignsLeftCommand = new ChangeAlignsLeftCommand();
			m_changeAlignsCenterCommand = new ChangeAlignsCenterCommand();
			m_changeAlignsRightCommand = new ChangeAlignsRightCommand();
			m_changeShowBordersCommand = new ChangeShowBordersCommand();
			m_changeTextsStatesCommand = new ChangeTextsStatesCommand();
			m_changeFillColorsCommand = new ChangeFillColorsCommand();
			m_changeIsFillsCommand = new ChangeIsFillsCommand();
			m_changeStrokeColorsCommand = new ChangeStrokeColorsCommand();
			m_changeIsStrokesCommand = new ChangeIsStrokesCommand();
			m_changeLineWidthsCommand = new ChangeLineWidthsCommand();
		}

		/// <summary>
		/// 特殊なメニューの作成
		/// </summary>
		protected override ToolStripItem[] specialCreate()
		{
			// Text options come first (font, alignment, border display, edit state), then a
			// separator and the color submenu.
			ToolStripItem[] list =
			{
				createToolStripSeparator(),				// セパレータ
				createChangeFontToolStripMenuItem(),	// 文字コンテキストメニュー
				createChangeAlignToolStripMenuItem(),	// テキスト配置メニュー
				createChangeShowBorderToolStripMenuItem(), // 境界線メニュー
				createChangeTextStateToolStripMenuItem(),	// 編集状態メニュー
				createToolStripSeparator(),				// セパレータ
				createColorToolStripMenuItem()			//色コントロール用メニュー
			};

			return list;
		}

		/// <summary>
		/// 色コントロール用メニュー
		/// </summary>
		/// <returns></returns>
		private MyToolStripMenuItem createColorToolStripMenuItem()
		{
			MyToolStripMenuItem item = new MyToolStripMenuItem();
			// These builders are this class's own private methods, bound to the commands created
			// above.
			item.DropDownItems.AddRange(new ToolStripItem[] { createIsFillToolStripMenuItem(), createIsStrokeToolStripMenuItem(), createFillColorToolStripMenuItem(), createStrokeColorToolStripMenuItem(), createLineWidthToolStripMenuItem() });
			item.Text = Resource.COLOR;

			return item;
		}


		/// <summary>
		/// 文字コンテキストメニュー
		/// </summary>
		private MyToolStripMenuItem createChangeFontToolStripMenuItem()
		{
			MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.FONT, m_changeFontsCommand);

			return item;
		}

		/// <summary>
		/// テキスト配置メニュー
		/// </summary>
		private MyToolStripMenuItem createChangeAlignToolStripMenuItem()
		{
			MyToolStripMenuItem item = new MyToolStripMenuItem();
			
			// Left, center and right items, each built with an icon file name and its own
			// alignment command.
			item.DropDownItems.Add(createAlignLeftToolStripButton());
			item.DropDownItems.Add(createAlignCenterToolStripButton());
			item.DropDownItems.Add(createAlignRightToolStripButton());

			item.Text = Resource.ALIGN;

			return item;
		}

		/// <summary>
		/// 文章左寄せコントロール用のボタン
		/// </summary>
		private MyToolStripMenuItem createAlignLeftToolStripButton()
		{
			MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.LEFT, "align_left.png", m_changeAlignsLeftCommand);

			return item;
		}
        
		/// <summary>
		/// 文章中央寄せコントロール用のボタン
		/// </summary>
		private MyToolStripMenuItem createAlignCenterToolStripButton()
		{
			MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.CENTER, "align_center.png", m_changeAlignsCenterCommand);

			return item;
		}
        
		/// <summary>
		/// 文章右寄せコントロール用のボタン
		/// </summary>
		private MyToolStripMenuItem createAlignRightToolStripButton()
		{
			MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.RIGHT, "align_right.png", m_changeAlignsRightCommand);

			return item;
		}

		/// <summary>
		/// 境界線コントロール用のメニュー
		/// </summary>
		private MyToolStripMenuItem createChangeShowBorderToolStripMenuItem()
		{
			// The border item and the edit-state item below are kept in fields, unlike the other
			// items.
			m_changeShowBordersToolStripMenuItem = createMyToolStripMenuItem(Resource.SHOWBORDER, m_changeShowBordersCommand);

			return m_changeShowBordersToolStripMenuItem;
		}

		/// <summary>
		/// 編集状態コントロール用のメニュー
		/// </summary>
		private MyToolStripMenuItem createChangeTextStateToolStripMenuItem()
		{
			m_changeTextsStatesToolStripMenuItem = createMyToolStripMenuItem(Resource.ISEDITBOX, m_changeTextsStatesCommand);

			return m_changeTextsStatesToolStripMenuItem;
		}

		/// <summary>
		/// 塗りつぶし色コントロール用のメニュー
		/// </summary>
		private MyToolStripMenuItem createFillColorToolStripMenuItem()
		{
			MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.FILLCOLOR, "fill_color.png", m_changeFillColorsCommand);

			return item;
		}

		/// <summary>
		/// 塗りつぶしコントロール用のメニュー
		/// </summary>
		private MyToolStripMenuItem createIsFillToolStripMenuItem()
		{
			MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.WITHFILL, "fill.png", m_changeIsFillsCommand);

			return item;
		}

		/// <summary>
		/// 境界線色コントロール用のメニュー
		/// </summary>
		private MyToolStripMenuItem createStrokeColorToolStripMenuItem()
		{
			MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.STROKECOLOR, "stroke_color.png", m_changeStrokeColorsCommand);
			
			return item;
		}

		/// <summary>
		/// 境界線コントロール用のメニュー
		/// </summary>
		private MyToolStripMenuItem createIsStrokeToolStripMenuItem()
		{
			MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.WITHSTROKE, "stroke.png", m_changeIsStrokesCommand);

			return item;
		}

		/// <summary>
		/// 境界線幅コントロール用のメニュー
		/// </summary>
		private MyToolStripMenuItem createLineWidthToolStripMenuItem()
		{
			MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.LINEWIDTH, m_changeLineWidthsCommand);

			return item;
		}

		/// <summary>
		/// テキストブロックの設定
		/// </summary>
		private void setTextBlocks()
		{
			List<TextBlockWithCarriage> textBlocks = null;
			// With no selection the list stays null, and all six commands receive null.
			if (null != m_elements && 0 != m_elements.Count)
			{
				textBlocks = new List<TextBlockWithCarriage>(m_elements.Count);
				for (int i = 0; i < m_elements.Count; i++)
				{
					// The `as` cast is non-null because the setter admitted only
					// TextBlockWithCarriage bodies.
					textBlocks.Insert(i, m_elements[i].Body as TextBlockWithCarriage);
				}
			}

			m_changeFontsCommand.TextBlocks = textBlocks;
			m_changeAlignsLeftCommand.TextBlocks = textBlocks;
			m_changeAlignsCenterCommand.TextBlocks = textBlocks;
			m_changeAlignsRightCommand.TextBlocks = textBlocks;
			m_changeShowBordersCommand.TextBlocks = textBlocks;	
			m_changeTextsStatesCommand.TextBlocks = textBlocks;
		}

		/// <summary>
		/// シェイプの設定
		/// </summary>
		private void setShapes()
		{
			List<Shape> shapes = null;
			if (null != m_elements && 0 != m_elements.Count)
			{
				shapes = new List<Shape>(m_elements.Count);
				for (int i = 0; i < m_elements.Count; i++)
				{
					// Each entry is the block's BorderedRect. Fill and stroke changes therefore
					// act on that rectangle, and its position matches the block's index in
					// m_elements.
					shapes.Insert(i, (m_elements[i].Body as TextBlockWithCarriage).BorderedRect as Shape);
				}
			}

			// All five commands share one list object, or null when nothing is selected.
			m_changeFillColorsCommand.Shapes = shapes;
			m_changeIsFillsCommand.Shapes = shapes;
			m_changeStrokeColorsCommand.Shapes = shapes;
			m_changeIsStrokesCommand.Shapes = shapes;	
			m_changeLineWidthsCommand.Shapes = shapes;
		}
	}
}

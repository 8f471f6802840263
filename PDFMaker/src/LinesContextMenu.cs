/*
 * Supplies the one shared context menu for selected line and freehand-line elements. Instance
 * creates it on first use. The UIElements setter rejects any element whose body is neither kind.
 * specialCreate appends a separator and a color submenu built from inherited stroke color and line
 * width items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties;


namespace PDFMaker
{
	/// <summary>
	/// ライン型の UIElement 用のコンテキストメニュー
	/// </summary>
	class LinesContextMenu: ShapesContextMenu
	{
		/// <summary>
		/// Holds the object returned by Instance; it stays null until the first call.
		/// </summary>
		private static LinesContextMenu m_instance;

		public LinesContextMenu() : base()
		{

		}

		/// <summary>
		/// このコンテキストメニューが対象とするラインの UIElement のプロパティを取得・設定します。null を設定したときは、このコンテキストメニューが無効になります。
		/// 引数の要素が、LineBase 型でも FreehandLineBase 型でもないときは、ArgumentException スロー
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
						// Every element is checked before anything is stored. A single wrong body,
						// such as a rectangle among two lines, throws and leaves the previous
						// selection in place. A null or empty list passes without checks.
						if (!(value[i].Body is LineBase) && !(value[i].Body is FreehandLineBase))
							throw new ArgumentException("not valid type");
					}
				}

				base.UIElements = value;				
			}
		}

		/// <summary>
		/// ライン用のコンテキストメニューのインスタンスを取得します。
		/// </summary>
		/// <returns></returns>
		public static UIElementsContextMenu Instance()
		{
			if (null == m_instance)
			{
				m_instance = new LinesContextMenu();
			}

			return m_instance;
		}

		/// <summary>
		/// 特殊なメニューの作成
		/// </summary>
		protected override ToolStripItem[] specialCreate()
		{
			ToolStripItem[] list =
			{
				createToolStripSeparator(),		// セパレータ
				createColorToolStripMenuItem()	// 色
			};

			return list;
		}

		/// <summary>
		/// 色コントロール用のメニュー
		/// </summary>
		private MyToolStripMenuItem createColorToolStripMenuItem()
		{
			MyToolStripMenuItem item = new MyToolStripMenuItem();
			// No fill items are added here; the submenu holds just the inherited stroke color and
			// line width items, in that order.
			item.DropDownItems.AddRange(new ToolStripItem[] { createStrokeColorToolStripMenuItem(), createLineWidthToolStripMenuItem() });
			item.Text = Resource.COLOR;

			return item;
		}
	}
}

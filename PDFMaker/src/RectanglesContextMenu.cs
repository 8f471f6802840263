/*
 * Supplies the one shared context menu for selected rectangle and polygon elements. Instance
 * creates it on first use. The UIElements setter refuses any element with another body type.
 * specialCreate appends a separator and a color submenu that, unlike the line menu, also offers
 * fill on/off, stroke on/off and fill color.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties;


namespace PDFMaker
{
	/// <summary>
	/// 長方形型の UIElement 用のコンテキストメニュー
	/// </summary>
	class RectanglesContextMenu: ShapesContextMenu
	{
		/// <summary>
		/// Holds the object returned by Instance; it stays null until the first call.
		/// </summary>
		private static RectanglesContextMenu m_instance;

		public RectanglesContextMenu() : base()
		{

		}

		/// <summary>
		/// このコンテキストメニューが対象とする長方形の UIElement のプロパティを取得・設定します。null を設定したときは、このコンテキストメニューが無効になります。
		/// 引数の要素が、RectangleBase 型でも PolygonBase 型でもないときは、ArgumentException スロー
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
						// Both RectangleBase and PolygonBase bodies are accepted. The first body
						// of any other type throws before base.UIElements is touched, so the old
						// selection stays.
						if (!(value[i].Body is RectangleBase) && !(value[i].Body is PolygonBase))
							throw new ArgumentException("not valid type");
					}
				}

				base.UIElements = value;
			}
		}

		/// <summary>
		/// 長方形用のコンテキストメニューのインスタンスを取得します。
		/// </summary>
		/// <returns></returns>
		public static UIElementsContextMenu Instance()
		{
			if (null == m_instance)
			{
				m_instance = new RectanglesContextMenu();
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
			// Five items, in this order: fill on/off, stroke on/off, fill color, stroke color,
			// line width.
			item.DropDownItems.AddRange(new ToolStripItem[] { createIsFillToolStripMenuItem(), createIsStrokeToolStripMenuItem(), createFillColorToolStripMenuItem(), createStrokeColorToolStripMenuItem(), createLineWidthToolStripMenuItem() });
			item.Text = Resource.COLOR;

			return item;
		}
	}
}

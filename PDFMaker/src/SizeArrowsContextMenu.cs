/*
 * Supplies the one shared context menu for selected size arrows, with extra rotation and alignment
 * submenus. Setting UIElements validates the bodies and moves the AngleChanged subscriptions from
 * the old arrows to the new ones. Update, once items exist, hands the arrow list to five commands,
 * relabels the top and bottom align items from the first arrow's angle, and fills each align
 * command with a per-arrow anchor list. The commands must exist before the items are built,
 * because the item builders bind to them; an angle change later relabels the items without a full
 * Update.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;
using PDFMaker.Properties;


namespace PDFMaker
{
    /// <summary>
    /// サイズアロー型の UIElement 用のコンテキストメニュー
    /// </summary>
    class SizeArrowsContextMenu : ShapesContextMenu
    {
        private static SizeArrowsContextMenu m_instance;
        /// <summary>
        /// Kept so updateAlignText can switch this item between LEFT and TOP after it has been
        /// created; the bottom field below is kept for RIGHT and BOTTOM the same way.
        /// </summary>
        private MyToolStripMenuItem m_topAlignsToolStripMenuItem;
        private MyToolStripMenuItem m_bottomAlignsToolStripMenuItem;
        
        /// <summary>
        /// Fixed-angle commands set in createCommand: the vertical item runs the 0-degree one and
        /// the horizontal item the 90-degree one.
        /// </summary>
        private ChangeFixedRotationSizeArrowsCommand m_changeRotation0SizeArrowsCommand;
        private ChangeFixedRotationSizeArrowsCommand m_changeRotation90SizeArrowsCommand;
        /// <summary>
        /// Align commands whose Aligns lists come from setAligns: the left command gets Top, the
        /// center command None and the right command Bottom, one entry per arrow.
        /// </summary>
        private ChangeAlignSizeArrowsCommand m_changeAlignLeftSizeArrowsCommand;
        private ChangeAlignSizeArrowsCommand m_changeAlignCenterSizeArrowsCommand;
        private ChangeAlignSizeArrowsCommand m_changeAlignRightSizeArrowsCommand;


        public SizeArrowsContextMenu() : base()
        {

        }

        /// <summary>
        /// このコンテキストメニューが対象とするサイズアローの UIElement のプロパティを取得・設定します。null を設定したときは、このコンテキストメニューが無効になります。
        /// 引数の要素が、SizeArrowBase 型でないときは、ArgumentException スロー
        /// </summary>
        public override List<UIElement> UIElements
        {
            get { return base.UIElements; }

            set
            {
                if (null != value)
                {
                    // Each body must be a SizeArrowBase. The first mismatch throws before handlers
                    // are touched or the list is stored, so the old subscriptions stay intact.
                    foreach (UIElement element in value)
                    {
                        if (!(element.Body is SizeArrowBase))
                            throw new ArgumentException("not valid type");
                    }
                }

                // すでにサイズアローが登録されているときは、そのサイズアローの角度が変わったときのイベントのハンドラーを削除
                if ((null != m_elements) && (0 != m_elements.Count))
                {
                    // The handler is detached from the current arrows first. Arrows no longer
                    // selected then stop relabeling this menu, and re-setting the same arrows does
                    // not stack a second subscription.
                    foreach (UIElement element in m_elements)
                    {
                        (element.Body as SizeArrowBase).AngleChanged -= SizeArrowContextMenu_AngleChanged;
                    }
                }

                // The subscribe step below reads m_elements after this assignment, so it relies on
                // the base setter storing the new list there.
                base.UIElements = value;

                // 新しくサイズアローが登録されたときは、そのサイズアローの角度が変わったときのイベントのハンドラーを登録
                if ((null != m_elements) && (0 != m_elements.Count))
                {
                    // One handler is attached per listed arrow. An arrow in both the old and new
                    // lists is detached above and attached once here.
                    foreach (UIElement element in m_elements)
                    {
                        (element.Body as SizeArrowBase).AngleChanged += SizeArrowContextMenu_AngleChanged;
                    }
                }
            }
        }

        /// <summary>
        /// サイズアロー用のコンテキストメニューのインスタンスを取得します。
        /// </summary>
        /// <returns></returns>
        public static UIElementsContextMenu Instance()
        {
            // Created only on the first call; later calls return the same menu.
            if (null == m_instance) m_instance = new SizeArrowsContextMenu();

            return m_instance;
        }

        /// <summary>
        /// メニューを更新します。
        /// </summary>
        public override void Update()
        {
            // Until the base has built the items there is nothing to bind. Afterward the arrows go
            // to the commands first, then the labels are refreshed, then the align lists are sized
            // to the current selection.
            if (null == m_items)	return;

            base.Update();
            setSizeArrows();
            updateAlignText();
            setAligns();
        }

        /// <summary>
        /// コマンドを作成
        /// </summary>
        protected override void createCommand()
        {
            base.createCommand();

            // Runs after the base commands exist. The align commands are identical at creation and
            // only differ by the Aligns lists that setAligns gives them.
            m_changeRotation0SizeArrowsCommand = new ChangeFixedRotationSizeArrowsCommand();
            m_changeRotation0SizeArrowsCommand.Angle = 0.0f;
            m_changeRotation90SizeArrowsCommand = new ChangeFixedRotationSizeArrowsCommand();
            m_changeRotation90SizeArrowsCommand.Angle = 90.0f;
            m_changeAlignLeftSizeArrowsCommand = new ChangeAlignSizeArrowsCommand();
            m_changeAlignCenterSizeArrowsCommand = new ChangeAlignSizeArrowsCommand();
            m_changeAlignRightSizeArrowsCommand = new ChangeAlignSizeArrowsCommand();
        }

        /// <summary>
        /// 特殊なメニューの作成
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            // Two separated groups: color, then rotation and alignment.
            ToolStripItem[] list =
            {
                createToolStripSeparator(),		// セパレータ
				createColorToolStripMenuItem(),	// 色
                createToolStripSeparator(),		// セパレータ
				createRotationToolStripMenuItem(),	// 回転
                createAlignToolStripMenuItem()	// 配置
            };

            return list;
        }

        /// <summary>
        /// サイズアローの設定
        /// </summary>
        private void setSizeArrows()
        {
            List<SizeArrowBase> sizeArrows = null;
            // With no elements the list stays null, and every command below receives null.
            if (null != m_elements && 0 != m_elements.Count)
            {
                sizeArrows = new List<SizeArrowBase>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; i++)
                {
                    // The `as` cast cannot yield null here because the UIElements setter admitted
                    // only SizeArrowBase bodies.
                    sizeArrows.Insert(i, m_elements[i].Body as SizeArrowBase);
                }
            }

            // All five commands receive the same list object.
            m_changeRotation0SizeArrowsCommand.SArrows = sizeArrows;
            m_changeRotation90SizeArrowsCommand.SArrows = sizeArrows;
            m_changeAlignLeftSizeArrowsCommand.SArrows = sizeArrows;
            m_changeAlignCenterSizeArrowsCommand.SArrows = sizeArrows;
            m_changeAlignRightSizeArrowsCommand.SArrows = sizeArrows;
        }

        /// <summary>
        /// 配置の設定
        /// </summary>
        private void setAligns()
        {
            // Runs only with a non-empty selection. With none, each align command keeps whatever
            // Aligns list it had from an earlier Update.
            if ((null != m_elements) && (0 != m_elements.Count))
            {
                m_changeAlignLeftSizeArrowsCommand.Aligns = createAlignList(AnchorStyles.Top);
                m_changeAlignCenterSizeArrowsCommand.Aligns = createAlignList(AnchorStyles.None);
                m_changeAlignRightSizeArrowsCommand.Aligns = createAlignList(AnchorStyles.Bottom);
            }
        }

        /// <summary>
        /// 配置のリストを作成
        /// </summary>
        /// <param name="align">配置</param>
        /// <returns>配置のリスト</returns>
        private List<AnchorStyles> createAlignList(AnchorStyles align)
        {
            // Builds one entry per element, all equal. For example, three arrows with
            // AnchorStyles.Top give [Top, Top, Top]. The method needs m_elements to be non-null,
            // which setAligns checks first.
            List<AnchorStyles> aligns = new List<AnchorStyles>(m_elements.Count);
            for (int i = 0; i < m_elements.Count; i++)
            {
                aligns.Insert(i, align);
            }

            return aligns;
        }


        /// <summary>
        /// 色コントロール用メニュー
        /// </summary>
        private MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DropDownItems.AddRange(new ToolStripItem[] { createStrokeColorToolStripMenuItem(), createLineWidthToolStripMenuItem() });
            item.Text = Resource.COLOR;

            return item;
        }


        /// <summary>
        /// 回転コントロール用メニュー
        /// </summary>
        private MyToolStripMenuItem createRotationToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();

            item.DropDownItems.AddRange(new ToolStripItem[] { createVerticalRotationMenuItem(), createHorizontalRotationMenuItem() });
            item.Text = Resource.ROTATION;

            return item;
        }

        /// <summary>
        /// 垂直コントロール用メニュー
        /// </summary>
        private MyToolStripMenuItem createVerticalRotationMenuItem()
        {
            // The vertical item runs the command whose angle was set to 0.
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.VERTICAL, m_changeRotation0SizeArrowsCommand);

            return item;
        }

        /// <summary>
        /// 水平コントロール用メニュー
        /// </summary>
        private MyToolStripMenuItem createHorizontalRotationMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.HORIZONTAL, m_changeRotation90SizeArrowsCommand);

            return item;
        }


        /// <summary>
        /// 配置コントロール用メニュー
        /// </summary>
        private MyToolStripMenuItem createAlignToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();
            item.DropDownItems.AddRange(new ToolStripItem[] { createTopAlignMenuItem(), createCenterAlignMenuItem(), createBottomAlignMenuItem() });
            item.Text = Resource.ALIGN;

            return item;
        }

        /// <summary>
        /// 上端コントロール用メニュー
        /// </summary>
        private MyToolStripMenuItem createTopAlignMenuItem()
        {
            string text = getTopText();

            // The initial label comes from the current selection, and the item is stored so later
            // angle changes can relabel it.
            m_topAlignsToolStripMenuItem = createMyToolStripMenuItem(text, m_changeAlignLeftSizeArrowsCommand);

            return m_topAlignsToolStripMenuItem;
        }

        /// <summary>
        /// 中央コントロール用メニュー
        /// </summary>
        private MyToolStripMenuItem createCenterAlignMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.CENTER, m_changeAlignCenterSizeArrowsCommand);

            return item;
        }

        /// <summary>
        /// 下端コントロール用メニュー
        /// </summary>
        private MyToolStripMenuItem createBottomAlignMenuItem()
        {
            string text = getBottomText();

            // This item is stored for the same reason as the top item.
            m_bottomAlignsToolStripMenuItem = createMyToolStripMenuItem(text, m_changeAlignRightSizeArrowsCommand);

            return m_bottomAlignsToolStripMenuItem;
        }


        /// <summary>
        /// サイズアローの角度が変わった時の処理
        /// </summary>
        private void SizeArrowContextMenu_AngleChanged(object sender, EventArgs e)
        {
            // Fired by any subscribed arrow when its angle changes; only the two labels are
            // refreshed.
            updateAlignText();
        }


        /// <summary>
        /// 配置のテキストを更新
        /// </summary>
        private void updateAlignText()
        {
            // Topの項目の更新
            string topText = getTopText();
            // Both stored items are relabeled from the current first arrow, so this needs
            // specialCreate to have set them.
            setTextMyToolStripMenuItem(m_topAlignsToolStripMenuItem, topText);

            // Bottomの項目の更新
            string bottomText = getBottomText();
            setTextMyToolStripMenuItem(m_bottomAlignsToolStripMenuItem, bottomText);
        }

        /// <summary>
        /// Topの配置のテキスト取得
        /// </summary>
        /// <returns>テキスト</returns>
        private string getTopText()
        {
            string text = Resource.TOP;

            // Only the first arrow decides, using an exact float comparison. An angle of 0 gives
            // LEFT; 90, or even 0.001, gives TOP. With no selection the default TOP remains.
            if ((null != m_elements) && (0 != m_elements.Count))
            {
                // 角度が0度の時は、「左寄」、0度以外の時は、「上寄」
                if (0.0f == (m_elements[0].Body as SizeArrowBase).Angle)    text = Resource.LEFT;
                else text = Resource.TOP;
            }

            return text;
        }

        /// <summary>
        /// Bottomの配置のテキスト取得
        /// </summary>
        /// <returns>テキスト</returns>
        private string getBottomText()
        {
            string text = Resource.BOTTOM;

            if ((null != m_elements) && (0 != m_elements.Count))
            {
                // 角度が0度の時は、「右寄」、0度以外の時は、「下寄」
                if (0.0f == (m_elements[0].Body as SizeArrowBase).Angle)    text = Resource.RIGHT;
                else text = Resource.BOTTOM;
            }

            return text;
        }
    }
}

/*
 * Builds the right-click menu for text elements and binds a fixed set of command objects to its
 * items. createCommand makes the commands, and specialCreate or specialCreateForFiller wraps them
 * in menu items. Update then gives each command the current document presenter and a target. Most
 * commands target the text element itself. The fill, stroke and line width commands instead get a
 * separate shape built from the text block's bordered rectangle. A single shared menu is reached
 * through Instance.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
namespace PDFDocumentComponents
{
    /// <summary>
    /// A context menu only for elements whose Body is a TextBlockWithCarriage; the UIElement setter
    /// rejects any other body type.
    /// </summary>
    public class TextContextMenu : UIElementContextMenu
    {
        #region Static fields
        /// <summary>
        /// One shared menu is kept, created on first request; later calls return it even when they
        /// pass a different presenter.
        /// </summary>
        static TextContextMenu instance;
        #endregion

        #region Fields
        /// <summary>
        /// Each of the 23 command fields below is created once in createCommand and bound to the
        /// menu items built from it. Update reassigns the presenter and target on every call.
        /// </summary>
        ChangeFontCommand changeFontCommand;
        /// <summary>
        /// The three alignment fields share one command type and differ only by the
        /// HorizontalAlignment given at construction, so each menu entry carries its own fixed
        /// value.
        /// </summary>
        ChangeTextAlignCommand changeTextAlignLeftCommand;
        ChangeTextAlignCommand changeTextAlignCenterCommand;
        ChangeTextAlignCommand changeTextAlignRightCommand;
        ChangeShowBorderCommand changeShowBorderCommand;
        ChangeTextStateCommand changeTextStateCommand;
        /// <summary>
        /// The five commands from here through changeLineWidthCommand are the only ones given a
        /// Shape, in setShape, instead of a TextBlock.
        /// </summary>
        ChangeFillColorCommand changeFillColorCommand;
        ChangeIsFillCommand changeIsFillCommand;
        ChangeStrokeColorCommand changeStrokeColorCommand;
        ChangeIsStrokeCommand changeIsStrokeCommand;
        ChangeLineWidthCommand changeLineWidthCommand;
        ChangeMultilineCommand changeMultilineCommand;
        ChangeMaxLengthCommand changeMaxLengthCommand;
        ChangeWordwrapCommand changeWordwrapCommand;
        ChangeLineSpacingCommand changeLineSpacingCommand;
        ChangeCharPitchCommand changeCharPitchCommand;
        ChangeRightToLeftCommand changeRightToLeftCommand;
        ChangeRequiredForFillingCommand changeRequiredForFillingCommand;
        ChangeFormatCommand changeFormatCommand;
        /// <summary>
        /// The three orientation fields share one type and differ only by the Rotation passed in
        /// createCommand.
        /// </summary>
        ChangeTextOrientationCommand changeTextOrientationHorzLRCommand;
        ChangeTextOrientationCommand changeTextOrientationVertUDCommand;
        ChangeTextOrientationCommand changeTextOrientationVertDUCommand;
        /// <summary>
        /// Unlike the other text commands, this one is given its target through an Element
        /// property.
        /// </summary>
        DecreaseTextWidthCommand decreaseTextWidthCommand;

        #endregion

        #region Pructors
        /// <summary>
        /// Only forwards the presenter to the base class; this class adds no state of its own here.
        /// </summary>
        public TextContextMenu(MainAppPresenter appPresenter) : base(appPresenter) { }
        #endregion

        #region Properties
        /// <summary>
        /// The getter passes straight through, so only assignment adds behaviour.
        /// </summary>
        public override UIElement UIElement
        {
            // Returns whatever the base class holds, which may be null after the menu is detached.
            get { return base.UIElement; }
            set
            {
                // Null is allowed so the menu can be detached; any other element must hold a
                // TextBlockWithCarriage, because setShape casts it.
                if (null != value && !(value.Body is TextBlockWithCarriage))
                    throw new System.ArgumentException("not valid type");
                // Runs only after the type check passes. If an element with another body type is
                // assigned, ArgumentException is thrown and the previously stored element stays in
                // place.
                base.UIElement = value;
            }
        }

        #endregion

        #region static methods
        /// <summary>
        /// Lazily creates the single shared menu; the appPresenter argument is used only on the
        /// first call.
        /// </summary>
        public static UIElementContextMenu Instance(MainAppPresenter appPresenter)
        {
            // For example, a first call with presenter A creates the menu. A later call with
            // presenter B gets back that same menu, still built with A.
            if (null == instance)
                instance = new TextContextMenu(appPresenter);
            // The menu is returned through its base type, so callers reach it only through the
            // UIElementContextMenu API.
            return instance;
        }
        #endregion

        #region UIElementContextMenu overriding
        public override void Update()
        {
            // Nothing is wired before the items exist; the commands are given their presenter and
            // targets only after the menu has been built.
            if (null == m_items)
                return;
            // base.Update runs before the three setters below, so its work is done before the
            // commands read m_docPresenter and m_element.
            base.Update();
            // The presenter is copied into every command on each Update, so a command always uses
            // the presenter from the most recent call.
            setDocumentPresenter();
            // Binds the element to 18 of the commands, leaving out the five shape-based ones.
            setTextBlock();
            // setShape runs last so the fill and stroke commands receive a shape made from the
            // current element.
            setShape();
        }

        /// <summary>
        /// base.createCommand runs first so the base menu's own commands exist before the 23 text
        /// commands are added.
        /// </summary>
        protected override void createCommand()
        {
            base.createCommand();
            changeFontCommand = new ChangeFontCommand();
            // Each alignment item gets its own command instance with a fixed alignment, so
            // clicking an entry needs no argument.
            changeTextAlignLeftCommand = new ChangeTextAlignCommand(HorizontalAlignment.Left);
            changeTextAlignCenterCommand = new ChangeTextAlignCommand(HorizontalAlignment.Center);
            changeTextAlignRightCommand = new ChangeTextAlignCommand(HorizontalAlignment.Right);
            changeShowBorderCommand = new ChangeShowBorderCommand();
            changeTextStateCommand = new ChangeTextStateCommand();
            changeFillColorCommand = new ChangeFillColorCommand();
            changeIsFillCommand = new ChangeIsFillCommand();
            changeStrokeColorCommand = new ChangeStrokeColorCommand();
            changeIsStrokeCommand = new ChangeIsStrokeCommand();
            changeLineWidthCommand = new ChangeLineWidthCommand();
            changeMultilineCommand = new ChangeMultilineCommand();
            changeMaxLengthCommand = new ChangeMaxLengthCommand();
            changeWordwrapCommand = new ChangeWordwrapCommand();
            changeLineSpacingCommand = new ChangeLineSpacingCommand();
            changeCharPitchCommand = new ChangeCharPitchCommand();
            changeRightToLeftCommand = new ChangeRightToLeftCommand();
            changeRequiredForFillingCommand = new ChangeRequiredForFillingCommand();
            changeFormatCommand = new ChangeFormatCommand();
            // Rotate_0 is the plain horizontal left-to-right orientation.
            changeTextOrientationHorzLRCommand = new ChangeTextOrientationCommand(Rotation.Rotate_0);
            // The vertical top-down entry uses a 90 degree rotation, and bottom-up uses 270.
            changeTextOrientationVertUDCommand = new ChangeTextOrientationCommand(Rotation.Rotate_90);
            changeTextOrientationVertDUCommand = new ChangeTextOrientationCommand(Rotation.Rotate_270);
            decreaseTextWidthCommand = new DecreaseTextWidthCommand();
        }

        /// <summary>
        /// The list order is the menu order. Without project-specific items there are 16 entries,
        /// with separators at positions 0, 6 and 8. FormPilot projects get 18 entries,
        /// PdfCreatorPilot gets 17.
        /// </summary>
        protected override ToolStripItem[] specialCreate()
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            // The text-specific block opens with a separator.
            items.Add(createToolStripSeparator());
            // The decrease-width item comes first in the block, ahead of font and alignment.
            items.Add(createDecreaseTextWidthToolStripMenuItem());
            items.Add(createFontToolStripMenuItem());
            items.Add(createAlignToolStripMenuItem());
            items.Add(createShowBorderToolStripMenuItem());
            items.Add(createWithEditBoxToolStripMenuItem());
            items.Add(createToolStripSeparator());
            items.Add(createFillAndStrokeToolStripMenuItem());
            items.Add(createToolStripSeparator());
            items.Add(createOrientationToolStripMenuItem());
            items.Add(createRightToToolStripMenuItem());
            items.Add(createCharPitchToolStripMenuItem());
            items.Add(createLineSpacingToolStripMenuItem());
            items.Add(createWordWrapToolStripMenuItem());
            items.Add(createMultilineToolStripMenuItem());
            items.Add(createMaxLengthToolStripMenuItem());
            // The product type decides which items are added: the three FormPilot types add the
            // required-for-filling and format items, PdfCreatorPilot adds format only, and any
            // other type adds neither.
            if (ProjectType.FormPilotHome == m_appPresenter.Project ||
                ProjectType.FormPilotOffice == m_appPresenter.Project ||
                ProjectType.FormPilotPro == m_appPresenter.Project)
            {
                // The required-for-filling item is added only in this branch.
                items.Add(createRequiredForFillingToolStripMenuItem());
                items.Add(createFormatToolStripMenuItem());
            }
            // A project matches at most one of the two conditions, so the format item is added at
            // most once. Each branch builds a new item that shares the same changeFormatCommand.
            if (ProjectType.PdfCreatorPilot == m_appPresenter.Project )
            {
                items.Add(createFormatToolStripMenuItem());
            }
            // Returns a new array on each call, so every build yields fresh ToolStripItem objects.
            return items.ToArray();
        }

        /// <summary>
        /// The filler menu offers only font and alignment after a separator.
        /// </summary>
        protected override ToolStripItem[] specialCreateForFiller()
        {
            // These font and align items use the same command fields as the full menu, so Update
            // binds them just the same.
            return new ToolStripItem[] { createToolStripSeparator(), createFontToolStripMenuItem(), createAlignToolStripMenuItem() };
        }
        #endregion
        #region private methods
        /// <summary>
        /// Builds the COLOR submenu with five entries: the fill and stroke toggles, then the two
        /// colours, then line width. All five commands get their target from setShape.
        /// </summary>
        private MyToolStripMenuItem createFillAndStrokeToolStripMenuItem()
        {
            MyToolStripMenuItem fillToolStripMenu = new MyToolStripMenuItem();
            fillToolStripMenu.DropDownItems.AddRange(new ToolStripItem[] {
                    createIsFillToolStripMenuItem(),
                    createIsStrokeToolStripMenuItem(),

                    createFillToolStripMenuItem(),
                    createStrokeToolStripMenuItem(),
                    createLineWidthToolStripMenuItem()});
            // The label is taken from the resource strings like every other item here.
            fillToolStripMenu.Text = Properties.Resource.COLOR;
            return fillToolStripMenu;
        }
        /// <summary>
        /// Uses the overload without an image: a label plus the command the item runs.
        /// </summary>
        private MyToolStripMenuItem createFontToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.FONT, changeFontCommand);
            return toolStripMenuItem;
        }
        /// <summary>
        /// Builds the ALIGN submenu with left, center and right entries in that order.
        /// </summary>
        private MyToolStripMenuItem createAlignToolStripMenuItem()
        {
            MyToolStripMenuItem alignMenu = new MyToolStripMenuItem();
            alignMenu.DropDownItems.Add(createAlignLeftToolStripMenuItem());
            alignMenu.DropDownItems.Add(createAlignCenterToolStripMenuItem());
            alignMenu.DropDownItems.Add(createAlignRightToolStripMenuItem());
            alignMenu.Text = Properties.Resource.ALIGN;
            return alignMenu;
        }
        /// <summary>
        /// Uses the overload that also takes an image file name, "align_left.png" here.
        /// </summary>
        private MyToolStripMenuItem createAlignLeftToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuitem = createMyToolStripMenuItem(Properties.Resource.LEFT, "align_left.png", changeTextAlignLeftCommand);
            return toolStripMenuitem;
        }
        private MyToolStripMenuItem createAlignCenterToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuitem = createMyToolStripMenuItem(Properties.Resource.CENTER, "align_center.png", changeTextAlignCenterCommand);
            return toolStripMenuitem;
        }
        private MyToolStripMenuItem createAlignRightToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuitem = createMyToolStripMenuItem(Properties.Resource.RIGHT, "align_right.png", changeTextAlignRightCommand);
            return toolStripMenuitem;
        }
        /// <summary>
        /// Builds the ORIENTATION submenu. The third entry comes from
        /// createOrientationVertLUToolStripMenuItem, which binds the 270 degree command.
        /// </summary>
        private MyToolStripMenuItem createOrientationToolStripMenuItem()
        {
            MyToolStripMenuItem orientationMenu = new MyToolStripMenuItem();
            orientationMenu.DropDownItems.Add(createOrientationHorzLRToolStripMenuItem());
            orientationMenu.DropDownItems.Add(createOrientationVertUDToolStripMenuItem());
            orientationMenu.DropDownItems.Add(createOrientationVertLUToolStripMenuItem());
            orientationMenu.Text = Properties.Resource.ORIENTATION;
            return orientationMenu;
        }
        /// <summary>
        /// Bound to the Rotate_0 command.
        /// </summary>
        private MyToolStripMenuItem createOrientationHorzLRToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuitem = createMyToolStripMenuItem(Properties.Resource.HORIZONTALLEFTRIGTH, changeTextOrientationHorzLRCommand);
            return toolStripMenuitem;
        }
        /// <summary>
        /// Bound to the Rotate_90 command under the VERTICALTOPDOWN label.
        /// </summary>
        private MyToolStripMenuItem createOrientationVertUDToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuitem = createMyToolStripMenuItem(Properties.Resource.VERTICALTOPDOWN, changeTextOrientationVertUDCommand);
            return toolStripMenuitem;
        }
        /// <summary>
        /// Uses the VERTICALBOTTOMUP label with changeTextOrientationVertDUCommand, the Rotate_270
        /// instance.
        /// </summary>
        private MyToolStripMenuItem createOrientationVertLUToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuitem = createMyToolStripMenuItem(Properties.Resource.VERTICALBOTTOMUP, changeTextOrientationVertDUCommand);
            return toolStripMenuitem;
        }
        /// <summary>
        /// Runs changeShowBorderCommand, which targets the text element and not the separate shape.
        /// </summary>
        private MyToolStripMenuItem createShowBorderToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.SHOWBORDER, changeShowBorderCommand);
            return toolStripMenuItem;
        }
        /// <summary>
        /// The ISEDITBOX entry is backed by changeTextStateCommand.
        /// </summary>
        private MyToolStripMenuItem createWithEditBoxToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.ISEDITBOX, changeTextStateCommand);
            return toolStripMenuItem;
        }

        /// <summary>
        /// The fill colour command acts on the shape from setShape, not on the text block.
        /// </summary>
        private MyToolStripMenuItem createFillToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.FILLCOLOR, "fill_color.png", changeFillColorCommand);
            return toolStripMenuItem;
        }
        /// <summary>
        /// This fill toggle sits first in the COLOR submenu.
        /// </summary>
        private MyToolStripMenuItem createIsFillToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.WITHFILL, "fill.png", changeIsFillCommand);
            return toolStripMenuItem;
        }
        /// <summary>
        /// Like the fill colour command, the stroke colour command targets the shape from setShape.
        /// </summary>
        private MyToolStripMenuItem createStrokeToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.STROKECOLOR, "stroke_color.png", changeStrokeColorCommand);
            return toolStripMenuItem;
        }
        private MyToolStripMenuItem createIsStrokeToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.WITHSTROKE, "stroke.png", changeIsStrokeCommand);
            return toolStripMenuItem;
        }
        /// <summary>
        /// Line width is set on the same shape object as the fill and stroke commands.
        /// </summary>
        private MyToolStripMenuItem createLineWidthToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.LINEWIDTH, changeLineWidthCommand);
            return toolStripMenuItem;
        }
        private MyToolStripMenuItem createMultilineToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.MULTILINE, changeMultilineCommand);
            return toolStripMenuItem;
        }
        private MyToolStripMenuItem createMaxLengthToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.MAXLENGTH, changeMaxLengthCommand);
            return toolStripMenuItem;
        }
        private MyToolStripMenuItem createWordWrapToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.WORDWRAP, changeWordwrapCommand);
            return toolStripMenuItem;
        }
        private MyToolStripMenuItem createLineSpacingToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.LINESPACING, changeLineSpacingCommand);
            return toolStripMenuItem;
        }
        private MyToolStripMenuItem createCharPitchToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.CHARPITCH, changeCharPitchCommand);
            return toolStripMenuItem;
        }
        private MyToolStripMenuItem createRightToToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.RIGHTTOLEFT, changeRightToLeftCommand);
            return toolStripMenuItem;
        }
        /// <summary>
        /// Built only for the three FormPilot project types. Its command still receives a presenter
        /// and TextBlock on every Update.
        /// </summary>
        private MyToolStripMenuItem createRequiredForFillingToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.REQUIREDFORFILLING, changeRequiredForFillingCommand);
            return toolStripMenuItem;
        }

        /// <summary>
        /// Called from both project branches in specialCreate, so it may run for either FormPilot
        /// or PdfCreatorPilot.
        /// </summary>
        private MyToolStripMenuItem createFormatToolStripMenuItem()
        {
            // The ellipsis on the label shows that the item opens a dialog.
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.FORMAT + "...", changeFormatCommand);
            return toolStripMenuItem;
        }
        
        /// <summary>
        /// Runs decreaseTextWidthCommand, the one command bound through Element.
        /// </summary>
        private MyToolStripMenuItem createDecreaseTextWidthToolStripMenuItem()
        {
            MyToolStripMenuItem toolStripMenuItem = createMyToolStripMenuItem(Properties.Resource.DECREASE_TEXTWIDTH, decreaseTextWidthCommand);
            return toolStripMenuItem;
        }
        /// <summary>
        /// Every one of the 23 text commands gets the same presenter reference.
        /// </summary>
        private void setDocumentPresenter()
        {
            changeFontCommand.DocumentPresenter = m_docPresenter;
            changeTextAlignLeftCommand.DocumentPresenter = m_docPresenter;
            changeTextAlignCenterCommand.DocumentPresenter = m_docPresenter;
            changeTextAlignRightCommand.DocumentPresenter = m_docPresenter;
            changeShowBorderCommand.DocumentPresenter = m_docPresenter;
            changeTextStateCommand.DocumentPresenter = m_docPresenter;
            changeFillColorCommand.DocumentPresenter = m_docPresenter;
            changeIsFillCommand.DocumentPresenter = m_docPresenter;
            changeStrokeColorCommand.DocumentPresenter = m_docPresenter;
            changeIsStrokeCommand.DocumentPresenter = m_docPresenter;
            changeLineWidthCommand.DocumentPresenter = m_docPresenter;
            changeMultilineCommand.DocumentPresenter = m_docPresenter;
            changeMaxLengthCommand.DocumentPresenter = m_docPresenter;
            changeWordwrapCommand.DocumentPresenter = m_docPresenter;
            changeLineSpacingCommand.DocumentPresenter = m_docPresenter;
            changeCharPitchCommand.DocumentPresenter = m_docPresenter;
            changeRightToLeftCommand.DocumentPresenter = m_docPresenter;
            changeRequiredForFillingCommand.DocumentPresenter = m_docPresenter;
            changeFormatCommand.DocumentPresenter = m_docPresenter;
            changeTextOrientationHorzLRCommand.DocumentPresenter = m_docPresenter;
            changeTextOrientationVertUDCommand.DocumentPresenter = m_docPresenter;
            changeTextOrientationVertDUCommand.DocumentPresenter = m_docPresenter;
            decreaseTextWidthCommand.DocumentPresenter = m_docPresenter;
        }
        /// <summary>
        /// Gives m_element to 17 commands as TextBlock and to one as Element. Together with the
        /// five in setShape, that covers all 23.
        /// </summary>
        private void setTextBlock()
        {
            // The fill, stroke and line width commands are left out here; they get a separate
            // shape from setShape.
            changeFontCommand.TextBlock = m_element;
            changeTextAlignLeftCommand.TextBlock = m_element;
            changeTextAlignCenterCommand.TextBlock = m_element;
            changeTextAlignRightCommand.TextBlock = m_element;
            changeShowBorderCommand.TextBlock = m_element;
            changeTextStateCommand.TextBlock = m_element;
            changeMultilineCommand.TextBlock = m_element;
            changeMaxLengthCommand.TextBlock = m_element;
            changeWordwrapCommand.TextBlock = m_element;
            changeLineSpacingCommand.TextBlock = m_element;
            changeCharPitchCommand.TextBlock = m_element;
            changeRightToLeftCommand.TextBlock = m_element;
            changeRequiredForFillingCommand.TextBlock = m_element;
            changeFormatCommand.TextBlock = m_element;
            changeTextOrientationHorzLRCommand.TextBlock = m_element;
            changeTextOrientationVertUDCommand.TextBlock = m_element;
            changeTextOrientationVertDUCommand.TextBlock = m_element;
            // This command receives the element through Element rather than TextBlock.
            decreaseTextWidthCommand.Element = m_element;
        }
        /// <summary>
        /// Builds a fresh shape on every Update, so the colour commands never keep a rectangle from
        /// an earlier element.
        /// </summary>
        private void setShape()
        {
            // Stays null when no element is attached.
            UIElement uiElement = null;
            // Guards the cast below, which needs a non-null element. The UIElement setter has
            // already ensured the body is a TextBlockWithCarriage.
            if (null != m_element)
            {
                // The colour commands work on a new UIElement built from the bordered rectangle at
                // the same location, not on the text element itself.
                uiElement = new UIElement((m_element.Body as TextBlockWithCarriage).BorderedRect, m_element.Location);
                // The shape is given the text element's page.
                uiElement.Body.Page = m_element.Body.Page;
            }
            // When no element is set, the shape commands are all given null.
            changeFillColorCommand.Shape = uiElement;
            // All five commands get the same shape reference, so a change made through one is seen
            // by the others until the next Update.
            changeIsFillCommand.Shape = uiElement;
            changeStrokeColorCommand.Shape = uiElement;
            changeIsStrokeCommand.Shape = uiElement;
            // Line width is set last and uses the same shape as the other four.
            changeLineWidthCommand.Shape = uiElement;
        }
        #endregion
    }
}

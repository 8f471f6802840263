/*
 * Provides the context menu for elements whose body is a RadioButtonBase. It extends the shape
 * menu with a separator, a checked-state item, a group-name item and a colour submenu for fill and
 * font colour. Assigning UIElement runs this class's type check and then ShapeContextMenu's check
 * before the base stores the element and calls the virtual Update. That reaches this override,
 * which refreshes the general and shape commands through base.Update and then hands the radio
 * button to its own two commands.
 */
using PDFDocumentComponents;
using PDFMaker.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PDFMaker
{
    class RadioButtonContextMenu : ShapeContextMenu
    {
        #region instance

        /// <summary>
        /// This is separate from the m_instance fields of the base classes, so each menu type keeps
        /// its own single instance.
        /// </summary>
        static RadioButtonContextMenu m_instance = null;

        public RadioButtonContextMenu()
            : base()
        {
        }

        #endregion

        #region property

        public override UIElement UIElement
        {
            get
            {
                return base.UIElement;
            }
            set
            {
                if (null != value)
                {
                    // Null is let through to clear the element. A non-null value must have a
                    // RadioButtonBase body, and it then also has to pass the Shape check in the
                    // base setter.
                    if (!(value.Body is RadioButtonBase)) throw new System.ArgumentException("not valid type");
                }
                base.UIElement = value;
            }
        }

        /// <summary>
        /// Hides the base Instance with new, so the type named at the call site decides which
        /// singleton comes back. The result is typed as UIElementContextMenu.
        /// </summary>
        public static new UIElementContextMenu Instance()
        {
            if (null == m_instance)
            {
                m_instance = new RadioButtonContextMenu();
            }
            return m_instance;
        }

        #endregion // property
        
        #region override from base class

        public override void Update()
        {
            if (null == m_items) return;

            base.Update();

            // Runs after base.Update has set the document, page, element and shape commands, so
            // the radio commands are set last.
            setRadioButton();
        }

        protected override void createCommand()
        {
            base.createCommand();

            // Both commands must exist before specialCreate runs, because each item is built
            // around the object the field holds at that moment.
            m_changeCheckedStateCommand = new ChangeRadioButtonCheckedStateCommand();
            m_changeGroupNameCommand = new ChangeRadioButtonGroupNameCommand();
        }
        #endregion // override from base class

        #region createItem
        protected override ToolStripItem[] specialCreate()
        {
            ToolStripItem[] items =
            {
                createToolStripSeparator(),
                createCheckedToolStripMenuItem(),
                createChangeGroupNameToolStripMenuItem(),
                createColorToolStripMenuItem()
            };

            return items;
        }

        MyToolStripMenuItem createCheckedToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.CHECK, m_changeCheckedStateCommand);
            return item;
        }

        MyToolStripMenuItem createChangeGroupNameToolStripMenuItem()
        {
            MyToolStripMenuItem item = createMyToolStripMenuItem(Resource.GROUPNAME, m_changeGroupNameCommand);
            return item;
        }

        MyToolStripMenuItem createColorToolStripMenuItem()
        {
            MyToolStripMenuItem item = new MyToolStripMenuItem();

            ToolStripItemCollection items = item.DropDownItems;
            items.AddRange(new ToolStripItem[]
                {
                    createFillColorToolStripMenuItem(),
                    createFontColorToolStripMenuItem()
                });
            item.Text = Resource.COLOR;

            return item;
        }

        #endregion // createItem

        #region update

        void setRadioButton()
        {
            RadioButtonBase radioButton = null;
            if (null != m_element)
            {
                // `as` yields null when the body is not a radio button, so both commands then get
                // null, just as when no element is set.
                radioButton = m_element.Body as RadioButtonBase;
            }
            m_changeCheckedStateCommand.RadioButton = radioButton;
            m_changeGroupNameCommand.RadioButton = radioButton;
        }
        #endregion // update

        #region field

        ChangeRadioButtonCheckedStateCommand m_changeCheckedStateCommand = null;
        ChangeRadioButtonGroupNameCommand m_changeGroupNameCommand = null;

        #endregion // field
    }
}

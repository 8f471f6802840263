/*
 * Specializes the shapes toolbar for radio buttons. A list set through UIElements must hold only
 * RadioButtonBase bodies. Update first refreshes the page, element and shape commands through
 * ShapesToolbar, then hands the same selection, cast to RadioButtonBase, to the group-name
 * command. The group-name combo is bound to that command, so createCommand has to run before the
 * combo is built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
    class RadioButtonsToolbar : ShapesToolbar
    {
        static private RadioButtonsToolbar m_instance;

        /// <summary>
        /// Created in createCommand and refilled by setRadioButtons on every Update; the group-name
        /// combo is bound to this instance.
        /// </summary>
        private RadioButtonsGroupNamesChangedCommand m_changeGroupNamesCommand;

        public RadioButtonsToolbar()
            : base()
        {
        }

        override public List<UIElement> UIElements
        {
            get
            {
                return base.UIElements;
            }

            set
            {
                if (null != value)
                {
                    // The list is validated here and again in ShapesToolbar's setter, which also
                    // requires each Body to be a Shape. No element is stored unless every body
                    // passes both checks.
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (!(value[i].Body is RadioButtonBase))
                            throw new System.ArgumentException("not valid type");
                    }
                }

                base.UIElements = value;
            }
        }

        static new public UIElementsToolbar Instance()
        {
            if (null == m_instance)
            {
                m_instance = new RadioButtonsToolbar();
            }
            return m_instance;
        }

        override public void Update()
        {
            // m_items is assigned in create, so until the items exist the whole refresh, including
            // the base classes' refresh, is skipped.
            if (null == m_items)
                return;

            // The base refresh sets the page, elements and shape lists first; the radio-button
            // list is set last.
            base.Update();

            this.setRadioButtons();
        }

        override protected void createCommand()
        {
            // The base calls create the freeze, ordering and shape commands before the group-name
            // command is added.
            base.createCommand();

            m_changeGroupNamesCommand = new RadioButtonsGroupNamesChangedCommand();
        }

        protected override ToolStripItem[] specialCreate()
        {
            // A group-name combo between separators, then fill and font color: 5 general plus 5
            // here gives 10 items.
            ToolStripItem[] parts =
            { 
                this.createToolStripSeparator(),
                this.createGroupNameToolStripComboBox(),
                this.createToolStripSeparator(),
                this.createFillColorToolStripButton(),
                this.createFontColorToolStripButton()
            };

            return parts;
        }

        private MyToolStripComboBox createGroupNameToolStripComboBox()
        {
            // Reads m_changeGroupNamesCommand, so createCommand must already have run.
            MyToolStripComboBoxForGroupName combo =
              this.createMyToolStripComboBoxForGroupName(Properties.Resource.GROUPNAME, m_changeGroupNamesCommand);
            return combo;
        }

        private void setRadioButtons()
        {
            List<RadioButtonBase> radioButtons = null;

            // A null or empty selection gives the command null, not an empty list.
            if (m_elements != null && 0 != m_elements.Count)
            {
                radioButtons = new List<RadioButtonBase>(m_elements.Count);
                for (int i = 0; i < m_elements.Count; i++)
                {
                    // Insert at i on a list filled in order is the same as Add. The setter's type
                    // check keeps the as-cast from producing null.
                    radioButtons.Insert(i, m_elements[i].Body as RadioButtonBase);
                }
            }

            m_changeGroupNamesCommand.RadioButtons = radioButtons;
        }
    }
} 

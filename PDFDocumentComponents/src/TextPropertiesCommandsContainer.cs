/*
 * Keeps a property-grid settings object and a set of change commands in step, with one command per
 * text-field attribute and three for text orientation. The constructor links the settings back to
 * this container and builds every command. The presenter and element setters push the current
 * references into all commands through UpdateCommand. CheckItemsStates runs from commands to
 * settings: each command recomputes its enabled and checked state, those values are copied into
 * the settings, and for a single element the name autocompletion list is refreshed. The
 * *_ValueChaged methods run the other way: when a settings value differs from its command, they
 * push it into the command, call Execute and return true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Класс описывает контейнер команд для свойств элемента компонента Настройки текстовых полей
    /// </summary>
    public class TextPropertiesCommandsContainer
    {
        /// <summary>
        /// Свойства текстового элемента
        /// </summary>
        private TextPropertiesSettings myProperties;
        /// <summary>
        /// Ссылка на представление главного приложения
        /// </summary>
        private MainAppPresenter myMainAppPresenter;
        /// <summary>
        /// Ссылка на презинтер документа
        /// </summary>
        private DocumentPresenter myDocumentPresenter;
        /// <summary>
        /// Ссылка на контейнер представления текстовых объектов
        /// </summary>
        private List<UIElement> myUIElements;
        /// <summary>
        /// Признак того, что объект грида связан с одним элементом
        /// </summary>
        private bool myIsSingle;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Показывать границы
        /// </summary>
        private ChangeShowBordersCommand myChangeShowBordersCommand;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Состояние поля
        /// </summary>
        private ChangeTextsStatesCommand myChangeEditStatesCommand;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Вправо-Влево
        /// </summary>
        private ChangeRightToLeftsCommand myChangeRightToLeftsCommand;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Переносить слова
        /// </summary>
        private ChangeWordwrapsCommand myChangeWordwrapsCommand;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Многострочный
        /// </summary>
        private ChangeMultilinesCommand myChangeMultilinesCommand;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Направление текста на 0
        /// </summary>
        private ChangeTextOrientationsCommand myChangeTextOrientationsCommand0;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Направление текста на 90
        /// </summary>
        private ChangeTextOrientationsCommand myChangeTextOrientationsCommand90;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Направление текста на 270
        /// </summary>
        private ChangeTextOrientationsCommand myChangeTextOrientationsCommand270;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Формат
        /// </summary>
        private ChangeFormatCommand myChangeFormatCommand;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Максимальное число симвлосв
        /// </summary>
        private ChangeMaxLengthsCommand myChangeMaxLengthsCommand;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Межстрочное расстояние
        /// </summary>
        private ChangeLineSpacingsCommand myChangeLineSpacingsCommand;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Межсимвольное расстояние
        /// </summary>
        private ChangeCharPitchesCommand myChangeCharPitchesCommand;
        /// <summary>
        /// Команда для работы с атрибутом текстового поля Имя объекта
        /// </summary>
        private ChangeNameCommand myChangeNameCommand;

        /// <summary>
        /// The settings get a back reference to this container before any command exists, so the
        /// whole link is in place as soon as the constructor returns.
        /// </summary>
        public TextPropertiesCommandsContainer(TextPropertiesSettings properties)
        {
            myProperties = properties;
            myProperties.CommandsConatiner = this;
            // Must run before any property setter, because UpdateCommand and the other helpers
            // dereference every command field without null checks.
            createCommand();
        }
        /// <summary>
        /// Установить ссылку на представление главного приложения
        /// </summary>
        public MainAppPresenter MainAppPresenter {
            // Setting the same presenter again returns at once and skips a full command refresh;
            // setting null leaves the shared Format.ProjectType as it was but still refreshes the
            // commands.
            set {
                if (myMainAppPresenter == value) return;
                myMainAppPresenter = value;
                if (myMainAppPresenter != null) {
                    Format.ProjectType = myMainAppPresenter.Project;
                }
                // The main presenter itself is not handed to any command; only the document
                // presenter, the first element and the element list reach them.
                UpdateCommand();
            }
        }
        /// <summary>
        /// Установить или вернуть ссылку на презинтер документа
        /// </summary>
        public DocumentPresenter DocumentPresenter
        {
            get
            {
                return myDocumentPresenter;
            }
		    set
            {
                // Same-reference guard as in MainAppPresenter, so repeated assignment costs
                // nothing.
                if (myDocumentPresenter == value) return;
                myDocumentPresenter = value;
                // The refresh also re-reads Format.ProjectType through the new document
                // presenter's MainAppPresenter.
                UpdateCommand();
            }
        }
        /// <summary>
        /// Установить или вернуть ссылку на контейнер представления текстовых объектов
        /// </summary>
        public List<UIElement> UIElements
        {
            get
            {
                return myUIElements;
            }
            set
            {
                // A null list is accepted and clears the commands' targets; otherwise every Body
                // must be a TextBlockWithCarriage. For example, with two elements where the second
                // body is another type, ArgumentException is thrown before assignment and the old
                // list stays in place.
                if (value != null)
                {
                    for (int i = 0; i < value.Count; i++)
                        if (value[i].Body as TextBlockWithCarriage == null)
                            throw new ArgumentException("not valid type");
                }
                // Unlike the presenter setters there is no same-reference check, so reassigning
                // the same list still refreshes every command; the list is stored by reference and
                // shared with the commands.
                myUIElements = value;
                UpdateCommand();
            }
        }
        /// <summary>
        /// Признак того, что объект грида связан с одним элементом
        /// </summary>
        public bool IsSingle
        {
            // Besides this setter, updateByChangedItem recomputes the flag from the element count.
            get { return myIsSingle; }
            set { myIsSingle = value; }
        }
        /// <summary>
        /// Выполнить обновление команд
        /// </summary>
        public void UpdateCommand()
        {
            // Order: the document presenter first, then the single element for the name command,
            // then the list for the multi-element commands.
            updateDocumentInCommand();
            updateNameCommand();
            updateTextBlockWithCarriage();
        }
        /// <summary>
        /// Проверить состояния элементов
        /// </summary>
        public void CheckItemsStates()
        {
            // The commands must recompute their state before updateByChangedItem copies it into
            // the settings. That step also recomputes IsSingle, so the name list refresh below
            // sees the current selection size.
            checkEnableStateForCommands();
            updateByChangedItem();
            if (IsSingle)
            {
                updateItemsForm();
            }
        }
        /// <summary>
        /// Создать команды
        /// </summary>
        protected void createCommand()
        {
            // Each orientation command is created with a fixed rotation: 0, 90 and 270 map to
            // horizontal, top-down and bottom-up in updateByChangedItem.
            myChangeShowBordersCommand = new ChangeShowBordersCommand();
            myChangeEditStatesCommand = new ChangeTextsStatesCommand();            
            myChangeRightToLeftsCommand = new ChangeRightToLeftsCommand();
            myChangeWordwrapsCommand = new ChangeWordwrapsCommand();
            myChangeMultilinesCommand = new ChangeMultilinesCommand();
            myChangeTextOrientationsCommand0 = new ChangeTextOrientationsCommand(Rotation.Rotate_0);
            myChangeTextOrientationsCommand90 = new ChangeTextOrientationsCommand(Rotation.Rotate_90);
            myChangeTextOrientationsCommand270 = new ChangeTextOrientationsCommand(Rotation.Rotate_270);
            myChangeMaxLengthsCommand = new ChangeMaxLengthsCommand();
            myChangeCharPitchesCommand = new ChangeCharPitchesCommand();
            myChangeFormatCommand = new ChangeFormatCommand();
            myChangeNameCommand = new ChangeNameCommand();
            myChangeLineSpacingsCommand = new ChangeLineSpacingsCommand();
        }
        /// <summary>
        /// Обновить презентер документа для команд
        /// </summary>
        private void updateDocumentInCommand()
        {
            // Null is assigned as well, so clearing the document presenter detaches every command
            // from the old document.
            myChangeShowBordersCommand.DocumentPresenter = myDocumentPresenter;
            myChangeEditStatesCommand.DocumentPresenter = myDocumentPresenter;
            myChangeRightToLeftsCommand.DocumentPresenter = myDocumentPresenter;
            myChangeWordwrapsCommand.DocumentPresenter = myDocumentPresenter;
            myChangeMultilinesCommand.DocumentPresenter = myDocumentPresenter;
            myChangeTextOrientationsCommand0.DocumentPresenter = myDocumentPresenter;
            myChangeTextOrientationsCommand90.DocumentPresenter = myDocumentPresenter;
            myChangeTextOrientationsCommand270.DocumentPresenter = myDocumentPresenter;
            myChangeFormatCommand.DocumentPresenter = myDocumentPresenter;
            myChangeMaxLengthsCommand.DocumentPresenter = myDocumentPresenter;
            myChangeCharPitchesCommand.DocumentPresenter = myDocumentPresenter;
            myChangeLineSpacingsCommand.DocumentPresenter = myDocumentPresenter;
            myChangeNameCommand.DocumentPresenter = myDocumentPresenter;
            // Needs a non-null MainAppPresenter on any document presenter that is set, since its
            // Project is read here.
            if (myDocumentPresenter != null)
            {
                Format.ProjectType = myDocumentPresenter.MainAppPresenter.Project;
            }            
        }
        /// <summary>
        /// Обновить имя команды для текущих элементов
        /// </summary>
        private void updateNameCommand()
        {
            // The name command works on one element only, the first in the list. For example, with
            // three selected elements it targets element 0; with a null or empty list it gets
            // null.
            UIElement element = null;
            if (myUIElements != null && myUIElements.Count != 0)
            {
                element = myUIElements[0];
            }            
            myChangeNameCommand.Element = element;
        }
        /// <summary>
        /// Обновить коллекцию для текущих элементов
        /// </summary>
        private void updateTextBlockWithCarriage()
        {
            // All these commands share the same list instance, including null. The name and format
            // commands are handled separately because they take a single element.
            myChangeShowBordersCommand.TextBlocks = myUIElements;
            myChangeEditStatesCommand.TextBlocks = myUIElements;
            myChangeMultilinesCommand.TextBlocks = myUIElements;
            myChangeMaxLengthsCommand.TextBlocks = myUIElements;
            myChangeWordwrapsCommand.TextBlocks = myUIElements;
            myChangeLineSpacingsCommand.TextBlocks = myUIElements;
            myChangeCharPitchesCommand.TextBlocks = myUIElements;
            myChangeRightToLeftsCommand.TextBlocks = myUIElements;
            myChangeTextOrientationsCommand0.TextBlocks = myUIElements;
            myChangeTextOrientationsCommand90.TextBlocks = myUIElements;
            myChangeTextOrientationsCommand270.TextBlocks = myUIElements;
            // The format command gets an element only when exactly one is selected; with zero or
            // several, its TextBlock is not reassigned.
            if (myUIElements != null && 1 == myUIElements.Count)
            {
                myChangeFormatCommand.TextBlock = myUIElements[0];
            }
        }
        /// <summary>
        /// Проверить состояния команд на допустимость
        /// </summary>
        private void checkEnableStateForCommands()
        {
            // Each command recomputes its enabled state before its checked state, and the values
            // read later in updateByChangedItem come from this pass.
            myChangeShowBordersCommand.CheckEnabledStateForCommand();
            myChangeShowBordersCommand.CheckCheckedStateForCommand();
            myChangeEditStatesCommand.CheckEnabledStateForCommand();
            myChangeEditStatesCommand.CheckCheckedStateForCommand();            
            myChangeRightToLeftsCommand.CheckEnabledStateForCommand();
            myChangeRightToLeftsCommand.CheckCheckedStateForCommand();
            myChangeWordwrapsCommand.CheckEnabledStateForCommand();
            myChangeWordwrapsCommand.CheckCheckedStateForCommand();
            myChangeMultilinesCommand.CheckEnabledStateForCommand();
            myChangeMultilinesCommand.CheckCheckedStateForCommand();
            myChangeTextOrientationsCommand0.CheckEnabledStateForCommand();
            myChangeTextOrientationsCommand0.CheckCheckedStateForCommand();
            myChangeTextOrientationsCommand90.CheckEnabledStateForCommand();
            myChangeTextOrientationsCommand90.CheckCheckedStateForCommand();
            myChangeTextOrientationsCommand270.CheckEnabledStateForCommand();
            myChangeTextOrientationsCommand270.CheckCheckedStateForCommand();
            myChangeFormatCommand.CheckEnabledStateForCommand();
            myChangeFormatCommand.CheckCheckedStateForCommand();
            myChangeMaxLengthsCommand.CheckEnabledStateForCommand();
            myChangeMaxLengthsCommand.CheckCheckedStateForCommand();
            myChangeCharPitchesCommand.CheckEnabledStateForCommand();
            myChangeCharPitchesCommand.CheckCheckedStateForCommand();
            myChangeLineSpacingsCommand.CheckEnabledStateForCommand();
            myChangeLineSpacingsCommand.CheckCheckedStateForCommand();
            myChangeNameCommand.CheckEnabledStateForCommand();
            myChangeNameCommand.CheckCheckedStateForCommand();
        }
        /// <summary>
        /// Проверить состояния элементов свойств текстовых элементов
        /// </summary>
        private void updateByChangedItem()
        {
            // Each attribute is written into the settings only when it differs from its command,
            // so unchanged values are never reassigned.
            if (myProperties.ShowBorder != myChangeShowBordersCommand.Checked)
            {
                myProperties.ShowBorder = myChangeShowBordersCommand.Checked;
            }
            if (myProperties.IsEditBox != myChangeEditStatesCommand.Checked)
            {
                myProperties.IsEditBox = myChangeEditStatesCommand.Checked;
            }            
            if (myProperties.RightToLeft != myChangeRightToLeftsCommand.Checked)
            {
                myProperties.RightToLeft = myChangeRightToLeftsCommand.Checked;
            }
            if (myProperties.WordWrap != myChangeWordwrapsCommand.Checked)
            {
                myProperties.WordWrap = myChangeWordwrapsCommand.Checked;
            }
            if (myProperties.MultilineText != myChangeMultilinesCommand.Checked)
            {
                myProperties.MultilineText = myChangeMultilinesCommand.Checked;
            }
            // The three orientation checks run in order 0, 90, 270, and a checked command
            // overwrites the previous one, so if several are checked the last wins. If none is
            // checked, the settings orientation is left unchanged.
            if (myChangeTextOrientationsCommand0.Checked)
            {
                if (TextOrientation.HORIZONTALLEFTRIGTH != myProperties.TextOrientation)
                {
                    myProperties.TextOrientation = TextOrientation.HORIZONTALLEFTRIGTH;
                }
            }
            if (myChangeTextOrientationsCommand90.Checked)
            {
                if (TextOrientation.VERTICALTOPDOWN != myProperties.TextOrientation)
                {
                    myProperties.TextOrientation = TextOrientation.VERTICALTOPDOWN;
                }
            }
            if (myChangeTextOrientationsCommand270.Checked)
            {
                if (TextOrientation.VERTICALBOTTOMUP != myProperties.TextOrientation)
                {
                    myProperties.TextOrientation = TextOrientation.VERTICALBOTTOMUP;
                }
            }
            // A command MaxLength of -1 means the limit is off. The settings are updated when the
            // enabled flag differs, or when both are enabled and the lengths differ. For example,
            // command 20 with settings disabled gives SetProperties(true, 20), and command -1 with
            // settings enabled at 50 gives SetProperties(false, -1).
            if (myProperties.MaxLength.MaxLengthEnable != (myChangeMaxLengthsCommand.MaxLength != -1) ||
                (myProperties.MaxLength.MaxLengthEnable && myProperties.MaxLength.MaxLength != myChangeMaxLengthsCommand.MaxLength))
            { 
                myProperties.MaxLength.SetProperties((myChangeMaxLengthsCommand.MaxLength != -1),
                                                     myChangeMaxLengthsCommand.MaxLength);
            }
            // The step value is compared only while stepping is on. For example, both unstepped
            // with steps 3 and 5 cause no update.
            if (myProperties.CharPitch.Stepped != myChangeCharPitchesCommand.Stepped ||
                (myProperties.CharPitch.Stepped && myProperties.CharPitch.CharStep != myChangeCharPitchesCommand.CharStep))
            {
                myProperties.CharPitch.SetProperties(myChangeCharPitchesCommand.Stepped,
                                                     myChangeCharPitchesCommand.CharStep);
            }
            if (myProperties.LineSpacing != myChangeLineSpacingsCommand.LineSpacing)
            {
                myProperties.LineSpacing = myChangeLineSpacingsCommand.LineSpacing;
            }
            // Format is compared with Equals rather than ==, so two format objects with equal
            // contents do not trigger a reassignment if Equals compares values.
            if (myChangeFormatCommand.Format.Equals(myProperties.Format) == false)
            {
                myProperties.Format = myChangeFormatCommand.Format;
            }
            if (myProperties.ObjectName != myChangeNameCommand.Name)
            {
                myProperties.ObjectName = myChangeNameCommand.Name;
            }
            // With a null or empty list IsSingle keeps its previous value; otherwise it is true
            // only for exactly one element.
            if (myUIElements != null && myUIElements.Count != 0)
            {
                IsSingle = (1 == myUIElements.Count);
            }            
        }
        /// <summary>
        /// Обновить данные для автоматической записи
        /// </summary>
        private void updateItemsForm()
        {
            // Without a main presenter there is no source of names, so the converter's list is
            // left as it was.
            if (myMainAppPresenter == null)
            {
                return;
            }
            if (myUIElements == null || myUIElements.Count == 0)
            {
                return;
            }            
            // Each body is cast to TextBlockWithCarriage, which the UIElements setter checked at
            // assignment; the new list always has the same count as myUIElements.
            List<TextBlockWithCarriage> element = null;
            if (myUIElements != null && myUIElements.Count != 0)
            {
                element = new List<TextBlockWithCarriage>(myUIElements.Count);
                for (int i = 0; i < myUIElements.Count; i++)
                {
                    element.Insert(i, myUIElements[i].Body as TextBlockWithCarriage);
                }
            }
            // Names are refreshed only for a single selection. The source depends on whether the
            // main presenter has both a database and a names table.
            if (1 == element.Count)
            {
                if (myMainAppPresenter.Database != null &&
                    myMainAppPresenter.NamesTable != null)
                {
                    List<string> allNames = myMainAppPresenter.GetAllNamesForComboBoxAutoCompletion();
                    // An empty result leaves FieldNameTypeConverter.Names unchanged rather than
                    // clearing it.
                    if (allNames.Count != 0)
                    {
                        FieldNameTypeConverter.Names = allNames;
                    }
                }
                else
                {
                    // Without a database, the names come from the text fields of the current
                    // document and are sorted before use; null or empty results are ignored.
                    List<string> allTextNames = myMainAppPresenter.GetAllCurrentDocTextFieldsName();
                    if (allTextNames != null && allTextNames.Count != 0)
                    {
                        allTextNames.Sort();
                        FieldNameTypeConverter.Names = allTextNames;
                    }
                }
            }
        }
        /// <summary>
        /// Выполнить при установке флажка ShowBorder
        /// </summary>
        public bool ShowBorder_ValueChaged()
        {
            // Returns false when the command already matches the setting, so the grid can tell
            // whether anything was executed. The boolean handlers call Execute without handing the
            // command the new value, unlike the valued handlers further down.
            if (myChangeShowBordersCommand.Checked == myProperties.ShowBorder)
            {
                return false;
            }
            myChangeShowBordersCommand.Execute();
            return true;
        }

        /// <summary>
        /// Выполнить при установке флажка IsEditBox
        /// </summary>
        public bool IsEditBox_ValueChaged()
        {
            if (myChangeEditStatesCommand.Checked == myProperties.IsEditBox)
            {
                return false;
            }
            myChangeEditStatesCommand.Execute();
            return true;
        }

        /// <summary>
        /// Выполнить при установке флажка RightToLeft
        /// </summary>
        public bool RightToLeft_ValueChaged()
        {
            if (myChangeRightToLeftsCommand.Checked == myProperties.RightToLeft)
            {
                return false;
            }
            myChangeRightToLeftsCommand.Execute();
            return true;
        }

        /// <summary>
        /// Выполнить при установке флажка WordWrap
        /// </summary>
        public bool WordWrap_ValueChaged()
        {
            if (myChangeWordwrapsCommand.Checked == myProperties.WordWrap)
            {
                return false;
            }
            myChangeWordwrapsCommand.Execute();
            return true;
        }

        /// <summary>
        /// Выполнить при установке флажка MultilineText
        /// </summary>
        public bool MultilineText_ValueChaged()
        {
            if (myChangeMultilinesCommand.Checked == myProperties.MultilineText)
            {
                return false;
            }
            myChangeMultilinesCommand.Execute();
            return true;
        }

        /// <summary>
        /// Выполнить при установке флажка TextOrientation
        /// </summary>
        public bool TextOrientation_ValueChaged()
        {
            // Only the command matching the settings orientation is considered, and it runs only
            // if it is not already checked. Any other enum value, or an already checked command,
            // returns false.
            switch (myProperties.TextOrientation)
            {
                case TextOrientation.HORIZONTALLEFTRIGTH:
                    if (!myChangeTextOrientationsCommand0.Checked)
                    {
                        myChangeTextOrientationsCommand0.Execute();
                        return true;
                    }
                    break;
                case TextOrientation.VERTICALTOPDOWN:
                    if (!myChangeTextOrientationsCommand90.Checked)
                    {
                        myChangeTextOrientationsCommand90.Execute();
                        return true;
                    }
                    break;
                case TextOrientation.VERTICALBOTTOMUP:
                    if (!myChangeTextOrientationsCommand270.Checked)
                    {
                        myChangeTextOrientationsCommand270.Execute();
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Выполнить при установке флажка CharPitch
        /// </summary>
        public bool CharPitch_ValueChaged()
        {
            // No change is reported when the stepped flags match and either stepping is off or the
            // steps are equal. Otherwise both values are copied into the command before Execute,
            // for example stepped with step 4 against a command step of 2.
            if (myProperties.CharPitch.Stepped == myChangeCharPitchesCommand.Stepped &&
                (myProperties.CharPitch.Stepped == false ||
                 myProperties.CharPitch.CharStep == myChangeCharPitchesCommand.CharStep))
            {
                return false;
            }
            myChangeCharPitchesCommand.Stepped = myProperties.CharPitch.Stepped;
            myChangeCharPitchesCommand.CharStep = myProperties.CharPitch.CharStep;
            myChangeCharPitchesCommand.Execute();
            return true;
        }

        /// <summary>
        /// Выполнить при установке флажка MaxLength
        /// </summary>
        public bool MaxLength_ValueChaged()
        {
            // Mirrors the MaxLength check in updateByChangedItem in reverse. A disabled limit is
            // sent to the command as -1; for example, enabled length 10 against command -1 sets
            // the command to 10 and executes.
            if (myProperties.MaxLength.MaxLengthEnable == (myChangeMaxLengthsCommand.MaxLength != -1) &&
                (myProperties.MaxLength.MaxLengthEnable == false || myProperties.MaxLength.MaxLength == myChangeMaxLengthsCommand.MaxLength))
            {
                return false;
            }
            if (!myProperties.MaxLength.MaxLengthEnable)
            {
                myChangeMaxLengthsCommand.MaxLength = -1;
            }
            else
            {
                myChangeMaxLengthsCommand.MaxLength = myProperties.MaxLength.MaxLength;
            }
            myChangeMaxLengthsCommand.Execute();
            return true;
        }

        /// <summary>
        /// Выполнить при установке флажка LineSpacing
        /// </summary>
        public bool LineSpacing_ValueChaged()
        {
            // The new spacing is copied into the command before Execute, so the command applies
            // the grid's value.
            if (myChangeLineSpacingsCommand.LineSpacing == myProperties.LineSpacing)
            {
                return false;
            }
            myChangeLineSpacingsCommand.LineSpacing = myProperties.LineSpacing;
            myChangeLineSpacingsCommand.Execute();
            return true;
        }

        /// <summary>
        /// Выполнить при установке флажка ObjectName
        /// </summary>
        public bool ObjectName_ValueChaged()
        {
            // A name equal to the command's current name is ignored and nothing runs.
            if (myChangeNameCommand.Name == myProperties.ObjectName)
            {
                return false;
            }
            // CharAdding is set only for a name not already known to FieldNameTypeConverter, and
            // it is never reset here; the name is assigned after the flag and before Execute.
            if (FieldNameTypeConverter.ContainsThatName(myProperties.ObjectName) == false)
            {
                myChangeNameCommand.CharAdding = true;
            }
            myChangeNameCommand.Name = myProperties.ObjectName;
            myChangeNameCommand.Execute();
            return true;
        }

        /// <summary>
        /// Выполнить при установке флажка Format
        /// </summary>
        public bool Format_ValueChaged()
        {
            // The same Equals comparison as in updateByChangedItem decides whether the format
            // changed; the settings format object is handed to the command before Execute.
            if (myChangeFormatCommand.Format.Equals(myProperties.Format))
            {
                return false;
            }
            myChangeFormatCommand.Format = myProperties.Format;
            myChangeFormatCommand.Execute();
            return true;
        }
    }
}

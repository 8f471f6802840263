using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Класс описывает компонент Настройки текстовых полей
    /// </summary>
    public class TextPropertiesGrid : UserControl
    {
        /// <summary>
        /// Контейнер команд
        /// </summary>
        private TextPropertiesCommandsContainer myContainer;
        /// <summary>
        /// Свойства текстового элемента
        /// </summary>
        private TextPropertiesSettings myProperteis = new TextPropertiesSettings();
        /// <summary>
        /// Признак изменения объекта в текущий момент времени
        /// </summary>
        private bool myChanging;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public TextPropertiesGrid()
        {
            // The grid control must exist before the settings are shown in it. The container is
            // created before the handlers are hooked up, so its back reference is already set when
            // PropertiesChanged can first fire.
            Init();
            myContainer = new TextPropertiesCommandsContainer(myProperteis);
            myProperteis.PropertiesChanged += new EventHandler(myProperteis_PropertiesChanged);
            // NamesChanged is subscribed through a static member and is never unsubscribed. The
            // converter's names are shared by every grid instance.
            FieldNameTypeConverter.NamesChanged += new EventHandler(FieldNameTypeConverter_NamesChanged);
            propertyGrid1.SelectedObject = myProperteis;            
        }
        /// <summary>
        /// Установить MainAppPresenter в контейнер команд
        /// </summary>
        public MainAppPresenter MainAppPresenter
        {
            set { myContainer.MainAppPresenter = value; }
        }
        /// <summary>
        /// Установить DocumentPresenter в контейнер команд
        /// </summary>
        public DocumentPresenter DocumentPresenter
        {
            set { myContainer.DocumentPresenter = value; }
        }
        /// <summary>
        /// Обновить доступность компонента
        /// </summary>
        private void checkEnabledState()
        {
            // The panel is disabled with no document or with no selected elements. This is checked
            // before the command states are refreshed.
            if (myContainer.DocumentPresenter == null)
            {
                Enabled = false;
                return;
            }
            if (myContainer.UIElements == null || myContainer.UIElements.Count == 0)
            {
                Enabled = false;
                return;
            }
            Enabled = true;            
        }
        /// <summary>
        /// Установить ссылку на коллекцию элементов от View
        /// </summary>
        public List<UIElement> UIElements
        {
            set { myContainer.UIElements = value; }
        }
        /// <summary>
        /// Проверить состояния элементов
        /// </summary>
        public void CheckItemsStates()
        {
            checkEnabledState();
            myContainer.CheckItemsStates();
        }
        /// <summary>
        /// Выполнить вручную если это не сделано автоматически
        /// </summary>
        public void RaiseKeyDown(KeyEventArgs e)
        {
            // The key event is forwarded only while this control itself has focus. A focused child
            // control such as the property grid does not count.
            if (Focused)
            {
                OnKeyDown(e);
            }
        }
        /// <summary>
        /// При изменении имени типа поля, сбрасываем флаг
        /// </summary>
        void FieldNameTypeConverter_NamesChanged(object sender, EventArgs e)
        {
            // Clearing the flag lets the next selection of the name row rebuild its autocomplete
            // list from the new names.
            myChanging = false;
        }
        /// <summary>
        /// Обработчик всех изменений в свойствах объекта
        /// </summary>
        void myProperteis_PropertiesChanged(object sender, EventArgs e)
        {
            propertyGrid1.Refresh();
        }
        /// <summary>
        /// Метод описывает переопределенное событие изменения выбранной области пользователем
        /// </summary>
        void propertyGrid1_SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            if (e.NewSelection == null)
            {
                return;
            }
            // Only the object name row gets autocompletion. It is matched by its localized label
            // text.
            if (Properties.Resource.OBJECTNAME != e.NewSelection.Label)
            {
                return;
            }
            // The flag stops the list from being rebuilt each time the name row is selected. It is
            // cleared only when the names change.
            if (myChanging == false)
            {
                myChanging = true;
                Control control = null;
                // The edit box is looked up as the third child control of the PropertyGrid,
                // matched by its accessible name. This depends on the internal control layout of
                // the PropertyGrid.
                foreach (Control childControl in propertyGrid1.Controls[2].Controls)
                {
                    if (childControl.AccessibleName == e.NewSelection.Label)
                    {
                        control = childControl;
                        break;
                    }
                }
                if (control as TextBox != null)
                {
                    (control as TextBox).AutoCompleteMode = AutoCompleteMode.Suggest;
                    (control as TextBox).AutoCompleteSource = AutoCompleteSource.CustomSource;
                    AutoCompleteStringCollection autoComplete = new AutoCompleteStringCollection();
                    // The list is a snapshot of the names at this moment. Later changes to Names
                    // only show up after NamesChanged clears the flag and the row is selected
                    // again.
                    autoComplete.AddRange(FieldNameTypeConverter.Names.ToArray());
                    (control as TextBox).AutoCompleteCustomSource = autoComplete;
                }
            }
        }
        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private PropertyGrid propertyGrid1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void Init()
        {
            this.propertyGrid1 = new PropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.BackColor = System.Drawing.Color.Lavender;
            this.propertyGrid1.Dock = DockStyle.Fill;
            this.propertyGrid1.HelpVisible = false;
            this.propertyGrid1.LineColor = System.Drawing.SystemColors.ActiveBorder;
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(319, 405);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.ToolbarVisible = false;
            this.propertyGrid1.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(propertyGrid1_SelectedGridItemChanged);
            // 
            // TextPropertiesGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.propertyGrid1);
            this.Name = "TextPropertiesGrid";
            this.Size = new System.Drawing.Size(319, 405);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

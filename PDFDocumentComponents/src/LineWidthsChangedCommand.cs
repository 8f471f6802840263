using System.Collections.Generic;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Представляет команду для изменения толщины линии фигуры.
    /// </summary>
    public class LineWidthsChangedCommand : ElementsCommandWithoutSizeChanging
    {
        #region Поля
        /// <summary>
        /// 0 stands for "no common width". Either it is not computed yet or the selected shapes
        /// differ.
        /// </summary>
        private float m_lineWidth = 0;
        private float m_newWidth;
        /// <summary>
        /// Each selected shape gets its own LineWidthChangedCommand, created and checked through
        /// this helper.
        /// </summary>
        MacroCommand commands = new MacroCommand(typeof(LineWidthChangedCommand));
        #endregion

        #region Конструкторы
        /// <summary>
        /// Создает экземпляр класса <see cref="LineWidthsChangedCommand"/>. 
        /// </summary>
        public LineWidthsChangedCommand()
        {
            // The submenu items are "1" to "10", the same range as the dialog. Item index = width
            // - 1.
            this.CreateSubmenuSource();
        }
        #endregion

        #region Свойства
        /// <summary>
        /// Задает выделенные фигуры.
        /// </summary>
        /// <value>
        /// Выделенные фигуры.
        /// </value>
        public List<UIElement> Shapes
        {
            set
            {
                // Assigning the same list again does nothing. State is recomputed only for a
                // different list.
                if (this.m_elements == value)
                {
                    return;
                }

                this.m_elements = value;
                // The macro gets a copy of the list. Null is passed through, and the macro then
                // reports disabled.
                this.commands.AddObjects(this.m_elements != null ? new List<object>(this.m_elements.ToArray()) : null);
                this.CreateSubmenuSource(true);
            }
        }
        #endregion

        #region Методы
        /// <summary>
        /// Gets the old index.
        /// </summary>
        /// <returns></returns>
        public override int GetOldIndex()
        {
            // Width 3 maps to item 2. A mixed selection (0) gives -1, so no item is marked.
            return (int)this.m_lineWidth - 1;
        }

        /// <summary>
        /// Sets the index of the new.
        /// </summary>
        /// <param name="index">The index.</param>
        public override void SetNewIndex(int index)
        {
            // Item index 0 means width 1, and index 9 means width 10.
            this.m_newWidth = index + 1;
        }

        /// <summary>
        /// Выполняет данную команду. 
        /// </summary>
        /// <param name="addToHistory">Если установлено значение <see langword="true"/>, то добавляет данную команду в журнал истории команд.</param>
        public override void Execute(bool addToHistory)
        {
            if (!this.canContinue())
            {
                return;
            }
        
            List<Command> allCommand = this.createAllCommand();
            this.commands.DocumentPresenter = this.m_docPresenter;
            // false means no per-command state check, so every shape receives the new width even
            // if it already has it.
            this.commands.ExecuteAllCommand(allCommand, false);
        
            this.updateLastCommand();
        }
        #endregion

        #region Переопределенные методы
        /// <summary>
        /// Проверяет возможность выполнить данную команду и задает значение свойству <see cref="Command.Enabled"/>.
        /// </summary>
        protected override void checkEnableState()
        {
            // Enabled only when every selected shape passes
            // LineWidthChangedCommand.CheckEnabledState. A null or empty selection disables it.
            this.commands.CheckEnabledStateForCommand();
        
            this.Enabled = this.commands.Enabled;
        }

        /// <summary>
        /// Для свойства <see cref="ComplexCommand.Checked"/> создается новое значение. 
        /// </summary>
        protected override void checkCheckState()
        {
            if (!this.Enabled)
            {
                return;
            }
        
            // Runs only while enabled, which requires at least one shape, so the first element can
            // be read.
            this.CreateSubmenuSource(false);
        }
        #endregion

        #region Приватные методы

        /// <summary>
        /// Создает SubmenuSource
        /// </summary>
        private void CreateSubmenuSource()
        {
            var items = new string[10];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = (i + 1).ToString();
            }
        
            this.m_array = items;
        }

        /// <summary>
        /// Создает SubmenuSource
        /// </summary>
        /// <param name="checkBefore">if set to <c>true</c> [check before].</param>
        private void CreateSubmenuSource(bool checkBefore)
        {
            // With checkBefore the enabled state is refreshed first. The method stops when
            // disabled, before any element is indexed.
            if (checkBefore)
            {
                this.checkEnableState();
        
                if (!this.Enabled)
                {
                    return;
                }
            }
        
            // The first shape's width is kept only if all others match. For example, widths 2, 2,
            // 5 give 0.
            float width = (this.m_elements[0].Body as Shape).LineWidth;
            
            for (int i = 1; i < this.m_elements.Count; i++)
            {
                if (width != (this.m_elements[i].Body as Shape).LineWidth)
                {
                    width = 0;
                    break;
                }
            }
        
            // The index-changed event is raised only when the common width actually changes.
            if (this.m_lineWidth == width)
            {
                return;
            }
        
            this.m_lineWidth = width;
            this.raiseEventIndexChanged();
        }

        /// <summary>
        /// Создает all command.
        /// </summary>
        /// <returns></returns>
        protected List<Command> createAllCommand()
        {
            List<Command> commands = new List<Command>(this.m_elements.Count);
            for (int i = 0; i < this.m_elements.Count; i++)
            {
                // The arguments go to LineWidthChangedCommand.CreateCommand in this order:
                // presenter, element, new width.
                var command = this.commands.CreateCommand(new object[] { this.m_docPresenter, this.m_elements[i], this.m_newWidth });
        
                // With more than one shape every sub-command has AllowUpdating switched off. A
                // lone shape keeps it.
                if (this.m_elements.Count != 1)
                {
                    command.AllowUpdating = false;
                }

                commands.Add(command);
            }

            return commands;
        }
        #endregion
    }
}

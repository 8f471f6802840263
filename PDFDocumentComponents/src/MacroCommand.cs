using System;
using System.Collections.Generic;
using System.Reflection;

namespace PDFDocumentComponents
{
    /// <summary>
    ///  Класс предназначен для решения проблемы, когда дублируется почти одинаковый код для команд. 
    /// </summary>
    public class MacroCommand : Command
    {
        #region Поля

        /// <summary>
        /// The static members CheckEnabledState, CheckCheckedState and CreateCommand of this type
        /// are called by name. A missing one fails only at run time.
        /// </summary>
        private Type commandType;
        private List<object> objects;
        private List<object> parameters;
        #endregion

        #region Конструкторы

        /// <summary>
        /// Создает экземпляр класса <see cref="MacroCommand"/> (commandType).
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        public MacroCommand(Type commandType)
        {
            this.commandType = commandType;
        }
        #endregion

        #region Методы

        /// <summary>
        /// Объекты, функции которых вызываются. Например объекты <see cref="UIElement"/> или <see cref="Shape"/>.
        /// </summary>
        /// <param name="objects">The objects.</param>
        public void AddObjects(List<object> objects)
        {
            // The list is stored, not copied, so later changes to it are seen by the checks.
            this.objects = objects;
        }

        /// <summary>
        /// Параметры, которые будут добавлены первыми при вызове функции объекта.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public void AddParameters(List<object> parameters)
        {
            // These follow each object in the call. For example, parameters [a, b] give arguments
            // (object, a, b).
            this.parameters = parameters;
        }
        #endregion

        #region Переопределенные методы

        /// <summary>
        /// Выполняет данную команду. 
        /// </summary>
        /// <param name="addToHistory">Если установлено значение <see langword="true"/>, то добавляет данную команду в журнал истории команд.</param>
        public override void Execute(bool addToHistory)
        {
            
        }

        /// <summary>
        /// Проверяет возможность выполнить данную команду и задает значение свойству <see cref="Command.Enabled"/>.
        /// </summary>
        protected override void checkEnableState()
        {
            this.Enabled = this.m_privateMethodInvokeResult("CheckEnabledState");
        }

        /// <summary>
        /// Для свойства <see cref="ComplexCommand.Checked"/> создается новое значение. 
        /// </summary>
        protected override void checkCheckState()
        {
            this.Checked = this.m_privateMethodInvokeResult("CheckCheckedState");
        }

        /// <summary>
        /// Методы вызывают приватные функции объектов.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        /// <returns>Результат вызова данных методов.</returns>
        private bool m_privateMethodInvokeResult(string methodName)
        {
            // Null and empty both give false, so a macro over nothing stays disabled and
            // unchecked.
            if(this.objects == null)
            {
                return false;
            }

            if (this.objects.Count == 0)
            {
                return false;
            }

            // Every object must return true. The first false ends the loop, which makes the result
            // an AND over all objects.
            for(int i = 0; i < this.objects.Count; i++)
            {
                object[] parameters = null;
                if (this.parameters != null)
                {
                    parameters = new object[1 + this.parameters.Count];
                    parameters[0] = this.objects[i];
                    for (int k = 0; k < this.parameters.Count; k++)
                    {
                        parameters[1 + k] = this.parameters[k];
                    }
                }
                else
                {
                    parameters = new object[] { this.objects[i] };
                }

                // Called with no target, so the method must be static on commandType. A result
                // that is not a bool throws.
                bool result = (bool)this.commandType.InvokeMember(methodName, BindingFlags.InvokeMethod, null, null, parameters);
 
                if (!result)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Создает команду.
        /// </summary>
        /// <param name="parameters">Параметры для конструктора команы.</param>
        /// <returns>
        /// Созданная команда.
        /// </returns>
        public Command CreateCommand(params object[] parameters)
        {
            // The parameters must match a static CreateCommand on commandType in number and order.
            Command command = (Command)this.commandType.InvokeMember("CreateCommand", BindingFlags.InvokeMethod, null, null, parameters);
            return command;
        }

        /// <summary>
        /// Executes all command.
        /// </summary>
        /// <param name="commands">Команды.</param>
        /// <param name="checkStateImportant">if set to <c>true</c> [check state important].</param>
        public void ExecuteAllCommand(List<Command> commands, bool checkStateImportant)
        {
            if(commands == null)
            {
                return;
            }

            // Three commands that all execute are marked Begin, None, End. Only an executed
            // command uses up a position. An unused position carries over to the next executed
            // command.
            ChainPosition chainPosition = ChainPosition.None;
            for (int i = 0; i < commands.Count; i++)
            {
                if (i == 0)
                {
                    chainPosition = ChainPosition.Begin;
                }

                // A Begin still pending at the last command means nothing has executed yet. It is
                // cleared to None, so a lone executed command is not marked as a chain.
                if (commands.Count - 1 == i)
                {
                    if (chainPosition == ChainPosition.None)
                    {
                        chainPosition = ChainPosition.End;
                    }
                    else
                    {
                        chainPosition = ChainPosition.None;
                    }

                }

                this.executeCommand(commands[i], ref chainPosition, checkStateImportant, !this.Checked);
            }

            // If the last command did not execute, End is still pending and is set here to close
            // the chain.
            if (ChainPosition.End == chainPosition)
            {
                this.setChainPosition(chainPosition);
            }
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="chainPosition">The chain position.</param>
        /// <param name="checkStateImportant">if set to <c>true</c> [check state important].</param>
        /// <param name="checkStateValue">if set to <c>true</c> [check state value].</param>
        private void executeCommand(Command command, ref ChainPosition chainPosition, bool checkStateImportant, bool checkStateValue)
        {
            // With checkStateImportant, states are refreshed first. A command whose Checked
            // already equals checkStateValue is skipped.
            if (checkStateImportant)
            {
                command.CheckEnabledStateForCommand();

                command.CheckCheckedStateForCommand();
            
                if (command.Checked == checkStateValue)
                {
                    return;
                }
            }

            command.Execute();

            // Only an executed command takes the pending position. The position is then cleared,
            // so the following commands get None.
            if (command.Executed)
            {
                this.setChainPosition(chainPosition);
                chainPosition = ChainPosition.None;
            }
        }
        #endregion
    }
}

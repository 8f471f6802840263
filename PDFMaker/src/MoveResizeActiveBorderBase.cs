using System;
using System.Drawing;
using System.Windows.Forms;
using PDFDocumentComponents;

namespace PDFMaker
{
	/// <summary>
	/// Сообщает базовый функционал для перемещаемых и изменяемых, с помощью мыши, УИ элементов
	/// </summary>
	internal abstract class MoveResizeActiveBorderBase : ActiveBorderBase
	{
		/// <summary>
		/// The element whose frame this border edits. It is never null, because the constructor
		/// rejects null.
		/// </summary>
		protected UIElement m_element;
		protected BorderingRectChangedCommand m_borderingRectChangedCommand;
		/// <summary>
		/// The element's bounding rectangle at the last commit. A move or resize is computed from
		/// it, and a cancelled drag returns to it.
		/// </summary>
		protected RectangleF m_elementRect;

		internal MoveResizeActiveBorderBase(UIElement element)
		{
			if (null == element) { throw new ArgumentNullException("element"); }
			
			m_element = element;
			this.Update();
		}

		/// <summary>
		/// Получает УИ элемент
		/// </summary>
		internal UIElement Element
		{
			get { return m_element; }
		}

		/// <summary>
		/// Обновляет саму границу и сохраняет текущие параметры для последующего пересчета границы при перемещении, например
		/// </summary>
		internal override void Update()
		{
			// A new command is made first, so the next change is recorded against the element's
			// current state. The saved rectangle then becomes the baseline for the next drag.
			saveCommand();
			saveElementsRect();
			computeRect();
		}
		
		/// <summary>
		/// Пересчитывает саму границу
		/// </summary>
		internal override void Refresh()
		{
			computeRect();
		}

		/// <summary>
		/// A drag-and-drop release puts the element back where it was before the drag. Any other
		/// release commits the change and makes the result the new baseline.
		/// </summary>
		internal override void DoActionOnMouseUp(bool isDragAndDrop, ref ChainPosition chainPosition)
		{
			m_mouseLocation = Point.Empty;

			if (!isDragAndDrop)
			{
				switch (m_mode)
				{
					case Mode.General:
						doActionOnMouseUpWithGeneralMode(ref chainPosition);
						break;

					case Mode.AddingNewElement:
						doActionOnMouseUpWithAddingNewElementMode();
						break;
				}

				// The committed rectangle becomes the starting point for the next drag.
				saveElementsRect();
			}
			else
			{
				revertElementsRect();
			}

			computeRect();
		}

		internal void SetChainPosition(ChainPosition chainPosition)
		{
			// An empty chain position means there is nothing to link, so the history is left
			// alone.
			if (ChainPosition.Empty == chainPosition) return;
			
			CommandsHistory commandsHistory = getCommandsHistory();
			// Elements with no page, no document, or a document that is not a GraphicsDocument
			// have no history. For them this call does nothing.
			if (null == commandsHistory) return;
			
			commandsHistory.SetCurrentCommandChainPosition(chainPosition);
		}

		/// <summary>
		/// Рисует УИ элемент
		/// </summary>
		/// <param name="element">УИ элемент</param>
		/// <param name="graphics">Графическая поверхность рисования</param>
		protected void drawElement(UIElement element, Graphics graphics)
		{
			if ((element.Body) is IGraphicsUIElement)
			{
				((element.Body) as IGraphicsUIElement).Graphics = graphics;
				element.Body.Draw(element.Location.X, element.Location.Y, true);
			}
		}

		/// <summary>
		/// Пересчитывает саму границу
		/// </summary>
		protected void computeRect()
		{
			m_rect = m_element.BorderingRect();
		}

		/// <summary>
		/// Сохраняет команду изменения границ
		/// </summary>
		protected virtual void saveCommand()
		{
			m_borderingRectChangedCommand = null;

			BorderingRectChangedCommand command = new BorderingRectChangedCommand();
			command.Element = m_element;

			m_borderingRectChangedCommand = command;
		}

		/// <summary>
		/// Сохраняет информацию о текущем положении УИ элемента
		/// </summary>
		protected virtual void saveElementsRect()
		{
			m_elementRect = m_element.BorderingRect();
		}

		/// <summary>
		/// Восстанавливает информацию о текущем положении УИ элемента
		/// </summary>
		protected virtual void revertElementsRect()
		{
			m_element.Location = m_elementRect.Location;
			m_element.Body.Size = m_elementRect.Size;
		}

		private void doActionOnMouseUpWithGeneralMode(ref ChainPosition chainPosition)
		{
			// The chain position is applied only if the command actually ran. It is then reset to
			// Empty so the caller does not apply it a second time.
			m_borderingRectChangedCommand.Execute();

			if (m_borderingRectChangedCommand.Executed)
			{
				SetChainPosition(chainPosition);
				chainPosition = ChainPosition.Empty;
			}
		}

		/// <summary>
		/// Finishes placing a new element. A frame that was barely dragged is replaced by the
		/// element's default size.
		/// </summary>
		private void doActionOnMouseUpWithAddingNewElementMode()
		{
			SizeF size = m_element.Body.Size;
			
			// A text block whose width equals its height is taken as not sized by the user and
			// gets the default size.
			if (m_element.Body is TextBlockWithCarriage)
			{
				float deltaSize = Math.Abs(size.Width - size.Height);
				if (0 == deltaSize)
				{
					m_element.Body.Size = m_element.Body.GetDefaultSize();
				}
			}
			else
			{
				// Any other element smaller than the handle width in both directions gets the
				// default size.
				if (size.Width < Width && size.Height < Width)
				{
					m_element.Body.Size = m_element.Body.GetDefaultSize();
				}
			}

			m_element.Body.CheckMaxSize();
			// Going back to General mode and making a new command means the next edit is recorded
			// from the placed size.
			m_mode = Mode.General;
			saveCommand();
		}
		
		private CommandsHistory getCommandsHistory()
		{
			PageBase page = m_element.Body.Page;
			if (null == page) return null;
			
			DocumentBase documnet = page.Document;
			if (null == documnet) return null;

			if (documnet is GraphicsDocument)
			{
				CommandsHistory commandsHistory = ((documnet as GraphicsDocument).CommandsHistory);
				
				return commandsHistory;
			}

			return null;
		}
	}
}

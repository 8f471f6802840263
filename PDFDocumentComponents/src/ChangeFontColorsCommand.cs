/*
 * Changes the font colour of several selected shapes as one operation. The Shapes setter hands the
 * elements to a MacroCommand built for ChangeFontColorCommand. Execute finds the font colour the
 * shapes share and reuses ChangeFillColorCommand.ChangeColor to produce a new colour from it. It
 * then builds one command per shape, runs them all through the macro and finishes with
 * updateLastCommand.
 */
using System.Collections.Generic;

namespace PDFDocumentComponents
{
  public class ChangeFontColorsCommand : ElementsCommandWithoutSizeChanging
  {
    private System.Drawing.Color m_currentColor;
    private System.Drawing.Color m_newColor;
    private MacroCommand m_macroCommand = new MacroCommand(typeof(ChangeFontColorCommand));

    public ChangeFontColorsCommand()
    {
    }

    public List<UIElement> Shapes
    {
      set
      {
        // Assigning the same list again is ignored. A null list reaches the macro as null; any
        // other list is copied into a list of objects.
        if (m_elements == value)
          return;

        m_elements = value;
        m_macroCommand.AddObjects(m_elements != null ? new List<object>(m_elements.ToArray()) : null);
      }
    }

    public override void Execute(bool addToHistory)
    {
      if (!canContinue()) return;

      setCurrentColor();

      // A false result ends Execute with nothing changed.
      if (!ChangeFillColorCommand.ChangeColor(m_currentColor, ref m_newColor))
        return;

      List<Command> commands = createAllCommand();

      m_macroCommand.DocumentPresenter = m_docPresenter;
      m_macroCommand.ExecuteAllCommand(commands,false);
      updateLastCommand();
    }

    protected override void checkEnableState()
    {
      m_macroCommand.CheckEnabledStateForCommand();
      Enabled = m_macroCommand.Enabled;
    }

    private void setCurrentColor()
    {
      // Expects at least one element whose Body is a Shape. If any font colour differs by ARGB,
      // the method returns early and m_currentColor keeps its earlier value.
      System.Drawing.Color color = (m_elements[0].Body as Shape).FontColor;
      for (int i = 1; i < m_elements.Count; i++)
      {
        if (color.ToArgb() != (m_elements[i].Body as Shape).FontColor.ToArgb())
          return;
      }
      m_currentColor = color;
    }

    protected List<Command> createAllCommand()
    {
      List<Command> commands = new List<Command>(m_elements.Count);
      for (int i = 0; i < m_elements.Count; i++)
      {
        Command command = m_macroCommand.CreateCommand(m_docPresenter, m_elements[i], m_newColor);
        // With several shapes, each command gets AllowUpdating false; for example, two shapes give
        // two commands with updating off, while a single shape's command keeps its default.
        if (m_elements.Count > 1)
          command.AllowUpdating = false;
        commands.Add(command);
      }
      return commands;
    }
  }
}

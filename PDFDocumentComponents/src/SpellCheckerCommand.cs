namespace PDFDocumentComponents
{
  using System;
  using System.Collections;
  using System.Collections.Generic;

  /// <summary>
  /// Spell-checks every text element on the assigned page in one dialog and writes the accepted
  /// corrections back into each text block. The texts are handed to the checker in reverse element
  /// order. Because of that, the result lists at index Count-1-i belong to element i. Each list
  /// position pairs an offset, a length change and a corrected word. The three per-text result
  /// arrays are kept in fields so that the helpers can read them by index.
  /// </summary>
  public class SpellCheckerCommand : Command
  {
    private static SpellCheckerCommand m_command;
    private GraphicsPage m_page = null;
    /// <summary>
    /// Each of these three arrays holds one ArrayList per text, in the order that was passed to the
    /// checker. Entry k of the three lists describes the same correction.
    /// </summary>
    private ArrayList[] m_positionArray = null;
    private ArrayList[] m_changedLengthArray = null;
    private ArrayList[] m_correctedWordsArray = null;

    public SpellCheckerCommand()
    {

    }

    public static SpellCheckerCommand Instance()
    {
      if (null == m_command)
      {
        m_command = new SpellCheckerCommand();
      }
      return m_command;
    }

    public GraphicsPage Page { set { m_page = value; } }

    public override void Execute(bool addToHistory)
    {
      // Execution stops here unless the base check lets it go on. checkEnableState enables the
      // command only once a page is set.
      if (!canContinue())
      {
        return;
      }
      List<UIElement> textElements = m_page.GetAllTextElements();
      if (0 == textElements.Count)
      {
        return;
      }

      NHunspellComponent.NHunspellWrapper wrapper = NHunspellComponent.NHunspellWrapper.Instance;
      // The product name is set on the wrapper type before the dialog is shown.
      NHunspellComponent.NHunspellWrapper.ApplicationProductName = FolderPath.GetApplicationProductName();

      wrapper.ShowCheckAllWindow(getStringArray(textElements));
      m_positionArray = wrapper.GetPositionWordResult();
      m_changedLengthArray = wrapper.GetLengthChangedResult();
      m_correctedWordsArray = wrapper.GetCorrectedWordsResult();


      for (int i = 0; i < textElements.Count; i++)
      {
        // The texts were passed in reverse order. With three elements, element 0 therefore reads
        // its results from index 2, and element 2 reads them from index 0.
        int index = textElements.Count - 1 - i;

        // A text with no corrections is left alone, so no TextChangedCommand is created for it.
        if (0 != m_positionArray[index].Count)
        {
          spellCheckText(textElements[i], index);
        }
      }
    }

    protected override void checkEnableState()
    {
      Enabled = (null != m_page);
    }

    private void spellCheckText(UIElement textBlock, int index)
    {
      // The command is created from the block before any edit is made and is executed once after
      // all of this block's edits.
      TextChangedCommand command = new TextChangedCommand(textBlock);
      command.DocumentPresenter = m_docPresenter;
      string[] correctWords = getCorrectedWords(index);
      int[] indices = getPositions(index);
      int[] changedLength = getChangedLength(index);

      // The old word's length is the corrected length minus the length change. For example, "wrd"
      // corrected to "word" at offset 5 has a change of 1. The new word is inserted at 5+4-1=8,
      // just after the old word, and then 3 characters are removed from offset 5. Inserting before
      // removing leaves the offset of the old word valid.
      for (int i = 0; i < m_positionArray[index].Count; i++)
      {
        (textBlock.Body as TextBlockWithCarriage).InsertText(indices[i] + correctWords[i].Length - changedLength[i], correctWords[i]);
        (textBlock.Body as TextBlockWithCarriage).RemoveText(indices[i], correctWords[i].Length - changedLength[i]);
      }
      command.Execute();
    }

    private string[] getCorrectedWords(int index)
    {
      // ToArray with an element type copies the ArrayList into a typed array. It throws if any
      // entry is not of that type.
      return m_correctedWordsArray[index].ToArray(typeof(string)) as string[];
    }

    private int[] getPositions(int index)
    {
      return m_positionArray[index].ToArray(typeof(int)) as int[];
    }

    private int[] getChangedLength(int index)
    {
      return m_changedLengthArray[index].ToArray(typeof(int)) as int[];
    }

    /// <summary>
    /// The loop builds the texts in reverse element order. Elements A, B, C become ["C","B","A"],
    /// because item i is placed at position Count-1-i.
    /// </summary>
    private string[] getStringArray(List<UIElement> textElements)
    {
      List<string> strs = new List<string>(textElements.Count);
      for (int i = textElements.Count - 1; i >= 0; i--)
      {
        strs.Insert(textElements.Count - 1 - i, (textElements[i].Body as TextBlockWithCarriage).Text);
      }
      return strs.ToArray();
    }
  }
}

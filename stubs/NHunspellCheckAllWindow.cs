// Part of the stand-in for NHunspellComponent (see NHunspellWrapper.cs): the check dialog that
// NHunspellWrapper.ShowCheckAllWindow opens. It walks through the words of all texts; at each word
// the dictionary does not know, it shows the text with the word selected and the dictionary's
// suggestions, and the user changes or ignores the word, or closes the dialog (the changes made
// so far are kept).
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace NHunspellComponent
{
    /// <summary>
    /// Modal dialog that checks the texts word by word.
    /// </summary>
    internal class NHunspellCheckAllWindow : Form
    {
        /// <summary>
        /// A word: letters, with apostrophes only between letters ("don't").
        /// </summary>
        private static readonly Regex m_wordPattern = new Regex(@"\p{L}+(?:'\p{L}+)*");

        private readonly NHunspellWrapper m_wrapper;
        private readonly string[] m_texts;
        private int m_textIndex;
        private int m_searchPosition;
        private Match m_word;

        private Label m_stateLabel;
        private TextBox m_contextBox;
        private TextBox m_changeToBox;
        private ListBox m_suggestionsList;
        private Button m_ignoreButton;
        private Button m_changeButton;

        public NHunspellCheckAllWindow(NHunspellWrapper wrapper, string[] texts)
        {
            m_wrapper = wrapper;
            m_texts = (string[])texts.Clone();
            initializeComponent();
            findNextWord();
        }

        private void initializeComponent()
        {
            Text = NHunspellWrapper.ApplicationProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 290);

            m_stateLabel = new Label();
            m_stateLabel.SetBounds(10, 10, 330, 18);
            m_contextBox = new TextBox();
            m_contextBox.Name = "contextBox";
            m_contextBox.Multiline = true;
            m_contextBox.ReadOnly = true;
            m_contextBox.HideSelection = false;
            m_contextBox.ScrollBars = ScrollBars.Vertical;
            m_contextBox.SetBounds(10, 30, 330, 80);
            Label changeToLabel = new Label();
            changeToLabel.Text = "Change to:";
            changeToLabel.SetBounds(10, 120, 330, 18);
            m_changeToBox = new TextBox();
            m_changeToBox.Name = "changeToBox";
            m_changeToBox.SetBounds(10, 140, 330, 20);
            Label suggestionsLabel = new Label();
            suggestionsLabel.Text = "Suggestions:";
            suggestionsLabel.SetBounds(10, 170, 330, 18);
            m_suggestionsList = new ListBox();
            m_suggestionsList.Name = "suggestionsList";
            m_suggestionsList.SetBounds(10, 190, 330, 90);
            m_suggestionsList.SelectedIndexChanged += delegate
            {
                if (null != m_suggestionsList.SelectedItem)
                {
                    m_changeToBox.Text = (string)m_suggestionsList.SelectedItem;
                }
            };

            m_ignoreButton = newButton("ignoreButton", "Ignore", 30);
            m_ignoreButton.Click += delegate { ignoreWord(); };
            m_changeButton = newButton("changeButton", "Change", 60);
            m_changeButton.Click += delegate { changeWord(); };
            Button closeButton = newButton("closeButton", "Close", 100);
            closeButton.DialogResult = DialogResult.Cancel;
            CancelButton = closeButton;

            Controls.AddRange(new Control[] { m_stateLabel, m_contextBox, changeToLabel, m_changeToBox,
                suggestionsLabel, m_suggestionsList });
        }

        private Button newButton(string name, string text, int top)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.SetBounds(355, top, 95, 24);
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Goes on from the search position to the next word the dictionary does not know and
        /// shows it; after the last text shows that the check is complete.
        /// </summary>
        private void findNextWord()
        {
            for (; m_textIndex < m_texts.Length; m_textIndex++, m_searchPosition = 0)
            {
                for (m_word = m_wordPattern.Match(m_texts[m_textIndex], m_searchPosition); m_word.Success;
                    m_word = m_word.NextMatch())
                {
                    if (!m_wrapper.WordList.Check(m_word.Value))
                    {
                        showWord();
                        return;
                    }
                }
            }
            m_word = null;
            m_stateLabel.Text = "The spelling check is complete.";
            m_contextBox.Text = string.Empty;
            m_changeToBox.Text = string.Empty;
            m_suggestionsList.Items.Clear();
            m_ignoreButton.Enabled = false;
            m_changeButton.Enabled = false;
        }

        private void showWord()
        {
            m_stateLabel.Text = "Not in dictionary:";
            // Line breaks are shown as spaces, so positions in the box are those of the text.
            m_contextBox.Text = m_texts[m_textIndex].Replace('\n', ' ');
            m_contextBox.Select(m_word.Index, m_word.Length);
            m_contextBox.ScrollToCaret();
            List<string> suggestions = new List<string>(m_wrapper.WordList.Suggest(m_word.Value));
            m_suggestionsList.Items.Clear();
            m_suggestionsList.Items.AddRange(suggestions.ToArray());
            m_changeToBox.Text = suggestions.Count > 0 ? suggestions[0] : m_word.Value;
            if (suggestions.Count > 0)
            {
                m_suggestionsList.SelectedIndex = 0;
            }
        }

        private void ignoreWord()
        {
            m_searchPosition = m_word.Index + m_word.Length;
            findNextWord();
        }

        /// <summary>
        /// Replaces the word by the text of "Change to" and records the correction.
        /// </summary>
        private void changeWord()
        {
            string newWord = m_changeToBox.Text;
            if (newWord == m_word.Value)
            {
                ignoreWord();
                return;
            }
            string text = m_texts[m_textIndex];
            m_texts[m_textIndex] = text.Substring(0, m_word.Index) + newWord + text.Substring(m_word.Index + m_word.Length);
            m_wrapper.AddCorrection(m_textIndex, m_word.Index, m_word.Value, newWord);
            m_searchPosition = m_word.Index + newWord.Length;
            findNextWord();
        }
    }
}

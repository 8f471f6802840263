// Stand-in for NHunspellComponent.NHunspellWrapper, the maker's spell-check component over
// NHunspell, which can't be had (nor can NHunspell itself). SpellCheckerCommand calls it: it opens
// the check dialog over the texts of a page and reads back, per text, where the accepted
// corrections go. This one checks with WeCantSpell.Hunspell against Debian's hunspell-en-us
// dictionary (/usr/share/hunspell/en_US.aff/.dic), in its own dialog (NHunspellCheckAllWindow).
using System.Collections;
using System.IO;
using System.Windows.Forms;
using WeCantSpell.Hunspell;

namespace NHunspellComponent
{
    /// <summary>
    /// Spell checks a set of texts in a dialog and keeps the corrections the user accepted.
    /// </summary>
    public class NHunspellWrapper
    {
        /// <summary>
        /// The dictionary the texts are checked against (the aff file lies beside it).
        /// </summary>
        private const string DictionaryFile = "/usr/share/hunspell/en_US.dic";

        private static NHunspellWrapper m_instance;
        private WordList m_wordList;
        private ArrayList[] m_positions = new ArrayList[0];
        private ArrayList[] m_lengthChanges = new ArrayList[0];
        private ArrayList[] m_correctedWords = new ArrayList[0];

        private NHunspellWrapper()
        {
        }

        /// <summary>
        /// The single shared wrapper, created on first use.
        /// </summary>
        public static NHunspellWrapper Instance
        {
            get
            {
                if (null == m_instance)
                {
                    m_instance = new NHunspellWrapper();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Caption of the dialog and of its messages.
        /// </summary>
        public static string ApplicationProductName { get; set; }

        /// <summary>
        /// Checks the texts in the modal dialog. Afterwards the three results hold, for each text
        /// (same index), one entry per accepted correction in the order they were made.
        /// </summary>
        public void ShowCheckAllWindow(string[] texts)
        {
            m_positions = newLists(texts.Length);
            m_lengthChanges = newLists(texts.Length);
            m_correctedWords = newLists(texts.Length);
            if (null == m_wordList)
            {
                if (!File.Exists(DictionaryFile))
                {
                    MessageBox.Show("The spelling dictionary " + DictionaryFile + " is not installed.",
                        ApplicationProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                m_wordList = WordList.CreateFromFiles(DictionaryFile);
            }
            using (NHunspellCheckAllWindow window = new NHunspellCheckAllWindow(this, texts))
            {
                window.ShowDialog();
            }
        }

        /// <summary>
        /// Per text: the position of each corrected word, in the text as it stood when that word
        /// was changed (the earlier corrections already made).
        /// </summary>
        public ArrayList[] GetPositionWordResult()
        {
            return m_positions;
        }

        /// <summary>
        /// Per text: for each correction, the length of the new word less that of the old one.
        /// </summary>
        public ArrayList[] GetLengthChangedResult()
        {
            return m_lengthChanges;
        }

        /// <summary>
        /// Per text: the new word of each correction.
        /// </summary>
        public ArrayList[] GetCorrectedWordsResult()
        {
            return m_correctedWords;
        }

        internal WordList WordList
        {
            get { return m_wordList; }
        }

        /// <summary>
        /// Records that in text textIndex the word at position was replaced by newWord.
        /// </summary>
        internal void AddCorrection(int textIndex, int position, string oldWord, string newWord)
        {
            m_positions[textIndex].Add(position);
            m_lengthChanges[textIndex].Add(newWord.Length - oldWord.Length);
            m_correctedWords[textIndex].Add(newWord);
        }

        private static ArrayList[] newLists(int count)
        {
            ArrayList[] lists = new ArrayList[count];
            for (int i = 0; i < count; i++)
            {
                lists[i] = new ArrayList();
            }
            return lists;
        }
    }
}

using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The database binding of an element: the record id and the field name the filler reads its
    /// content from.
    /// </summary>
    [Serializable]
    public class FieldID
    {
        public FieldID(string id, string name)
        {
            m_id = id;
            m_name = name;
        }

        public string ID
        {
            get { return m_id; }
        }

        public string Name
        {
            get { return m_name; }
        }

        private string m_id;
        private string m_name;
    }
}

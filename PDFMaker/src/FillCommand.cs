/*
 * Fills text fields on every page of a GraphicsDocument from a Database. Execute walks each page
 * and each element on it, and an element takes part only if its FieldID has a name and its body is
 * a TextBlockWithCarriage. An element with an ID is looked up by ID and name. If that finds
 * nothing, it is looked up by name alone, and when that also finds nothing the element's current
 * text is added as a new record. The command is enabled only while a document with pages and a
 * database are both set, and it is not reversible.
 */
using System;
using PDFDocumentComponents;

namespace PDFMaker
{
    internal class FillCommand : Command
    {
        // DATA_MEMBERS
        GraphicsDocument m_document;
        Database m_database;
        // END DATA_MEMBERS

        // CTORS
        public FillCommand()
        {
            this.checkEnableState();
        }
        // END CTORS

        public GraphicsDocument Document
        {
            get
            {
                return m_document;
            }

            // Unhooks PageCountChanged from the previous document before swapping, so a replaced
            // document no longer drives the enabled state. A null value is allowed and disables
            // the command.
            set
            {
                if (null != m_document)
                {
                    m_document.PageCountChanged -= new EventHandler(m_document_PageCountChanged);
                }

                m_document = value;
                
                if (null != m_document)
                {
                    m_document.PageCountChanged += new EventHandler(m_document_PageCountChanged);
                }

                this.checkEnableState();
            }
        }

        public Database Database
        {
            // Write-only; assigning the same instance returns early without rechecking the enabled
            // state.
            set
            {
                if (m_database == value)
                return;

                m_database = value;
                this.checkEnableState();
            }
        }

        /// <summary>
        /// Needs Document set with at least one page and Database set, which the enabled state
        /// tracks; Execute itself does not check them.
        /// </summary>
        public override void Execute(bool addToHistory)
        {
            this.fillFieldsFromDatabase();
        }

        public override void UnExecute()
        {
        }

        public override bool Reversible()
        {
            return false;
        }

        // PROTECTED

        protected override void checkEnableState()
        {
            bool enable = true;

            if ((null == m_document) 
                || (0 == m_document.PageCount)
                || (null == m_database) )
            {
                enable = false;
            }

            Enabled = enable;
        }


        // eventHandlers
        // PageCountChanged 
        protected void  m_document_PageCountChanged(object sender, EventArgs e)
        {
            this.checkEnableState();
        }
        // END PROTECTED

        // PRIVATE

        private void fillFieldsFromDatabase()
        {
            for (int i = 0; i < m_document.PageCount; i++)
            {
                GraphicsPage currentPage = (GraphicsPage)m_document.GetPage(i);

                for (int j = 0; j < currentPage.ElementsCount; j++)
                {
                    UIElement element = currentPage.GetElement(j);
                    this.fillElementFieldData(element);
                }
            }
        }

        private void fillElementFieldData(UIElement element)
        {
            // check if it is filling field
            if (string.IsNullOrEmpty(element.FieldID.Name))
                return;

            // check if it is textBlock
            if (!(element.Body is TextBlockWithCarriage))
                return;

            // SITUATION 1
            //  if field exists in the database
            if (!string.IsNullOrEmpty(element.FieldID.ID))
            {
                this.fillElementContent(element);
            }
                // SITUATION 2
                //  if field does not exist in the database
                //  element.FieldID.ID is empty
            else
            {
                this.fillElementIDAndContent(element);
            }
        }

        /// <summary>
        /// Loads by ID and name, then reads the result from m_database.DataTable, so the load must
        /// come before that read. An empty result retries by name alone, which can replace the
        /// element's ID.
        /// </summary>
        private void fillElementContent(UIElement element)
        {
            // get field
            string id = element.FieldID.ID;
            string name = element.FieldID.Name;

            // load content
            m_database.LoadContent(id, name);
            System.Data.DataTable table = m_database.DataTable;

            // SITUATION 1.1 
            //  if content does not exist in the database
            if (0 == table.Rows.Count)
            {
                this.fillElementIDAndContent(element);
            }
                // SITUATION 1.2
                //  if content exists in the database and we have 1 or more than 1 content
            else
            {
                string content = getContent(table);
                ((TextBlockWithCarriage)element.Body).SetText(content);
            }
        }

        /// <summary>
        /// Looks up records by name only. With no rows, the element's current text is stored under
        /// a fresh GUID and the current profile, and the element is left unchanged. Otherwise its
        /// text is set from getContent and its FieldID takes the Id of row 0.
        /// </summary>
        private void fillElementIDAndContent(UIElement element)
        {
            string id = element.FieldID.ID;
            string name = element.FieldID.Name;

            // load Id and Content
            m_database.LoadIdAndContent(name);
            System.Data.DataTable table = m_database.DataTable;

            // SITUATION 2.1
            //  if no field found in the database
            if (0 == table.Rows.Count)
            {
                // add record to the database
                string content = ((TextBlockWithCarriage)element.Body).Text;
                this.addRecordDatabase(name, content);
            }
            else
            {
                // set content
                string content = getContent(table);
                ((TextBlockWithCarriage)element.Body).SetText(content);

                // set Id
                id = table.Rows[0]["Id"].ToString();
                element.FieldID = new FieldID(id, name);
            }
        }

        private void addRecordDatabase(string name, string text)
        {
            // do not add record if fieldName is empty 
            if (string.IsNullOrEmpty(name))
                return;

            // The new record's ID is a freshly generated GUID string, and it is filed under the
            // database's current profile.
            string id = Guid.NewGuid().ToString();
            m_database.AddRecord(id, name, text, string.Empty, m_database.CurrentProfile);
        }
        
        /// <summary>
        /// Zero rows give an empty string, and one row gives its Content column. With more rows,
        /// say three, all three Content values are offered in a ChooseContentDialog. OK returns the
        /// chosen one; any other result returns an empty string, which the callers then write into
        /// the text block.
        /// </summary>
        private string getContent (System.Data.DataTable dataTable)
        {
            // empty
            if (0 == dataTable.Rows.Count)
            {
                return "";
            }
            // just one
            else if (1 == dataTable.Rows.Count)
            {
                return dataTable.Rows[0]["Content"].ToString(); 
            }
           // more then one
            else 
            {
                ChooseContentDialog dialog = new ChooseContentDialog();
                string[] temp = new string[dataTable.Rows.Count];
                
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    temp[i] = dataTable.Rows[i]["Content"].ToString();
                }

                dialog.ContentArray = temp;

                if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog())
                {
                    return dialog.Content;
                }
                else
                {
                    return "";
                }
            }

        }
        // END PRIVATE

    }
}

/*
 * Adds a new document to the form and creates it empty; addToHistory is not used.
 */
namespace PDFMaker
{
    class NewEmptyCommand : CloseCommand
    {
        public NewEmptyCommand()
            : base()
        {
        }

        public override void Execute(bool addToHistory)
        {
            m_form.AddNewDocument();
            m_form.CreateDocument();
        }
    }
}


/*
 * Binds a toolbar item to a Command and lets callers ask it to re-check its states.
 */
namespace PDFDocumentComponents
{
    public interface IMyToolStripItem
    {
        Command Command { get; set; }

        void CheckStates();
    }
}

/*
 * Exposes a read-write BackgroundWorker, so callers can read or assign the worker that an
 * implementing object holds.
 */
using System.ComponentModel;

namespace PDFDocumentComponents
{
    public interface IMyWorker
    {
        BackgroundWorker MyWorker { get; set; }
    }
}

using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Exception which stores description of involved error.
    /// </summary>
    public class ParserException : ApplicationException
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="str">Error.</param>
        public ParserException(string str) : base(str) 
        { 
        }
        /// <summary>
        /// Converts the value of the current <see cref="T:System.Object"/> to its equivalent string representation.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
        {
            // Returns only the message, leaving out the type name and stack trace that
            // Exception.ToString includes.
            return this.Message;            
        }
    }
}

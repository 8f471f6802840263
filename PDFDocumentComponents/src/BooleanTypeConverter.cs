/*
 * Shows booleans as the TRUE and FALSE resource strings and reads those strings back.
 */
using System;
using System.ComponentModel;

namespace PDFDocumentComponents
{
    public class BooleanTypeConverter : BooleanConverter
    {
        public BooleanTypeConverter()
        {
        }

        /// <summary>
        /// Ignores destType and culture; any value that is not false gives TRUE.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            return (bool)value == false ? PDFDocumentComponents.Properties.Resource.FALSE : PDFDocumentComponents.Properties.Resource.TRUE;
        }

        /// <summary>
        /// Only an exact match with the TRUE resource yields true; any other string yields false.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return (string)value == PDFDocumentComponents.Properties.Resource.TRUE;
        }
    }
}

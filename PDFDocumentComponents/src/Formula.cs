using System;

namespace PDFDocumentComponents
{
    /// <summary>
    /// The formula settings of a legacy text field, as the converters read them: whether the field
    /// computes its value, the expression over other field names, and the number format of the
    /// result. A text block keeps them as its <see cref="PDFDocumentComponents.Format"/>.
    /// </summary>
    [Serializable]
    public struct Formula
    {
        /// <param name="isEditableInPlayer">true if the field holds a formula (its value is
        /// computed, not typed)</param>
        /// <param name="formulaValue">the expression, e.g. "Price*Count"</param>
        /// <param name="category">number category of the result</param>
        /// <param name="decimalPlaces">decimal places of the result</param>
        /// <param name="format">.NET numeric format specifier, e.g. "f2"</param>
        public Formula(bool isEditableInPlayer, string formulaValue, Category category, int decimalPlaces, string format)
        {
            m_containsFormula = isEditableInPlayer;
            m_formulaValue = formulaValue;
            m_category = category;
            m_decimalPlaces = decimalPlaces;
            m_format = format;
        }

        /// <summary>
        /// No formula, no category, empty strings.
        /// </summary>
        public static Formula Empty
        {
            get { return new Formula(false, "", Category.None, 0, ""); }
        }

        public bool ContainsFormula
        {
            get { return m_containsFormula; }
        }

        public string FormulaValue
        {
            get { return m_formulaValue; }
        }

        public Category Category
        {
            get { return m_category; }
        }

        public int DecimalPlaces
        {
            get { return m_decimalPlaces; }
        }

        public string Format
        {
            get { return m_format; }
        }

        private bool m_containsFormula;
        private string m_formulaValue;
        private Category m_category;
        private int m_decimalPlaces;
        private string m_format;
    }
}

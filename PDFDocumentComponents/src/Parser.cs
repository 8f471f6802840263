using System;
using System.Collections.Generic;
using System.Globalization;

namespace PDFDocumentComponents
{
    /// <summary>
    /// Parser and evaluator of the formulas of formula text fields. A formula is an arithmetic
    /// expression of numbers, names of other text fields, + - * / and parentheses, e.g.
    /// "(Price+Tax)*Count". A name stands for the number typed in the field of that name.
    /// </summary>
    public static class Parser
    {
        #region Fields
        private static readonly char[] s_delimiters = new char[] { '+', '-', '*', '/', '(', ')', ' ' };
        #endregion

        #region Methods
        /// <summary>
        /// The characters that separate the names and numbers of a formula.
        /// </summary>
        public static char[] GetDelimiters()
        {
            return (char[])s_delimiters.Clone();
        }

        /// <summary>
        /// Evaluates the formula. getValue returns the text of the field with the given name, or
        /// null if there is no such field. A field whose text is no number counts as 0. Returns
        /// false when the formula is malformed or names an unknown field.
        /// </summary>
        public static bool TryEvaluate(string formula, Func<string, string> getValue, out double result)
        {
            result = 0;
            if (string.IsNullOrEmpty(formula))
            {
                return false;
            }
            List<string> tokens = tokenize(formula);
            int index = 0;
            try
            {
                result = parseSum(tokens, ref index, getValue);
            }
            catch (FormatException)
            {
                return false;
            }
            return index == tokens.Count;
        }

        /// <summary>
        /// Reads a number from the text of a field: current culture first, then invariant; an
        /// empty or non-numeric text gives 0.
        /// </summary>
        public static double ParseFieldValue(string text)
        {
            double value;
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            text = text.Trim();
            if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value))
            {
                return value;
            }
            if (double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return 0;
        }

        private static List<string> tokenize(string formula)
        {
            List<string> tokens = new List<string>();
            int start = 0;
            for (int i = 0; i <= formula.Length; i++)
            {
                if (i == formula.Length || Array.IndexOf(s_delimiters, formula[i]) != -1)
                {
                    if (i > start)
                    {
                        tokens.Add(formula.Substring(start, i - start));
                    }
                    if (i < formula.Length && formula[i] != ' ')
                    {
                        tokens.Add(formula[i].ToString());
                    }
                    start = i + 1;
                }
            }
            return tokens;
        }

        private static double parseSum(List<string> tokens, ref int index, Func<string, string> getValue)
        {
            double value = parseProduct(tokens, ref index, getValue);
            while (index < tokens.Count && (tokens[index] == "+" || tokens[index] == "-"))
            {
                string op = tokens[index++];
                double right = parseProduct(tokens, ref index, getValue);
                value = op == "+" ? value + right : value - right;
            }
            return value;
        }

        private static double parseProduct(List<string> tokens, ref int index, Func<string, string> getValue)
        {
            double value = parseFactor(tokens, ref index, getValue);
            while (index < tokens.Count && (tokens[index] == "*" || tokens[index] == "/"))
            {
                string op = tokens[index++];
                double right = parseFactor(tokens, ref index, getValue);
                value = op == "*" ? value * right : value / right;
            }
            return value;
        }

        private static double parseFactor(List<string> tokens, ref int index, Func<string, string> getValue)
        {
            if (index >= tokens.Count)
            {
                throw new FormatException();
            }
            string token = tokens[index++];
            switch (token)
            {
                case "-":
                    return -parseFactor(tokens, ref index, getValue);
                case "+":
                    return parseFactor(tokens, ref index, getValue);
                case "(":
                {
                    double value = parseSum(tokens, ref index, getValue);
                    if (index >= tokens.Count || tokens[index] != ")")
                    {
                        throw new FormatException();
                    }
                    index++;
                    return value;
                }
                case ")":
                case "*":
                case "/":
                    throw new FormatException();
            }
            double number;
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            string text = getValue == null ? null : getValue(token);
            if (text == null)
            {
                throw new FormatException();
            }
            return ParseFieldValue(text);
        }
        #endregion
    }
}

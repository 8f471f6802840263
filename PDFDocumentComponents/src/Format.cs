using System;
using System.Collections.Generic;

namespace PDFDocumentComponents {
	/// <summary>
	/// Because Format is a struct, assigning it copies all seven instance fields, while the static
	/// members below are shared by every Format in the process.
	/// </summary>
	[Serializable]
	public struct Format {
		/// <summary>
		/// Static fields belong to the type, not to any value, so serializing a Format does not
		/// include them.
		/// </summary>
		static private ProjectType pro;
		public Category Category;
		public int DecimalPlaces;
		public string FormatTemplate;
		public string Symbol;
		public bool Pre;
		public bool ContainsFormula;
		public string FormulaValue;

		public Format(Category category, int decimalPlaces, string formatTemplate, string symbol, bool pre, bool containsFormula, string formulaValue) {
			this.Category = category;
			this.DecimalPlaces = decimalPlaces;
			this.FormatTemplate = formatTemplate;
			this.Symbol = symbol;
			this.Pre = pre;
			this.ContainsFormula = containsFormula;
			this.FormulaValue = formulaValue;
		}

		/// <summary>
		/// Category is taken from the formula only when it contains a formula and is Category.None
		/// otherwise; Symbol and Pre always start empty and false.
		/// </summary>
		public Format(Formula formula) {
			if (formula.ContainsFormula) {
				this.Category = formula.Category;
			} else {
				this.Category = Category.None;
			}
			this.DecimalPlaces = formula.DecimalPlaces;
			this.FormatTemplate = formula.Format;
			this.Symbol = "";
			this.Pre = false;
			this.ContainsFormula = formula.ContainsFormula;
			this.FormulaValue = formula.FormulaValue;
		}

		static private List<string> text = new List<string>();
		static private string obj = "";

		static public ProjectType ProjectType {
			get {
				return Format.pro;
			}
			set {
				Format.pro = value;
			}
		}

		static public List<string> TextNameList {
			get {
				return Format.text;
			}
			// Rejecting null here means the getter never returns null, but it returns the shared
			// list itself, so callers' changes affect every user.
			set {
				// NullCheck
				if (value == null) {
					throw new ArgumentNullException("TextNameList");
				}
				Format.text = value;
			}
		}

		static public string ObjectName {
			get {
				return Format.obj;
			}
			set {
				// NullCheck
				if (value == null) {
					throw new ArgumentNullException("ObjectName");
				}
				Format.obj = value;
			}
		}

		/// <summary>
		/// A new value is built on each call with every string set to "", so Empty differs from
		/// default(Format), whose strings are null.
		/// </summary>
		static public Format Empty {
			get {
				return new Format {
					Category = Category.None,
					DecimalPlaces = 0,
					FormatTemplate = "",
					Symbol = "",
					Pre = false,
					ContainsFormula = false,
					FormulaValue = ""
				};
			}
		}

		public Format Clone() {
			return new Format {
				Category = this.Category,
				DecimalPlaces = this.DecimalPlaces,
				FormatTemplate = this.FormatTemplate,
				Symbol = this.Symbol,
				Pre = this.Pre,
				ContainsFormula = this.ContainsFormula,
				FormulaValue = this.FormulaValue
			};
		}

		/// <summary>
		/// Strings compare by value with ordinal !=, so null and "" count as different, and the
		/// first mismatching field ends the check.
		/// </summary>
		public bool Equals(Format format) {
			if (format.Category != this.Category) {
				return false;
			}
			if (format.DecimalPlaces != this.DecimalPlaces) {
				return false;
			}
			if (format.FormatTemplate != this.FormatTemplate) {
				return false;
			}
			if (format.Symbol != this.Symbol) {
				return false;
			}
			if (format.Pre != this.Pre) {
				return false;
			}
			if (format.ContainsFormula != this.ContainsFormula) {
				return false;
			}
			if (format.FormulaValue != this.FormulaValue) {
				return false;
			}
			return true;
		}
	}
}

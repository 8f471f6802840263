/*
 * Supplies a shared list of field names as drop-down choices for a string property in a property
 * grid, and still allows free text because the values are not exclusive. The list is static, so
 * every converter instance offers the same names. Assigning a different list through Names raises
 * NamesChanged with a null sender.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace PDFDocumentComponents
{
	public class FieldNameTypeConverter : StringConverter
	{
		#region Instances
        private static EventHandler m_namesChanged;
        private static List<string> m_names = new List<string>();
        #endregion

		#region Constructors
		public FieldNameTypeConverter()
		{
		}
		#endregion
		#region Events
		public static event EventHandler NamesChanged
		{
			add
			{
				m_namesChanged += value;
			}
			remove
			{
				m_namesChanged -= value;
			}
		}
		#endregion

		#region Properties
        public static List<string> Names
        {
            get
            {
                return m_names;
            }
            set
            {
				// Assigning the same list, or editing it in place, raises no event.
				if (m_names == value)
				{
					return;
				}
                m_names = value;
				if (m_namesChanged != null)
				{
					m_namesChanged(null, new EventArgs());
				}
            }
        }
		#endregion

		#region Methods
        public static bool ContainsThatName(string name)
        {
            for (int i = 0; i < m_names.Count; i++)
            {
                // Matching is exact and case-sensitive.
                if (m_names[i].Equals(name))
                {
                    return true;
                }
            }
            return false;
        }
		#endregion

		#region ComponentModel Implementation
		public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
		{
			return false;
		}

		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context)
		{
			// Each call wraps the current list, so names added since the last call are offered.
			return new StandardValuesCollection(m_names);
		}
		#endregion
	}
}

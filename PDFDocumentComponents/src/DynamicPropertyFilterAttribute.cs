using System;
using System.ComponentModel;

namespace PDFDocumentComponents
{
    /// <summary>
    /// This attribute is used to specified the dependency of one property to another property
    /// Ex: A property can be visible only when the specified property is selected
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class DynamicPropertyFilterAttribute : System.Attribute
    {
        #region Class members
        
        private string m_propertyName;
        /// <summary>
        /// The value of the named property at which the decorated property applies. It is stored as
        /// given.
        /// </summary>
        private string m_showOn;

        #endregion

         /// <summary>
         /// Constructor
         /// </summary>
         /// <param name="propertyName">The specified property name</param>
         /// <param name="value">The show on value</param>
        public DynamicPropertyFilterAttribute(string propertyName, string value)
        {
            m_propertyName = propertyName;
            m_showOn = value;
        }

        /// <summary>
        /// Gets the property name attached to attribute
        /// </summary>
        public string PropertyName
        {
            get { return m_propertyName; }
        }

        /// <summary>
        /// Gets the show on value attached to attribute
        /// </summary>
        public string ShowOn
        {
            get { return m_showOn; }
        }
       
    }

    #region Enum Convert
    /// <summary>
    /// This class is inherited from EnumConverter which is used to localize the display name
    /// </summary>
    public class EnumTypeConverter : EnumConverter
    {
        /// <summary>
        /// Kept so that both conversions can reflect over the enum's fields.
        /// </summary>
        private Type enumType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type"></param>
        public EnumTypeConverter (Type type) : base (type)
        {
            enumType = type;
        }

        /// <summary>
        /// To checks wether this converter can convert the specified value to a Enum value
        /// </summary>
        /// <param name="context"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            // Only string is offered as a target. ConvertTo itself does not check destType.
            return destType == typeof(string);
        }

        /// <summary>
        /// To convert the specifed value to the default value.
        /// Override TypeConvert
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        /// <param name="destType"></param>
        /// <returns></returns>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
        {
            // value must be a defined member. For an undefined value, Enum.GetName returns null
            // and GetField then throws.
            System.Reflection.FieldInfo fieldInfo = enumType.GetField(Enum.GetName(enumType, value));
            LocalisedDisplayNameAttribute LocalisedDisplayNameAttribute = (LocalisedDisplayNameAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(LocalisedDisplayNameAttribute));

            // A member without LocalisedDisplayNameAttribute shows its plain enum name.
            if (LocalisedDisplayNameAttribute != null)
                return LocalisedDisplayNameAttribute.DisplayName;
            else
                return value.ToString();
        }

        /// <summary>
        /// To checks whether this converter can convert the specified value to a Enum value
        /// </summary>
        /// <param name="context"></param>
        /// <param name="srcType"></param>
        /// <returns></returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }

        /// <summary>
        /// To Convert the specified value to Enum value
        /// </summary>
        /// <param name="context"></param>
        /// <param name="culture">Cultuture</param>
        /// <param name="value">The specified value</param>
        /// <returns></returns>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // GetFields also returns the enum's instance value field. It has no display attribute,
            // so it never matches.
            System.Reflection.FieldInfo[] fieldInfoList = enumType.GetFields();
            foreach (System.Reflection.FieldInfo fieldInfo in fieldInfoList)
            {
                LocalisedDisplayNameAttribute LocalisedDisplayNameAttribute = (LocalisedDisplayNameAttribute)Attribute.GetCustomAttribute(fieldInfo, typeof(LocalisedDisplayNameAttribute));
                // Display names are compared exactly and case-sensitively. If two members share a
                // display name, the first field wins.
                if ((LocalisedDisplayNameAttribute != null) && ((string)value == LocalisedDisplayNameAttribute.DisplayName))
                {
                    return Enum.Parse(enumType, fieldInfo.Name);
                }
            }
            // The fallback accepts a plain member name or a numeric string. Anything else makes
            // Enum.Parse throw, and a non-string value fails the cast.
            return Enum.Parse(enumType, (string)value);
        }
    }
    #endregion Enum Convert
}

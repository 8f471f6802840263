/*
 * Value holding a variable name with its start and end offsets. Empty marks "no variable" with an
 * empty name and both offsets at -1, and IsEmpty tests exactly that triple.
 */
using System;

namespace PDFDocumentComponents
{
    public struct Var
    {
        /// <summary>
        /// Name of variable.
        /// </summary>
        public string VarName;

        /// <summary>
        /// Offset of word -Name related begin of line.
        /// </summary>
        public Int32 StartIndex;

        /// <summary>
        /// Offset of word -Name related end of line.
        /// </summary>
        public Int32 EndIndex;

        /// <summary>
        /// Variable constructor.
        /// </summary>
        public Var(string varName, Int32 startIndex, Int32 endIndex)
        {
            VarName = varName;
            StartIndex = startIndex;
            EndIndex = endIndex;
        }

        public static Var Empty
        {
            get
            {
                Var var = new Var(string.Empty, -1, -1);
                return var;
            }
        }

        /// <summary>
        /// A default(Var) has a null VarName, so calling IsEmpty or Equals on it throws a
        /// NullReferenceException; use Var.Empty rather than default.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (!VarName.Equals(string.Empty))
                    return false;

                if (StartIndex != -1)
                    return false;

                if (EndIndex != -1)
                    return false;
               
                return true;
            }
        }

        /// <summary>
        /// Compares the name and both offsets. This is an overload, so it neither replaces
        /// object.Equals nor adds ==.
        /// </summary>
        public bool Equals(Var var)
        {
            if (!VarName.Equals(var.VarName))
            {
                return false;
            }

            if (StartIndex != var.StartIndex)
            {
                return false;
            }

            if (EndIndex != var.EndIndex)
            {
                return false;
            }

            return true;
        }
    }
}

// Stand-in for FormPilotKeyGen, the maker's licence-key checker for the Form Pilot editions
// (Home, Pro, Office), which can't be had. Registration.CheckRegistration and
// RegistrationDialog call it. No key scheme is known here, so every check refuses: the program
// runs unregistered (the trial note in the title, the trial banner on pages and prints).
namespace PDFDocumentComponents
{
    /// <summary>
    /// Checks the registration codes of the Form Pilot editions. This stand-in accepts none.
    /// </summary>
    public class FormPilotKeyGen
    {
        /// <summary>
        /// The edition whose codes are checked.
        /// </summary>
        public ProjectType ProjectType { get; set; }

        /// <summary>
        /// Checks a month key. Always false, so no month key registers the program.
        /// </summary>
        public bool checkMonthCode(string code)
        {
            return false;
        }

        /// <summary>
        /// Checks a registration code. Always false, so no code registers the program. Both
        /// callers pass false as the second argument.
        /// </summary>
        public bool checkCode(string code, bool option)
        {
            return false;
        }
    }
}

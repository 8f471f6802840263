using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following
// set of attributes. AboutProgram reads them for the about box, and
// Application.ProductName (the product attribute) names the program's folders.
[assembly: AssemblyTitle("Form Pilot Home")]
[assembly: AssemblyDescription("Designs and fills in forms on scanned pages.")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Bluefield Studio")]
[assembly: AssemblyProduct("Form Pilot Home")]
[assembly: AssemblyCopyright("Copyright © Bluefield Studio")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.
[assembly: ComVisible(false)]

// Version information for an assembly consists of the following four values:
// Major Version, Minor Version, Build Number, Revision.
// The major version follows the registry key "Software\Form Pilot Home 3".
[assembly: AssemblyVersion("3.0.0.0")]
[assembly: AssemblyFileVersion("3.0.0.0")]

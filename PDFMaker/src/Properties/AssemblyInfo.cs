using System.Reflection;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following
// set of attributes. AboutProgram reads them for the about box, and
// Application.ProductName (the product attribute) names the program's folders.
[assembly: AssemblyTitle("PDF Maker Pilot")]
[assembly: AssemblyDescription("Makes PDF documents and forms.")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Bluefield Studio")]
[assembly: AssemblyProduct("PDF Maker Pilot")]
[assembly: AssemblyCopyright("Copyright © Bluefield Studio")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.
[assembly: ComVisible(false)]

// Version information for an assembly consists of the following four values:
// Major Version, Minor Version, Build Number, Revision.
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]

// Stand-in for Autodesk Revit API (RevitAPI): lets the UI assembly set the active view, as the host's own parts do.
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("RevitAPIUI")]
// The API version of the host year this stands in for (18 = 2018), which add-ins read as the host's version.
[assembly: AssemblyVersion("18.0.0.0")]

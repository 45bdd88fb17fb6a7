// Stand-in for Autodesk Revit API (RevitAPI): lets the UI assembly set the active view, as the host's own parts do.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("RevitAPIUI")]

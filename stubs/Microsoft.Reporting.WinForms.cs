// Stand-in for Microsoft.Reporting.WinForms (the ReportViewer control), which no registry here
// serves. ReportViewer.cs only imports the namespace, so it is declared and holds nothing.
namespace Microsoft.Reporting.WinForms
{
    internal static class NamespaceStandIn
    {
    }
}

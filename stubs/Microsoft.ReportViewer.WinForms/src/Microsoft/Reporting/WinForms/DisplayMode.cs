// Stand-in for the Report Viewer's DisplayMode.
namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode
    {
        Normal,
        PrintLayout,
    }
}

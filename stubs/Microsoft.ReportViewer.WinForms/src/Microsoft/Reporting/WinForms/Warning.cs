// Stand-in for the Report Viewer's Warning: a note from rendering (this stand-in renders none).
namespace Microsoft.Reporting.WinForms
{
    public class Warning
    {
        public string Message { get; set; }
    }
}

// Stand-in for the Report Viewer control: shows its LocalReport as the stand-in's plain text, read-only.
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private readonly TextBox _text = new TextBox
        {
            Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
        };

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            Controls.Add(_text);
        }

        public LocalReport LocalReport { get; private set; }

        private PageSettings _pageSettings;

        public void SetPageSettings(PageSettings pageSettings)
        {
            _pageSettings = pageSettings;
        }

        /// <summary>The report is shown when the viewer is, as the real viewer renders on showing.</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            SetDisplayMode(DisplayMode.Normal);
        }

        /// <summary>Shows the report, or why it can't be shown; the layout is the same in either mode.</summary>
        public void SetDisplayMode(DisplayMode mode)
        {
            try
            {
                _text.Text = LocalReport.ToText();
            }
            catch (FileNotFoundException ex)
            {
                _text.Text = ex.Message + " " + ex.FileName;
            }
        }
    }
}

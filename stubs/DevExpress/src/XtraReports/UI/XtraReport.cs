// Stand-in for DevExpress.XtraReports.UI.XtraReport: a report. The stand-in renderer draws its bands (the
// detail band once for each row of DataSource) onto pages; it prints them, shows them in a preview,
// writes them as images, PDF (page images), HTML or text tables, and saves and loads the controls' layout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : XtraReportBase
    {
        /// <summary>
        /// The same fixed margin is used on every side of every page; this stub has no Margins
        /// setting.
        /// </summary>
        private const int Margin = 50;

        public string DisplayName { get; set; } = "";
        public bool RequestParameters { get; set; } = true;
        public DevExpress.XtraReports.Parameters.ParameterCollection Parameters { get; } = new DevExpress.XtraReports.Parameters.ParameterCollection();
        public bool Landscape { get; set; }
        public bool IsDisposed { get; private set; }
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public PrintingSystemBase PrintingSystem { get; } = new PrintingSystem();

        private IList Rows
        {
            get
            {
                IList rows = ListAccess.GetList(DataSource, DataMember);
                return rows == null || rows.Count == 0 ? new object[] { null } : rows;
            }
        }

        /// <summary>Each band once for each row it prints for: the detail band for every row, the others once.</summary>
        private IEnumerable<KeyValuePair<Band, object>> BandInstances()
        {
            IList rows = Rows;
            foreach (Band band in Bands)
            {
                if (!band.Visible) continue;
                if (band is DetailBand) foreach (object row in rows) yield return new KeyValuePair<Band, object>(band, row);
                else yield return new KeyValuePair<Band, object>(band, rows[0]);
            }
        }

        /// <summary>
        /// A fixed page size, with width and height swapped for landscape; this stub has no paper
        /// kind or custom page size.
        /// </summary>
        private Size PageSize { get { return Landscape ? new Size(1169, 827) : new Size(827, 1169); } }

        /// <summary>Renders the report into the printing system's document.</summary>
        public void CreateDocument()
        {
            Document doc = PrintingSystem.Document;
            doc.Dispose();
            Size size = PageSize;
            Bitmap page = null;
            Graphics g = null;
            int y = 0;
            foreach (var bi in BandInstances())
            {
                int h = bi.Key.LayoutHeight;
                if (page == null || (y + h > size.Height - Margin && y > Margin))
                {
                    if (g != null) g.Dispose();
                    page = new Bitmap(size.Width, size.Height);
                    doc.Pages.Add(page);
                    g = Graphics.FromImage(page);
                    g.Clear(Color.White);
                    y = Margin;
                }
                bi.Key.Draw(g, new Point(Margin, y - bi.Key.Location.Y), bi.Value);
                y += h;
            }
            if (page == null) { page = new Bitmap(size.Width, size.Height); using (Graphics pg = Graphics.FromImage(page)) pg.Clear(Color.White); doc.Pages.Add(page); }
            if (g != null) g.Dispose();
            PrintingSystem.OnDocumentCreated();
        }

        private void EnsureDocument() { if (PrintingSystem.Document.PageCount == 0) CreateDocument(); }

        /// <summary>Writes the report's content (without page margins) as an image. Formats without an
        /// encoder (EMF, WMF) are written as PNG.</summary>
        public void ExportToImage(Stream stream, ImageFormat format)
        {
            var instances = BandInstances().ToList();
            int width = 1, height = 0;
            foreach (var bi in instances) { width = Math.Max(width, bi.Key.ContentExtent().Width); height += bi.Key.LayoutHeight; }
            using (var bmp = new Bitmap(width, Math.Max(1, height)))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    int y = 0;
                    foreach (var bi in instances) { bi.Key.Draw(g, new Point(0, y - bi.Key.Location.Y), bi.Value); y += bi.Key.LayoutHeight; }
                }
                bool encodable = ImageCodecInfo.GetImageEncoders().Any(c => c.FormatID == format.Guid);
                bmp.Save(stream, encodable ? format : ImageFormat.Png);
            }
        }

        /// <summary>The report's texts: a line for each band instance, its controls left to right.</summary>
        private List<List<string>> TextLines()
        {
            var lines = new List<List<string>>();
            foreach (var bi in BandInstances())
            {
                var controls = bi.Key.AllControls<XRControl>().Where(c => c.Visible).OrderBy(c => c.Location.Y).ThenBy(c => c.Location.X);
                // Empty texts are left out, so cells on different lines need not line up in
                // columns, unlike DevExpress's table exports, which follow the layout.
                var cells = controls.Select(c => c.GetText(bi.Value) ?? "").Where(t => t.Length > 0).ToList();
                if (cells.Count > 0) lines.Add(cells);
            }
            return lines;
        }

        public void ExportToCsv(string path)
        {
            var sb = new StringBuilder();
            foreach (var line in TextLines()) sb.AppendLine(string.Join(";", line.Select(t => "\"" + t.Replace("\"", "\"\"") + "\"")));
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>Writes the texts as a tab-separated table, which spreadsheets open.</summary>
        public void ExportToXls(string path)
        {
            var sb = new StringBuilder();
            foreach (var line in TextLines()) sb.AppendLine(string.Join("\t", line.Select(t => t.Replace('\t', ' '))));
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// Writes the same tab-separated text as ExportToXls, not an actual XLSX workbook.
        /// </summary>
        public void ExportToXlsx(string path) { ExportToXls(path); }

        public void ExportToHtml(string path) { ExportToHtml(path, new HtmlExportOptions()); }

        /// <summary>
        /// The options are ignored in this stub, and only the texts are written, as a plain table
        /// with no layout or styling.
        /// </summary>
        public void ExportToHtml(string path, HtmlExportOptions options)
        {
            var sb = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(DisplayName) + "</title></head><body><table>");
            foreach (var line in TextLines())
                sb.Append("<tr>").Append(string.Concat(line.Select(t => "<td>" + WebUtility.HtmlEncode(t) + "</td>"))).AppendLine("</tr>");
            sb.Append("</table></body></html>");
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        /// <summary>Writes the texts as HTML, which word processors open.</summary>
        public void ExportToDocx(string path) { ExportToHtml(path); }

        /// <summary>Writes the rendered pages as a PDF of page images.</summary>
        public void ExportToPdf(string path)
        {
            // Always renders again, while Print reuses pages it already has; the output is JPEG
            // page images, so it has no selectable text, unlike DevExpress's PDF export.
            CreateDocument();
            using (var fs = File.Create(path)) PdfWriter.Write(fs, PrintingSystem.Document.Pages);
        }

        public void Print() { EnsureDocument(); PrintingSystem.Print(null, Landscape); }

        /// <summary>Saves the controls' names, texts and places.</summary>
        public void SaveLayout(Stream stream)
        {
            // Writes this stub's own XML, holding only each control's name, text, bounds and
            // visibility, not DevExpress's layout format, so the two cannot read each other's
            // files.
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("ReportLayout");
            doc.AppendChild(root);
            foreach (XRControl c in AllControls<XRControl>())
            {
                if (string.IsNullOrEmpty(c.Name)) continue;
                XmlElement e = doc.CreateElement("Control");
                e.SetAttribute("Name", c.Name);
                e.SetAttribute("Text", c.Text ?? "");
                e.SetAttribute("Bounds", string.Join(",", c.Location.X, c.Location.Y, c.Size.Width, c.Size.Height));
                e.SetAttribute("Visible", c.Visible.ToString());
                root.AppendChild(e);
            }
            doc.Save(stream);
        }

        /// <summary>Applies a layout saved by SaveLayout to the controls of the same names. Another
        /// format leaves the report as it is.</summary>
        public void LoadLayout(Stream stream)
        {
            var doc = new XmlDocument();
            try { doc.Load(stream); } catch (XmlException) { return; }
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "ReportLayout") return;
            var byName = new Dictionary<string, XRControl>();
            foreach (XRControl c in AllControls<XRControl>()) if (!string.IsNullOrEmpty(c.Name)) byName[c.Name] = c;
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Control"))
            {
                XRControl c;
                if (!byName.TryGetValue(e.GetAttribute("Name"), out c)) continue;
                c.Text = e.GetAttribute("Text");
                int[] b = e.GetAttribute("Bounds").Split(',').Select(int.Parse).ToArray();
                c.Bounds = new Rectangle(b[0], b[1], b[2], b[3]);
                c.Visible = bool.Parse(e.GetAttribute("Visible"));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { PrintingSystem.Document.Dispose(); IsDisposed = true; }
            base.Dispose(disposing);
        }

        /// <summary>Writes page images as a PDF file (one JPEG image a page).</summary>
        private static class PdfWriter
        {
            public static void Write(Stream s, IList<Bitmap> pages)
            {
                var offsets = new List<long>();
                var w = new BinaryWriter(s);
                Action<string> text = t => w.Write(Encoding.ASCII.GetBytes(t));
                text("%PDF-1.4\n");
                int n = pages.Count;
                // objects: 1 catalog, 2 pages, then per page: page, content, image
                Action<int> begin = id => { w.Flush(); offsets.Add(s.Position); text(id + " 0 obj\n"); };
                begin(1); text("<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
                begin(2); text("<< /Type /Pages /Count " + n + " /Kids [" + string.Join(" ", Enumerable.Range(0, n).Select(i => (3 + i * 3) + " 0 R")) + "] >>\nendobj\n");
                for (int i = 0; i < n; i++)
                {
                    int id = 3 + i * 3;
                    Bitmap page = pages[i];
                    float pw = page.Width * 72f / 100f, ph = page.Height * 72f / 100f;
                    byte[] jpeg;
                    using (var ms = new MemoryStream()) { page.Save(ms, ImageFormat.Jpeg); jpeg = ms.ToArray(); }
                    string content = string.Format(System.Globalization.CultureInfo.InvariantCulture, "q {0} 0 0 {1} 0 0 cm /Im Do Q", pw, ph);
                    begin(id);
                    text(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                        "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /XObject << /Im {2} 0 R >> >> /Contents {3} 0 R >>\nendobj\n", pw, ph, id + 2, id + 1));
                    begin(id + 1); text("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream\nendobj\n");
                    begin(id + 2);
                    text("<< /Type /XObject /Subtype /Image /Width " + page.Width + " /Height " + page.Height + " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + jpeg.Length + " >>\nstream\n");
                    w.Write(jpeg);
                    text("\nendstream\nendobj\n");
                }
                w.Flush();
                long xref = s.Position;
                text("xref\n0 " + (offsets.Count + 1) + "\n0000000000 65535 f \n");
                foreach (long o in offsets) text(o.ToString("0000000000") + " 00000 n \n");
                text("trailer\n<< /Size " + (offsets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                w.Flush();
            }
        }
    }
}

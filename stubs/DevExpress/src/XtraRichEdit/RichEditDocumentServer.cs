// Stand-in for DevExpress.XtraRichEdit.RichEditDocumentServer: loads a document and saves it in another
// format. The stand-in keeps HTML as it is, which word processors open as a .doc file too.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace DevExpress.XtraRichEdit
{
    public class RichEditDocumentServer : IDisposable
    {
        private string html = "";

        public void LoadDocument(string fileName, DocumentFormat format)
        {
            string text = File.ReadAllText(fileName);
            html = format == DocumentFormat.PlainText ? "<html><body><pre>" + WebUtility.HtmlEncode(text) + "</pre></body></html>" : text;
        }

        public void SaveDocument(string fileName, DocumentFormat format)
        {
            string text = format == DocumentFormat.PlainText ? WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")) : html;
            File.WriteAllText(fileName, text, Encoding.UTF8);
        }

        public void Dispose() { }
    }
}

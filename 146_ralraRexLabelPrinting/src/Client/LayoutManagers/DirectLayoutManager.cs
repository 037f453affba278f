/*
 * Prints labels straight to a printer port. Labels are pulled one at a time by raising LabelPrint
 * until a handler leaves the arguments empty. Each label is queued on a single DirectZebraDrawer
 * with its template text and quantity, and the whole batch is sent to the port once the feed ends.
 * Template files are read once per path and cached. The printer type and port persist as enum
 * names in a small XML settings document.
 */
namespace ralraRex.LabelPrinting.Client.LayoutManagers {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Drawing.Printing;

    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Client;

    using ralraRex.LabelPrinting.Server;
    using ralraRex.LabelPrinting.BusinessObjects;
    using ralraRex.LabelPrinting.Client.Drawers;

    using System.Xml.Serialization;
    using System.Data.SqlClient;
    using System.Data;

    public class DirectLayoutManager : ILayoutManager {

        public DirectPrinterPort Port{
            get {
                return port;
            }
            set { 
                port = value;
            }
        }

        public DirectPrinterType Printer {
            get { 
                return printer; 
            }
            set { 
                printer = value; 
            }
        }

        private DirectPrinterPort port;
        private DirectPrinterType printer;

        /// <summary>
        /// Keyed by template path and kept for the manager's lifetime, so edits to a template file
        /// are not picked up by later Print calls on the same instance.
        /// </summary>
        private readonly Dictionary<string, string> _templateCache = new Dictionary<string,string>();
        
        public void Print() {
            DirectZebraDrawer drawer = new DirectZebraDrawer();
            // The loop ends only when a handler reports empty arguments, so subscribers must
            // eventually return an empty result.
            while (true) {

                LabelPrintEventArgs e = new LabelPrintEventArgs();
                OnLabelPrint(e);

                if (e.IsEmpty) {
                    OnReset(EventArgs.Empty);
                    break;
                }

                String templateFile;

                // A label whose action yields no template path is skipped and the loop moves on to
                // the next label.
                if (e.Action.GetTemplateFilePath(out templateFile)) {

                    if (!_templateCache.ContainsKey(templateFile)) {
                        _templateCache.Add(templateFile, ReadFile(templateFile));
                    }

                    drawer.Prepare(e.Label, _templateCache[templateFile], e.Quantity);                    
                }
            }
            // Nothing reaches the port until the feed is exhausted; Reset has already been raised
            // by this point.
            drawer.Execute(port);
        }

        private string ReadFile(string filePath) {
            try {
                // Templates are read as Windows-1251 text, and any read failure is rethrown with a
                // message naming the file as not found, keeping the original as the inner
                // exception.
                using (StreamReader reader = new StreamReader(filePath, Encoding.GetEncoding(1251))) {
                    return reader.ReadToEnd();
                }
            } catch (Exception ex) {
                throw new Exception(String.Format("Не найден файл шаблона {0}",filePath), ex);
            }
        }

        private void OnReset(EventArgs e) {
            if (Reset != null) {
                Reset(this, e);
            }
        }

        private void OnLabelPrint(LabelPrintEventArgs e) {
            if (LabelPrint != null) {
                LabelPrint(this, e);
            }
        }

        public event LabelPrintEventHandler LabelPrint;
        public event EventHandler Reset;

        #region ILayoutManager Members

        /// <summary>
        /// Malformed XML is swallowed, which leaves the document empty so the root lookup fails and
        /// the current settings stay unchanged.
        /// </summary>
        public void LoadSettings(String xml) {

            XmlDocument doc = new XmlDocument();
            try {
                doc.LoadXml(xml);    
            } catch {
            }
            
            XmlNode root = doc.SelectSingleNode("//XML");

            if (root == null) return;

            String _Printer = Utils.GetString(root, "PRINTER");
            String _Port = Utils.GetString(root, "PORT");

            try {
                // Parsing ignores case, and a value that does not parse leaves the previous
                // printer or port in place.
                printer = (DirectPrinterType)Enum.Parse(typeof(DirectPrinterType), _Printer, true);
            } catch { }

            try {
                port = (DirectPrinterPort)Enum.Parse(typeof(DirectPrinterPort), _Port, true);
            } catch { }
        }

        /// <summary>
        /// Writes the same PRINTER and PORT node names that LoadSettings reads, as enum names, so
        /// saved settings load back unchanged.
        /// </summary>
        public XmlDocument SaveSettings() {
            XmlDocument doc = new XmlDocument();

            XmlNode root = Utils.AddNode(doc, "XML");

            Utils.AddNode(root, "PRINTER", printer.ToString());
            Utils.AddNode(root, "PORT", port.ToString());

            return doc;
        }

        public ILayoutManagerSettingsControl SettingsControl {
            get {
                return new ucDirectLayoutManagerSettings();
            }
        }

        public String SettingsDescription {
            get {
                StringBuilder result = new StringBuilder();
                result.AppendFormat("Тип принтера: {0}\r\n", printer.ToString());
                result.AppendFormat("Порт: {0}", port.ToString());
                return result.ToString();
            }
        }

        #endregion
    }
}

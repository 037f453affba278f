/*
 * Prints labels onto pages through a PrintDocument, either directly or in a maximised preview
 * dialog. Each page is laid out as a grid of QtyInRow by QtyInCol cells inside millimetre margins.
 * Labels are pulled lazily from the LabelPrint event inside the page callback; each event supplies
 * one label and a quantity, and that label fills successive cells until the quantity is used up.
 * The current arguments and the remaining count live in fields across callbacks, so one label's
 * copies can continue onto the next page. Templates are parsed once per path and cached, and the
 * layout settings round-trip through XML.
 */
namespace ralraRex.LabelPrinting.Client.LayoutManagers {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Text;
    using System.Xml;
    using System.Drawing.Printing;

    using ralraRex.MetaData.Core;
    using ralraRex.MetaData.Client;

    using ralraRex.LabelPrinting.Server;
    using ralraRex.LabelPrinting.BusinessObjects;
    using ralraRex.LabelPrinting.Client.Drawers;
    using System.Xml.Serialization;

    public class TemplateXmlLayoutManager : ILayoutManager {

        /// <summary>
        /// Defaults are 4 by 10 cells with 20 mm margins and preview on; LoadSettings replaces all
        /// of them.
        /// </summary>
        private int qtyInRow = 4;
        private int qtyInCol = 10;

        private int leftOffset = 20;
        private int rightOffset = 20;
        private int topOffset = 20;
        private int bottomOffset = 20;

        private bool preview = true;

        public bool Preview {
            get { return preview; }
            set { preview = value; }
        }

        private String printer;
        public String Printer {
            get { return printer; }
            set { printer = value; }
        }

        public int QtyInRow {
            get { return qtyInRow; }
            set { qtyInRow = value; }
        }

        public int QtyInCol {
            get { return qtyInCol; }
            set { qtyInCol = value; }
        }

        public int LeftOffset {
            get { return leftOffset; }
            set { leftOffset = value; }
        }

        public int RightOffset {
            get { return rightOffset; }
            set { rightOffset = value; }
        }

        public int TopOffset {
            get { return topOffset; }
            set { topOffset = value; }
        }

        public int BottomOffset {
            get { return bottomOffset; }
            set { bottomOffset = value; }
        }

        private XmlFormatDrawer drawer;

        public void Print() {
            // A fresh drawer is created for each Print call and used by PrintItem for every cell.
            drawer = new XmlFormatDrawer(typeof(LABEL_PRINT_ITEM));

            PrintDocument doc = new PrintDocument();
            doc.PrinterSettings.PrinterName = Printer;
            // The printer resolution is not used to scale the margins.
            int horizontalResolution = doc.PrinterSettings.DefaultPageSettings.PrinterResolution.X;
            int verticalResolution = doc.PrinterSettings.DefaultPageSettings.PrinterResolution.Y;

            doc.DefaultPageSettings.PrinterResolution.Kind = PrinterResolutionKind.High;
            
            // Offsets are in millimetres, and PrintDocument margins are in hundredths of an inch.
            // For example, 20 mm gives 20*100/25.4, which truncates to 78.
            doc.DefaultPageSettings.Margins.Bottom = (int) (BottomOffset * 100 / 25.4);
            doc.DefaultPageSettings.Margins.Left = (int) (LeftOffset * 100 / 25.4);
            doc.DefaultPageSettings.Margins.Right = (int) (RightOffset * 100 / 25.4);
            doc.DefaultPageSettings.Margins.Top = (int) (TopOffset * 100 / 25.4);

            doc.PrintPage += new PrintPageEventHandler(OnPrintPage);

            if (Preview) {
                using (PrintPreviewDialog preview = new PrintPreviewDialog()) {
                    preview.WindowState = FormWindowState.Maximized;
                    preview.PrintPreviewControl.Document = doc;
                    // Zoom 1 shows the page at full size.
                    preview.PrintPreviewControl.Zoom = 1;
                    preview.ShowDialog();
                }
            } else {
                doc.Print();
            }
        }

        /// <summary>
        /// Parsed templates are kept per path for the manager's lifetime, across Print calls.
        /// </summary>
        private readonly Dictionary<string, Template> _templateCache = new Dictionary<string, Template>();

        /// <summary>
        /// Copies of the current label still to draw; zero tells PrintItem to request the next
        /// label.
        /// </summary>
        private int itemCounter;
        private LabelPrintEventArgs lpea;
        /// <summary>
        /// Set per page from the print controller so that preview rendering does not mark labels as
        /// printed.
        /// </summary>
        private bool isPreviewPass;

        /// <summary>
        /// Cell sizes come from integer division of the margin area, for example a width of 790
        /// over 4 columns gives 197 with 2 units left unused on the right. Cells are filled row by
        /// row, left to right.
        /// </summary>
        private void OnPrintPage(object sender, PrintPageEventArgs e) {
            isPreviewPass = ((PrintDocument)sender).PrintController.IsPreview;
            int colWidth = e.MarginBounds.Width/qtyInRow;
            int rowHeight = e.MarginBounds.Height/qtyInCol;

            int _top = e.MarginBounds.Top;

            for (int i = 0; i < qtyInCol; i++) {
                
                int _left = e.MarginBounds.Left;
                
                for (int j = 0; j < qtyInRow; j++) {
                    
                    if (!PrintItem(e, new Rectangle(new Point(_left, _top), new Size(colWidth, rowHeight)))) {
                        // Stopping early leaves HasMorePages as PrintItem set it, which ends the
                        // document.
                        return;
                    }

                    _left += colWidth;
                }

                _top += rowHeight;

            }

            // A fully filled page always asks for another page, and the next page discovers
            // whether any labels remain.
            e.HasMorePages = true;
        }

        private bool PrintItem(PrintPageEventArgs e, Rectangle rect) {

            // The previous label's copies are all drawn, so the next label is requested; empty
            // arguments end the document and raise Reset.
            if (itemCounter == 0) {
                lpea = new LabelPrintEventArgs();
                OnLabelPrint(lpea);

                if (lpea.IsEmpty) {
                    e.HasMorePages = false;
                    OnReset(EventArgs.Empty);
                    return false;
                }

                // For example, a quantity of 3 fills three consecutive cells, possibly spanning a
                // page break.
                itemCounter = lpea.Quantity;
            }

            if (lpea == null) {
                return false;
            }
            
            // получаем файл шаблона

            string templateFile;
            // A label without a template path ends the whole document, and the state is cleared so
            // a later Print starts from a new label.
            if (!lpea.Action.GetTemplateFilePath(out templateFile)) {
                itemCounter = 0;
                lpea = null;
                e.HasMorePages = false;
                OnReset(EventArgs.Empty);
                return false;
            }
            
            if (!_templateCache.ContainsKey(templateFile)) {
                _templateCache.Add(templateFile, XmlFormatDrawer.LoadTemplate(templateFile));
            }
            Template template = _templateCache[templateFile];
             
            drawer.Draw(e.Graphics, rect, template, lpea.Label);
            // Decremented after drawing, so when it reaches zero the next cell requests a new
            // label.
            itemCounter--;
            // Each copy is marked as printed as soon as it is drawn, but not during preview.
            if (!isPreviewPass) {
                new LABEL_PRINT_ITEM_BL().SetPrinted(lpea.Label);
            }
            return true;
        }

        protected virtual void OnReset(System.EventArgs e) {
            if (this.Reset != null) {
                Reset(this, e);
            }
        }

        protected virtual void OnLabelPrint(LabelPrintEventArgs e) {
            if (this.LabelPrint != null) {
                LabelPrint(this, e);
            }
        }

        public event LabelPrintEventHandler LabelPrint;
        public event EventHandler Reset;

        
        #region ILayoutManager Members

        /// <summary>
        /// Malformed XML or a missing root leaves the current settings in place; otherwise every
        /// field is overwritten with whatever Utils returns for its node.
        /// </summary>
        public void LoadSettings(String xml) {

            XmlDocument doc = new XmlDocument();
            try {
                doc.LoadXml(xml);
            } catch { 
            }
            
            XmlNode root = doc.SelectSingleNode("//XML");

            if (root == null) return;

            this.printer = Utils.GetString(root, "PRINTER");
            this.qtyInRow = Utils.GetInt(root, "QtyInRow");
            this.qtyInCol = Utils.GetInt(root, "QtyInCol");
            this.leftOffset = Utils.GetInt(root, "LEFT");
            this.rightOffset = Utils.GetInt(root, "RIGHT");
            this.topOffset = Utils.GetInt(root, "TOP");
            this.bottomOffset = Utils.GetInt(root, "BOTTOM");
            this.preview = Utils.GetBool(root, "PREVIEW");
        }

        /// <summary>
        /// Uses the same node names that LoadSettings reads, with PREVIEW stored as 1 or 0.
        /// </summary>
        public XmlDocument SaveSettings() {
            XmlDocument doc = new XmlDocument();

            XmlNode root = Utils.AddNode(doc, "XML");

            Utils.AddNode(root, "PRINTER", this.printer);
            Utils.AddNode(root, "QtyInRow", this.qtyInRow);
            Utils.AddNode(root, "QtyInCol", this.qtyInCol);
            Utils.AddNode(root, "LEFT", this.leftOffset);
            Utils.AddNode(root, "RIGHT", this.rightOffset);
            Utils.AddNode(root, "TOP", this.topOffset);
            Utils.AddNode(root, "BOTTOM", this.bottomOffset);
            Utils.AddNode(root, "PREVIEW", this.preview ? 1 : 0);

            return doc;
        }

        public ILayoutManagerSettingsControl SettingsControl {
            get {
                return new ucTemplateXmlLayoutManagerSettings();
            }
        }

        public String SettingsDescription {
            get {
                StringBuilder result = new StringBuilder();
                result.AppendFormat("Принтер: {0}\r\n", this.printer);
                result.AppendFormat("Количество ценников/этикеток (в строке: {0}, в колонке: {1})\r\n", this.qtyInRow, this.qtyInCol);
                // The margins are described in millimetres, the same unit that Print converts into
                // page margins.
                result.AppendFormat("Поля (слева: {0} мм, справа: {1} мм, сверху: {2} мм, снизу: {3} мм)", this.leftOffset, this.rightOffset, this.topOffset, this.bottomOffset);

                return result.ToString();
            }
        }

        #endregion
    }
}

/*
 * Loads per-template layout settings from the sheet at index 3 of an Excel template workbook into
 * the form's controls, lets the user edit them and save them back, and builds a result workbook
 * that tiles each of the first three template sheets into a grid of labels. The constructor opens
 * the template and runs TemplateInfo.ExcelToForm. buttonOk_Click writes the controls back with
 * FormToExcel and saves the template file. OnOk turns the controls into three TemplateInfo objects
 * with FormToObject and then runs Execute, which scales fonts, counts labels from the DataTable,
 * copies template blocks, rescales rows and columns and saves to a temp file. The infos list is
 * shared by all of these steps, and each index 0, 1 and 2 in it pairs with the template sheet and
 * the result sheet of the same index. FillCells and FillDates rewrite marker text inside the
 * result sheets' formula cells, so they need resultWorkbook to exist first.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Cells;
using System.Data.SqlClient;
using System.IO;
using ralraRex.MetaData.Core;
using ralraRex.Controls;
namespace ralraRex.InternalBarcoding
{
    public partial class ReportExcel : Form
    {
        /// <summary>
        /// Index of the settings sheet that holds the key cells read by ExcelToForm and written by
        /// FormToExcel; sheets 0 to 2 are the label templates themselves, matched by position with
        /// the entries of infos.
        /// </summary>
        private const int _numberExcelSheetTemplate = 3;

        //==============  Init

        public event DataRowInsertingInExcelHandler DataRowInsertingInExcel;

        /// <summary>
        /// Selects how FillCells treats a marker. str inserts the column text; num splits a number
        /// at its decimal separator into "р" and "к" parts; num2 rewrites the separator as a comma;
        /// pic loads an image file named by nameOfSource; stream reads a MemoryStream from the
        /// column. date has no case in FillCells, so it falls to default and leaves cells
        /// untouched.
        /// </summary>
        public enum TypeOfField { str, num, pic, stream, date, num2 };

        /// <summary>
        /// Holds the layout settings of one template. Every list built here holds three of these in
        /// fixed order (Zen, Etik, Stell), and Execute, ResizeMarkers, ScalingFonts and FillCells
        /// rely on that order to pick the matching sheet and count column.
        /// </summary>
        public class TemplateInfo
        {
            /// <summary>
            /// Becomes the result sheet name in InitResultWorksheet. Only FormToObject sets it, so
            /// the list returned by ExcelToForm carries empty names.
            /// </summary>
            private string name = string.Empty;
            /// <summary>
            /// Starts at zero and is only ever increased, by CalculateTotalLabelsCount with +=, so
            /// a correct total depends on a freshly built instance.
            /// </summary>
            private int labelsCount;
            /// <summary>
            /// These three defaults (3, 10, 15) survive only when ExcelToForm finds no value for
            /// the key. The form controls have their own designer defaults (6, 6 and 15), so in
            /// that case the returned object and the screen can differ until OnOk rebuilds the list
            /// from the controls.
            /// </summary>
            private int labelsOnHorizon = 3;
            private int columnsInLabel = 10;
            private int rowsInLabel = 15;
            /// <summary>
            /// Number of labels across after which Execute adds a vertical page break. Zero turns
            /// the breaks off, because Execute tests for a value above zero before using it as a
            /// divisor.
            /// </summary>
            private int pageBreakOnHorizon;
            /// <summary>
            /// Number of label rows after which Execute adds a horizontal page break; zero turns
            /// the breaks off in the same way.
            /// </summary>
            private int pageBreakOnVertical;
            /// <summary>
            /// Percent applied by ResizeMarkers to column widths (and, for the vertical one, to row
            /// heights). ScalingFonts uses the smaller of the two. 100 leaves sizes unchanged.
            /// </summary>
            private int scalingPercentHor = 100;
            private int scalingPercentVert = 100;
            /// <summary>
            /// The four flags default to true, matching the designer state of every matching
            /// checkbox.
            /// </summary>
            private bool chkScalingBoth = true;
            private bool chkScalingBarcode = true;
            private bool chkScalingFonts = true;
            private bool chkFitTo1PageWide = true;

            /// <summary>
            /// Page margins in millimetres. InitResultWorksheet divides them by 25.4 to get inches,
            /// so the default 10 becomes about 0.394 inch.
            /// </summary>
            private int field_top = 10;
            private int field_bottom = 10;
            private int field_left = 10;
            private int field_right = 10;

            /// <summary>
            /// Static, so one value is shared by every TemplateInfo. It holds 1 or 0 mirroring
            /// checkSaveFile, and is set by ExcelToForm and FormToObject.
            /// </summary>
            public static int _saveToFile;

            public TemplateInfo() { }
            /// <summary>
            /// Plain pass-through properties with no checks. Clamping of values read from the sheet
            /// happens only in ExcelToForm; FormToObject copies control values as they are.
            /// </summary>
            public string NAME { get { return this.name; } set { this.name = value; } }
            public int LABELS_COUNT { get { return this.labelsCount; } set { this.labelsCount = value; } }
            public int LABELS_ON_HORIZON { get { return this.labelsOnHorizon; } set { this.labelsOnHorizon = value; } }
            public int COLUMNS_IN_LABEL { get { return this.columnsInLabel; } set { this.columnsInLabel = value; } }
            public int ROWS_IN_LABEL { get { return this.rowsInLabel; } set { this.rowsInLabel = value; } }
            public int PAGE_BREAK_ON_HORIZON { get { return this.pageBreakOnHorizon; } set { this.pageBreakOnHorizon = value; } }
            public int PAGE_BREAK_ON_VERTICAL { get { return this.pageBreakOnVertical; } set { this.pageBreakOnVertical = value; } }
            public int SCALING_PERCENT_HOR { get { return this.scalingPercentHor; } set { this.scalingPercentHor = value; } }
            public int SCALING_PERCENT_VERT { get { return this.scalingPercentVert; } set { this.scalingPercentVert = value; } }
            public bool CHK_SCALING_BOTH { get { return this.chkScalingBoth; } set { this.chkScalingBoth = value; } }
            public bool CHK_SCALING_BARCODE { get { return this.chkScalingBarcode; } set { this.chkScalingBarcode = value; } }
            public bool CHK_SCALING_FONTS { get { return this.chkScalingFonts; } set { this.chkScalingFonts = value; } }
            public bool CHK_FIT_TO_1_PAGE_WIDE { get { return this.chkFitTo1PageWide; } set { this.chkFitTo1PageWide = value; } }

            public int FIELD_TOP { get { return this.field_top; } set { this.field_top = value; } }
            public int FIELD_BOTTOM { get { return this.field_bottom; } set { this.field_bottom = value; } }
            public int FIELD_LEFT { get { return this.field_left; } set { this.field_left = value; } }
            public int FIELD_RIGHT { get { return this.field_right; } set { this.field_right = value; } }

            /// <summary>
            /// Scans the settings sheet for key strings. The cells one, two and three columns to
            /// the right of a key hold the values for Zen, Etik and Stell. Each non-empty value is
            /// clamped, stored in the matching new TemplateInfo and pushed into the matching
            /// control. An empty neighbour cell is skipped, so both the object default and the
            /// control's current value stay. Returns the three objects in Zen, Etik, Stell order.
            /// clearValuesButton_Click reuses this method to reload the controls and ignores the
            /// list.
            /// </summary>
            public static ArrayList ExcelToForm(Worksheet worksheet, ReportExcel form)
            {
                ArrayList list = new ArrayList();
                TemplateInfo zen = new TemplateInfo();
                TemplateInfo eti = new TemplateInfo();
                TemplateInfo stell = new TemplateInfo();
                // Keys are matched by exact, case-sensitive string equality. If a key occurs in
                // several cells, each occurrence is applied in iteration order, so the last one
                // visited wins.
                foreach (Cell cell in worksheet.Cells)
                {
                    // SAVE_TO_FILE reads only the first neighbour: any positive integer gives 1
                    // and a checked box, while zero or a negative value gives 0.
                    if (cell.StringValue == "SAVE_TO_FILE" && !String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                    {
                        TemplateInfo._saveToFile = worksheet.Cells[cell.Row, cell.Column + 1].IntValue > 0 ? 1 : 0;
                        form.checkSaveFile.Checked = TemplateInfo._saveToFile == 1 ? true : false;
                    }
                    // Count-type keys keep positive values and turn zero or negative values into
                    // 0. For example, 4 stays 4 and -2 becomes 0.
                    if (cell.StringValue == "LABELS_ON_HORIZON")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            // IntValue is read twice, once for the test and once for the value.
                            // The Zen control receives the clamped number converted to decimal.
                            zen.LABELS_ON_HORIZON = worksheet.Cells[cell.Row, cell.Column + 1].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 0;
                            form.txtZenLabelsOnHorizon.Value = (decimal)zen.LABELS_ON_HORIZON;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.LABELS_ON_HORIZON = worksheet.Cells[cell.Row, cell.Column + 2].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 0;
                            form.txtEtikLabelsOnHorizon.Value = (decimal)eti.LABELS_ON_HORIZON;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.LABELS_ON_HORIZON = worksheet.Cells[cell.Row, cell.Column + 3].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 0;
                            form.txtStellLabelsOnHorizon.Value = (decimal)stell.LABELS_ON_HORIZON;
                        }
                    }
                    // Same clamp as LABELS_ON_HORIZON: positive values kept, anything else stored
                    // as 0.
                    if (cell.StringValue == "COLUMNS_IN_LABEL")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.COLUMNS_IN_LABEL = worksheet.Cells[cell.Row, cell.Column + 1].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 0;
                            form.txtZenColumnsInLabel.Value = (decimal)zen.COLUMNS_IN_LABEL;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.COLUMNS_IN_LABEL = worksheet.Cells[cell.Row, cell.Column + 2].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 0;
                            form.txtEtikColumnsInLabel.Value = (decimal)eti.COLUMNS_IN_LABEL;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.COLUMNS_IN_LABEL = worksheet.Cells[cell.Row, cell.Column + 3].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 0;
                            form.txtStellColumnsInLabel.Value = (decimal)stell.COLUMNS_IN_LABEL;
                        }
                    }
                    // Rows per label; the same clamp applies, and Execute and FillCells later use
                    // this value as the height of each label block.
                    if (cell.StringValue == "ROWS_IN_LABEL")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.ROWS_IN_LABEL = worksheet.Cells[cell.Row, cell.Column + 1].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 0;
                            form.txtZenRowsInLabel.Value = (decimal)zen.ROWS_IN_LABEL;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.ROWS_IN_LABEL = worksheet.Cells[cell.Row, cell.Column + 2].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 0;
                            form.txtEtikRowsInLabel.Value = (decimal)eti.ROWS_IN_LABEL;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.ROWS_IN_LABEL = worksheet.Cells[cell.Row, cell.Column + 3].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 0;
                            form.txtStellRowsInLabel.Value = (decimal)stell.ROWS_IN_LABEL;
                        }
                    }
                    // The across-count break setting drives the controls named VPageBreak, because
                    // breaking after N labels across produces a vertical page break.
                    if (cell.StringValue == "PAGE_BREAK_ON_HORIZON")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.PAGE_BREAK_ON_HORIZON = worksheet.Cells[cell.Row, cell.Column + 1].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 0;
                            form.txtZenVPageBreak.Value = (decimal)zen.PAGE_BREAK_ON_HORIZON;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.PAGE_BREAK_ON_HORIZON = worksheet.Cells[cell.Row, cell.Column + 2].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 0;
                            form.txtEtikVPageBreak.Value = (decimal)eti.PAGE_BREAK_ON_HORIZON;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.PAGE_BREAK_ON_HORIZON = worksheet.Cells[cell.Row, cell.Column + 3].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 0;
                            form.txtStellVPageBreak.Value = (decimal)stell.PAGE_BREAK_ON_HORIZON;
                        }
                    }
                    // The down-count break setting drives the HPageBreak controls, which produce
                    // horizontal page breaks.
                    if (cell.StringValue == "PAGE_BREAK_ON_VERTICAL")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.PAGE_BREAK_ON_VERTICAL = worksheet.Cells[cell.Row, cell.Column + 1].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 0;
                            form.txtZenHPageBreak.Value = (decimal)zen.PAGE_BREAK_ON_VERTICAL;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.PAGE_BREAK_ON_VERTICAL = worksheet.Cells[cell.Row, cell.Column + 2].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 0;
                            form.txtEtikHPageBreak.Value = (decimal)eti.PAGE_BREAK_ON_VERTICAL;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.PAGE_BREAK_ON_VERTICAL = worksheet.Cells[cell.Row, cell.Column + 3].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 0;
                            form.txtStellHPageBreak.Value = (decimal)stell.PAGE_BREAK_ON_VERTICAL;
                        }
                    }
                    // Scaling percents fall back to 100 rather than 0 when the cell holds zero or
                    // a negative value: 0 becomes 100 and 80 stays 80. Assigning Value can run the
                    // ValueChanged handlers wired in InitializeComponent, which copy the number
                    // into the partner control while the matching ScalingBoth box is checked.
                    if (cell.StringValue == "SCALING_PERCENT_HOR")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.SCALING_PERCENT_HOR = worksheet.Cells[cell.Row, cell.Column + 1].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 100;
                            form.txtZenScalingPercentHor.Value = (decimal)zen.SCALING_PERCENT_HOR;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.SCALING_PERCENT_HOR = worksheet.Cells[cell.Row, cell.Column + 2].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 100;
                            form.txtEtikScalingPercentHor.Value = (decimal)eti.SCALING_PERCENT_HOR;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.SCALING_PERCENT_HOR = worksheet.Cells[cell.Row, cell.Column + 3].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 100;
                            form.txtStellScalingPercentHor.Value = (decimal)stell.SCALING_PERCENT_HOR;
                        }
                    }
                    // With ScalingBoth checked, the handler for the vertical control may overwrite
                    // the horizontal value just loaded, so the form can end up showing one shared
                    // number while the returned objects keep both values as read.
                    if (cell.StringValue == "SCALING_PERCENT_VERT")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.SCALING_PERCENT_VERT = worksheet.Cells[cell.Row, cell.Column + 1].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 100;
                            form.txtZenScalingPercentVert.Value = (decimal)zen.SCALING_PERCENT_VERT;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.SCALING_PERCENT_VERT = worksheet.Cells[cell.Row, cell.Column + 2].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 100;
                            form.txtEtikScalingPercentVert.Value = (decimal)eti.SCALING_PERCENT_VERT;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.SCALING_PERCENT_VERT = worksheet.Cells[cell.Row, cell.Column + 3].IntValue > 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 100;
                            form.txtStellScalingPercentVert.Value = (decimal)stell.SCALING_PERCENT_VERT;
                        }
                    }
                    // Flag keys map 0 to false and any other integer, including negatives, to
                    // true.
                    if (cell.StringValue == "CHK_SCALING_BOTH")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.CHK_SCALING_BOTH = worksheet.Cells[cell.Row, cell.Column + 1].IntValue == 0 ? false : true;
                            form.chkZenScalingBoth.Checked = zen.CHK_SCALING_BOTH;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.CHK_SCALING_BOTH = worksheet.Cells[cell.Row, cell.Column + 2].IntValue == 0 ? false : true;
                            form.chkEtikScalingBoth.Checked = eti.CHK_SCALING_BOTH;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.CHK_SCALING_BOTH = worksheet.Cells[cell.Row, cell.Column + 3].IntValue == 0 ? false : true;
                            form.chkStellScalingBoth.Checked = stell.CHK_SCALING_BOTH;
                        }
                    }
                    // Loaded the same way as CHK_SCALING_BOTH; FillCells and
                    // IncertPicturesFromFiles later read this flag to decide whether pictures are
                    // stretched over their cell area.
                    if (cell.StringValue == "CHK_SCALING_BARCODE")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.CHK_SCALING_BARCODE = worksheet.Cells[cell.Row, cell.Column + 1].IntValue == 0 ? false : true;
                            form.chkZenScalingBarcode.Checked = zen.CHK_SCALING_BARCODE;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.CHK_SCALING_BARCODE = worksheet.Cells[cell.Row, cell.Column + 2].IntValue == 0 ? false : true;
                            form.chkEtikScalingBarcode.Checked = eti.CHK_SCALING_BARCODE;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.CHK_SCALING_BARCODE = worksheet.Cells[cell.Row, cell.Column + 3].IntValue == 0 ? false : true;
                            form.chkStellScalingBarcode.Checked = stell.CHK_SCALING_BARCODE;
                        }
                    }
                    // Font scaling flag; ScalingFonts skips a template sheet whose flag is false.
                    if (cell.StringValue == "CHK_SCALING_FONTS")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.CHK_SCALING_FONTS = worksheet.Cells[cell.Row, cell.Column + 1].IntValue == 0 ? false : true;
                            form.chkZenScalingFonts.Checked = zen.CHK_SCALING_FONTS;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.CHK_SCALING_FONTS = worksheet.Cells[cell.Row, cell.Column + 2].IntValue == 0 ? false : true;
                            form.chkEtikScalingFonts.Checked = eti.CHK_SCALING_FONTS;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.CHK_SCALING_FONTS = worksheet.Cells[cell.Row, cell.Column + 3].IntValue == 0 ? false : true;
                            form.chkStellScalingFonts.Checked = stell.CHK_SCALING_FONTS;
                        }
                    }
                    // Setting Checked here raises CheckedChanged only when the value actually
                    // changes, which is why the enable state is recomputed explicitly after the
                    // loop.
                    if (cell.StringValue == "CHK_FIT_TO_1_PAGE_WIDE")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.CHK_FIT_TO_1_PAGE_WIDE = worksheet.Cells[cell.Row, cell.Column + 1].IntValue == 0 ? false : true;
                            form.chkZenFitTo1PageWide.Checked = zen.CHK_FIT_TO_1_PAGE_WIDE;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.CHK_FIT_TO_1_PAGE_WIDE = worksheet.Cells[cell.Row, cell.Column + 2].IntValue == 0 ? false : true;
                            form.chkEtikFitTo1PageWide.Checked = eti.CHK_FIT_TO_1_PAGE_WIDE;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.CHK_FIT_TO_1_PAGE_WIDE = worksheet.Cells[cell.Row, cell.Column + 3].IntValue == 0 ? false : true;
                            form.chkStellFitTo1PageWide.Checked = stell.CHK_FIT_TO_1_PAGE_WIDE;
                        }
                    }
                    // Margins accept zero (the test is >= 0), and only negative values fall back
                    // to 10 mm, unlike the count keys, which turn non-positive values into 0.
                    if (cell.StringValue == "FIELD_TOP")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.FIELD_TOP = worksheet.Cells[cell.Row, cell.Column + 1].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 10;
                            form.txtZenTopField.Value = (decimal)zen.FIELD_TOP;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.FIELD_TOP = worksheet.Cells[cell.Row, cell.Column + 2].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 10;
                            form.txtEtikTopField.Value = (decimal)eti.FIELD_TOP;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.FIELD_TOP = worksheet.Cells[cell.Row, cell.Column + 3].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 10;
                            form.txtStellTopField.Value = (decimal)stell.FIELD_TOP;
                        }
                    }
                    if (cell.StringValue == "FIELD_BOTTOM")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.FIELD_BOTTOM = worksheet.Cells[cell.Row, cell.Column + 1].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 10;
                            form.txtZenBottomField.Value = (decimal)zen.FIELD_BOTTOM;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.FIELD_BOTTOM = worksheet.Cells[cell.Row, cell.Column + 2].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 10;
                            form.txtEtikBottomField.Value = (decimal)eti.FIELD_BOTTOM;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.FIELD_BOTTOM = worksheet.Cells[cell.Row, cell.Column + 3].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 10;
                            form.txtStellBottomField.Value = (decimal)stell.FIELD_BOTTOM;
                        }
                    }
                    if (cell.StringValue == "FIELD_LEFT")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.FIELD_LEFT = worksheet.Cells[cell.Row, cell.Column + 1].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 10;
                            form.txtZenLeftField.Value = (decimal)zen.FIELD_LEFT;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.FIELD_LEFT = worksheet.Cells[cell.Row, cell.Column + 2].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 10;
                            form.txtEtikLeftField.Value = (decimal)eti.FIELD_LEFT;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.FIELD_LEFT = worksheet.Cells[cell.Row, cell.Column + 3].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 10;
                            form.txtStellLeftField.Value = (decimal)stell.FIELD_LEFT;
                        }
                    }
                    if (cell.StringValue == "FIELD_RIGHT")
                    {
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 1].StringValue))
                        {
                            zen.FIELD_RIGHT = worksheet.Cells[cell.Row, cell.Column + 1].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 1].IntValue : 10;
                            form.txtZenRightField.Value = (decimal)zen.FIELD_RIGHT;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 2].StringValue))
                        {
                            eti.FIELD_RIGHT = worksheet.Cells[cell.Row, cell.Column + 2].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 2].IntValue : 10;
                            form.txtEtikRightField.Value = (decimal)eti.FIELD_RIGHT;
                        }
                        if (!String.IsNullOrEmpty(worksheet.Cells[cell.Row, cell.Column + 3].StringValue))
                        {
                            stell.FIELD_RIGHT = worksheet.Cells[cell.Row, cell.Column + 3].IntValue >= 0 ? worksheet.Cells[cell.Row, cell.Column + 3].IntValue : 10;
                            form.txtStellRightField.Value = (decimal)stell.FIELD_RIGHT;
                        }

                    }
                }
                // The designer sets every FitTo1PageWide box to true before its CheckedChanged
                // handler is attached, and loading a value equal to the current one raises no
                // event. This call therefore makes sure the enabled state of the page-break and
                // scaling controls matches the loaded boxes.
                form.chkFitTo1PageWide_CheckState();
                list.Add(zen);
                list.Add(eti);
                list.Add(stell);
                return list;
            }
            /// <summary>
            /// Mirrors ExcelToForm: for every key cell found, it writes the current control values
            /// into the next three columns (one column for SAVE_TO_FILE). It writes even into cells
            /// that were empty. A key missing from the sheet is not added, so its values are not
            /// saved.
            /// </summary>
            public static void FormToExcel(Worksheet worksheet, ReportExcel form)
            {
                int _temp;
                foreach (Cell cell in worksheet.Cells)
                {
                    if (cell.StringValue == "SAVE_TO_FILE")
                    {
                        _temp = form.checkSaveFile.Checked ? 1 : 0;
                        // Stored as integer 1 or 0, so ExcelToForm's positive-value test reads it
                        // back as checked or unchecked.
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(_temp);
                    }
                    if (cell.StringValue == "LABELS_ON_HORIZON")
                    {
                        // Numeric controls are written as decimals; ExcelToForm reads them back
                        // through IntValue.
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenLabelsOnHorizon.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikLabelsOnHorizon.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellLabelsOnHorizon.Value);
                    }
                    if (cell.StringValue == "COLUMNS_IN_LABEL")
                    {
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenColumnsInLabel.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikColumnsInLabel.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellColumnsInLabel.Value);
                    }
                    if (cell.StringValue == "ROWS_IN_LABEL")
                    {
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenRowsInLabel.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikRowsInLabel.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellRowsInLabel.Value);
                    }
                    if (cell.StringValue == "PAGE_BREAK_ON_HORIZON")
                    {
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenVPageBreak.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikVPageBreak.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellVPageBreak.Value);
                    }
                    if (cell.StringValue == "PAGE_BREAK_ON_VERTICAL")
                    {
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenHPageBreak.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikHPageBreak.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellHPageBreak.Value);
                    }
                    if (cell.StringValue == "SCALING_PERCENT_HOR")
                    {
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenScalingPercentHor.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikScalingPercentHor.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellScalingPercentHor.Value);
                    }
                    if (cell.StringValue == "SCALING_PERCENT_VERT")
                    {
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenScalingPercentVert.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikScalingPercentVert.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellScalingPercentVert.Value);
                    }
                    if (cell.StringValue == "CHK_SCALING_BOTH")
                    {
                        // Checkboxes are stored as 1 or 0, the form ExcelToForm maps back with its
                        // zero-is-false test.
                        if (form.chkZenScalingBoth.Checked) worksheet.Cells[cell.Row, cell.Column + 1].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 1].PutValue(0);
                        if (form.chkEtikScalingBoth.Checked) worksheet.Cells[cell.Row, cell.Column + 2].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 2].PutValue(0);
                        if (form.chkStellScalingBoth.Checked) worksheet.Cells[cell.Row, cell.Column + 3].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 3].PutValue(0);
                    }
                    if (cell.StringValue == "CHK_SCALING_BARCODE")
                    {
                        if (form.chkZenScalingBarcode.Checked) worksheet.Cells[cell.Row, cell.Column + 1].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 1].PutValue(0);
                        if (form.chkEtikScalingBarcode.Checked) worksheet.Cells[cell.Row, cell.Column + 2].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 2].PutValue(0);
                        if (form.chkStellScalingBarcode.Checked) worksheet.Cells[cell.Row, cell.Column + 3].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 3].PutValue(0);
                    }
                    if (cell.StringValue == "CHK_SCALING_FONTS")
                    {
                        if (form.chkZenScalingFonts.Checked) worksheet.Cells[cell.Row, cell.Column + 1].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 1].PutValue(0);
                        if (form.chkEtikScalingFonts.Checked) worksheet.Cells[cell.Row, cell.Column + 2].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 2].PutValue(0);
                        if (form.chkStellScalingFonts.Checked) worksheet.Cells[cell.Row, cell.Column + 3].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 3].PutValue(0);
                    }
                    if (cell.StringValue == "CHK_FIT_TO_1_PAGE_WIDE")
                    {
                        if (form.chkZenFitTo1PageWide.Checked) worksheet.Cells[cell.Row, cell.Column + 1].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 1].PutValue(0);
                        if (form.chkEtikFitTo1PageWide.Checked) worksheet.Cells[cell.Row, cell.Column + 2].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 2].PutValue(0);
                        if (form.chkStellFitTo1PageWide.Checked) worksheet.Cells[cell.Row, cell.Column + 3].PutValue(1); else worksheet.Cells[cell.Row, cell.Column + 3].PutValue(0);
                    }
                    if (cell.StringValue == "FIELD_TOP")
                    {
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenTopField.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikTopField.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellTopField.Value);
                    }
                    if (cell.StringValue == "FIELD_BOTTOM")
                    {
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenBottomField.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikBottomField.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellBottomField.Value);
                    }
                    if (cell.StringValue == "FIELD_LEFT")
                    {
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenLeftField.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikLeftField.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellLeftField.Value);
                    }
                    if (cell.StringValue == "FIELD_RIGHT")
                    {
                        worksheet.Cells[cell.Row, cell.Column + 1].PutValue(form.txtZenRightField.Value);
                        worksheet.Cells[cell.Row, cell.Column + 2].PutValue(form.txtEtikRightField.Value);
                        worksheet.Cells[cell.Row, cell.Column + 3].PutValue(form.txtStellRightField.Value);
                    }
                }
            }
            /// <summary>
            /// Builds a fresh list of three TemplateInfo from the controls, in Zen, Etik, Stell
            /// order. Casting a decimal Value to int truncates toward zero, so 12.7 becomes 12. No
            /// clamping is done here. LABELS_COUNT stays 0 until CalculateTotalLabelsCount adds to
            /// it.
            /// </summary>
            public static ArrayList FormToObject(ReportExcel form)
            {
                ArrayList list = new ArrayList();
                TemplateInfo zen = new TemplateInfo();
                TemplateInfo eti = new TemplateInfo();
                TemplateInfo stell = new TemplateInfo();

                // These names become the result sheet names in InitResultWorksheet.
                zen.NAME = "Ценники";
                eti.NAME = "Штрих-коды";
                stell.NAME = "Стеллажные этикетки";

                // Also refreshes the shared static flag from the checkbox.
                TemplateInfo._saveToFile = form.checkSaveFile.Checked ? 1 : 0;
                zen.LABELS_ON_HORIZON = (int)form.txtZenLabelsOnHorizon.Value;
                eti.LABELS_ON_HORIZON = (int)form.txtEtikLabelsOnHorizon.Value;
                stell.LABELS_ON_HORIZON = (int)form.txtStellLabelsOnHorizon.Value;
                zen.COLUMNS_IN_LABEL = (int)form.txtZenColumnsInLabel.Value;
                eti.COLUMNS_IN_LABEL = (int)form.txtEtikColumnsInLabel.Value;
                stell.COLUMNS_IN_LABEL = (int)form.txtStellColumnsInLabel.Value;
                zen.ROWS_IN_LABEL = (int)form.txtZenRowsInLabel.Value;
                eti.ROWS_IN_LABEL = (int)form.txtEtikRowsInLabel.Value;
                stell.ROWS_IN_LABEL = (int)form.txtStellRowsInLabel.Value;
                zen.PAGE_BREAK_ON_HORIZON = (int)form.txtZenVPageBreak.Value;
                eti.PAGE_BREAK_ON_HORIZON = (int)form.txtEtikVPageBreak.Value;
                stell.PAGE_BREAK_ON_HORIZON = (int)form.txtStellVPageBreak.Value;
                zen.PAGE_BREAK_ON_VERTICAL = (int)form.txtZenHPageBreak.Value;
                eti.PAGE_BREAK_ON_VERTICAL = (int)form.txtEtikHPageBreak.Value;
                stell.PAGE_BREAK_ON_VERTICAL = (int)form.txtStellHPageBreak.Value;
                zen.SCALING_PERCENT_HOR = (int)form.txtZenScalingPercentHor.Value;
                eti.SCALING_PERCENT_HOR = (int)form.txtEtikScalingPercentHor.Value;
                stell.SCALING_PERCENT_HOR = (int)form.txtStellScalingPercentHor.Value;
                zen.SCALING_PERCENT_VERT = (int)form.txtZenScalingPercentVert.Value;
                eti.SCALING_PERCENT_VERT = (int)form.txtEtikScalingPercentVert.Value;
                stell.SCALING_PERCENT_VERT = (int)form.txtStellScalingPercentVert.Value;
                zen.CHK_SCALING_BOTH = form.chkZenScalingBoth.Checked;
                eti.CHK_SCALING_BOTH = form.chkEtikScalingBoth.Checked;
                stell.CHK_SCALING_BOTH = form.chkStellScalingBoth.Checked;
                zen.CHK_SCALING_BARCODE = form.chkZenScalingBarcode.Checked;
                eti.CHK_SCALING_BARCODE = form.chkEtikScalingBarcode.Checked;
                stell.CHK_SCALING_BARCODE = form.chkStellScalingBarcode.Checked;
                zen.CHK_SCALING_FONTS = form.chkZenScalingFonts.Checked;
                eti.CHK_SCALING_FONTS = form.chkEtikScalingFonts.Checked;
                stell.CHK_SCALING_FONTS = form.chkStellScalingFonts.Checked;
                zen.CHK_FIT_TO_1_PAGE_WIDE = form.chkZenFitTo1PageWide.Checked;
                eti.CHK_FIT_TO_1_PAGE_WIDE = form.chkEtikFitTo1PageWide.Checked;
                stell.CHK_FIT_TO_1_PAGE_WIDE = form.chkStellFitTo1PageWide.Checked;
                // Margins are read straight from the controls, in millimetres; InitResultWorksheet
                // does the inch conversion.
                zen.FIELD_BOTTOM = (int)form.txtZenBottomField.Value;
                eti.FIELD_BOTTOM = (int)form.txtEtikBottomField.Value;
                stell.FIELD_BOTTOM = (int)form.txtStellBottomField.Value;
                zen.FIELD_LEFT = (int)form.txtZenLeftField.Value;
                eti.FIELD_LEFT = (int)form.txtEtikLeftField.Value;
                stell.FIELD_LEFT = (int)form.txtStellLeftField.Value;
                zen.FIELD_RIGHT = (int)form.txtZenRightField.Value;
                eti.FIELD_RIGHT = (int)form.txtEtikRightField.Value;
                stell.FIELD_RIGHT = (int)form.txtStellRightField.Value;
                zen.FIELD_TOP = (int)form.txtZenTopField.Value;
                eti.FIELD_TOP = (int)form.txtEtikTopField.Value;
                stell.FIELD_TOP = (int)form.txtStellTopField.Value;

                list.Add(zen);
                list.Add(eti);
                list.Add(stell);

                return list;
            }
        }

        #region fields
        //Источник данных и имя файла шаблона
        private string templateFileFullName;
        /// <summary>
        /// Data source for Execute and FillCells. Each row must carry ZEN_COUNT, ETIK_COUNT and
        /// STELL_COUNT, which are unboxed with (int), so those columns must hold Int32 values; any
        /// other type, or DBNull, throws InvalidCastException.
        /// </summary>
        private DataTable dataTable;
        /// <summary>
        /// Full path of the GUID-named .xls file in the temp folder, set by OnOk and buttonOk_Click
        /// and written by Execute.
        /// </summary>
        public String resultFileFullName;

        //Рабочие книги Excel
        protected Workbook workbookTemplate;
        /// <summary>
        /// Settings sheet. The constructor takes it from a workbook opened only for loading.
        /// buttonOk_Click, OnOk and Execute later point it at the sheet of workbookTemplate.
        /// clearValuesButton_Click reloads from whichever sheet it holds at that moment.
        /// </summary>
        protected Worksheet propertySheet;
        /// <summary>
        /// Result built by Execute; its sheets 0 to 2 line up with infos, which FillCells,
        /// FillDates and ResizeMarkers rely on.
        /// </summary>
        protected Workbook resultWorkbook;
        /// <summary>
        /// The three TemplateInfo objects. Index 0 selects template sheet 0, result sheet 0 and the
        /// ZEN_COUNT column; index 1 the ETIK_COUNT column; index 2 the STELL_COUNT column.
        /// </summary>
        private ArrayList infos = new ArrayList();

        /// <summary>
        /// Counter that FillCells resets to 0 for each sheet and raises by one for each replaced
        /// marker; it is accessed through this.j because FillCells also has a local j.
        /// </summary>
        private int j = 0;
        /// <summary>
        /// Index of the data row that owns the label FillCells is currently filling. It keeps its
        /// last value when the row search finds no owner.
        /// </summary>
        private int tempDataRow = 0;
        #endregion

        #region methods

        /// <summary>
        /// Requires a template path whose workbook has at least four sheets and a DataTable, which
        /// is stored without checks here; Execute is where a null table is rejected.
        /// </summary>
        public ReportExcel(string templateFileFullName, DataTable dataTable)
        {
            // Must run first: ExcelToForm writes straight into the controls created here.
            this.InitializeComponent();

            this.TemplateFileFullName = templateFileFullName;
            this.DataTable = dataTable;

            Workbook _tempWorkbook = new Workbook();
            // Opened into a local workbook only to read the settings sheet; workbookTemplate
            // itself stays unset until OnOk, buttonOk_Click or Execute opens the file again.
            _tempWorkbook.Open(templateFileFullName);
            this.propertySheet = _tempWorkbook.Worksheets[_numberExcelSheetTemplate];
            // These loaded objects stay in infos until OnOk or buttonOk_Click replaces them with
            // FormToObject.
            infos = ReportExcel.TemplateInfo.ExcelToForm(this.propertySheet, this);
        }

        public String TemplateFileFullName { get { return this.templateFileFullName; } set { this.templateFileFullName = value; } }
        public DataTable DataTable { get { return this.dataTable; } set { this.dataTable = value; } }

        /// <summary>
        /// Resolves a file name first against the folder of this assembly and then against the
        /// folder two levels above it, so a file kept next to the project is found when the
        /// assembly runs from a bin subfolder. Path.Combine returns an absolute fileName unchanged,
        /// so full paths are checked as given. If neither path exists, a plain Exception is thrown;
        /// IncertPicturesFromFiles and DataSourceValibation catch it.
        /// </summary>
        public static String GetFileName(String fileName)
        {
            string dllPath = System.IO.Path.GetDirectoryName(typeof(ReportExcel).Assembly.Location);
            string realPath = System.IO.Path.Combine(dllPath, fileName);
            if (System.IO.File.Exists(realPath))
            {
                return realPath;
            }
            // GetFullPath collapses the "..\..\" part, so for an assembly in X\bin\Debug the
            // second try is X joined with fileName.
            realPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(dllPath, @"..\..\"));
            realPath = System.IO.Path.Combine(realPath, fileName);
            if (System.IO.File.Exists(realPath))
            {
                return realPath;
            }
            throw new Exception(string.Format("Не наден файл: {0}", fileName));
        }

        #endregion

        #region handlers
        
        //Обработка нажатия клавиши   
        private void ReportExcel_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so the form sees these keys before the focused
            // control does. Escape closes without saving.
            if (e.KeyCode == Keys.Escape)
            {   //Код закроет форму по нажатию клавиши Escape 
                // Both handlers ignore their arguments, so passing null is enough.
                buttonCancel_Click(null, null);
            }
            // Ctrl+Enter runs the same path as the save button: settings are written to the
            // template file and the form closes.
            if (e.Control && e.KeyCode == Keys.Enter)
            {
                buttonOk_Click(null, null);
                return;
            }
        }

        //Обработка нажатия кнопки Отмена
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //Очистка значений
        private void clearValuesButton_Click(object sender, EventArgs e)
        {
            // Reloads the controls from the settings sheet held in memory, which discards unsaved
            // edits. The returned list is dropped, so infos is not changed.
            ReportExcel.TemplateInfo.ExcelToForm(this.propertySheet, this);
        }

        //Обработка нажатия кнопки Сохранить
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Builds infos and a temp result path, but creates no report; only the settings are
            // written.
            this.infos = ReportExcel.TemplateInfo.FormToObject(this);
            this.resultFileFullName = Guid.NewGuid().ToString();
            this.resultFileFullName = Path.Combine(Path.GetTempPath(), this.resultFileFullName + ".xls");

            // Reopening from disk means the saved workbook differs from the file only in the
            // settings sheet written next.
            this.workbookTemplate = new Workbook();
            this.workbookTemplate.Open(this.TemplateFileFullName);
            this.propertySheet = this.workbookTemplate.Worksheets[_numberExcelSheetTemplate];
            ReportExcel.TemplateInfo.FormToExcel(this.propertySheet, this);

            // Overwrites the template file, so the new settings are what the next constructor call
            // loads.
            workbookTemplate.Save(templateFileFullName);
            this.Close();
        }

        /// <summary>
        /// Report path used by FrmBarcodePrint. FormToObject must run before Execute so that
        /// Execute uses the current control values and LABELS_COUNT starts from zero.
        /// </summary>
        public void OnOk(FrmBarcodePrint parentForm)
        {
            this.infos = ReportExcel.TemplateInfo.FormToObject(this);
            this.resultFileFullName = Guid.NewGuid().ToString();
            this.resultFileFullName = Path.Combine(Path.GetTempPath(), this.resultFileFullName + ".xls");

            this.workbookTemplate = new Workbook();
            this.workbookTemplate.Open(this.TemplateFileFullName);
            this.propertySheet = this.workbookTemplate.Worksheets[_numberExcelSheetTemplate];

            // Execute opens the template on its own and writes resultFileFullName; the
            // designerFile argument passed here is the template path.
            this.Execute(this.TemplateFileFullName, this.resultFileFullName, parentForm);
            // With the box checked, the temp file is moved to a path the user picks. Otherwise it
            // is opened with the program the shell associates with .xls.
            if (checkSaveFile.Checked)
            {
                //создаем диалог с сохранением файла 
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                //устанавливаем фильтр в диалоге 
                saveFileDialog.Filter = "Файлы Excel (*.xls)|*.xls";
                // Puts the process current directory back after the dialog closes, so choosing a
                // folder there does not change relative-path lookups elsewhere.
                saveFileDialog.RestoreDirectory = true;
                //если в диалоге была нажата кнопка ОК то 
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    //копируем временный файл в указанный 
                    if (File.Exists(saveFileDialog.FileName)) File.Delete(saveFileDialog.FileName);
                    // File.Move fails when the destination exists, hence the delete just before.
                    // If the dialog is cancelled, the temp file stays in the temp folder.
                    File.Move(this.resultFileFullName, saveFileDialog.FileName);
                }
            }
            else System.Diagnostics.Process.Start(this.resultFileFullName);
        }

        #endregion

        #region CreateReport             //Формирование конечного отчета


        /// <summary>
        /// Throws when no DataTable is set. The result workbook ends up with three sheets, one per
        /// entry of infos, and is saved to resultFile. Order matters: fonts are scaled in the
        /// template before cells are copied, labels are counted before the grid is sized, and row
        /// and column scaling runs after copying, because copying sets sizes from the template.
        /// </summary>
        public virtual void Execute(string designerFile, string resultFile, FrmBarcodePrint parentForm)
        {

            if (this.dataTable == null) throw new Exception("Не установлен источник данных DataTable");
            this.workbookTemplate = new Workbook();
            this.workbookTemplate.Open(this.TemplateFileFullName);
            this.propertySheet = this.workbookTemplate.Worksheets[_numberExcelSheetTemplate];
            // A new workbook starts with one sheet; the two added below make indices 0 to 2
            // available for the three templates.
            this.resultWorkbook = new Workbook();
            //К листу по умолчанию добавляем еще два, по листу на каждый шаблон
            this.resultWorkbook.Worksheets.Add(SheetType.Worksheet);
            this.resultWorkbook.Worksheets.Add(SheetType.Worksheet);

            // Changes font sizes in the template workbook in memory; Execute never saves
            // workbookTemplate, so the template file keeps its original sizes.
            this.ScalingFonts();                        //По параметрам масштабированния делаем масштабирование шрифтов         
            // Requires infos to hold three entries with LABELS_COUNT at zero, since the totals are
            // added on.
            CalculateTotalLabelsCount();                //Подсчет общего количества этикеток

            // Never changed, so every raise of DataRowInsertingInExcel passes 1.
            int totalStepCount = 1;

            //Заполняем результат поэтапно, странцу шаблона засылаем в странцу результата
            for (int k = 0; k < this.infos.Count; k++)       // 0- шаблон ценников, 1-штриход, 2-стеллажные этикетки
            {
                // Entry k decides the layout of template sheet k, copied onto result sheet k.
                ReportExcel.TemplateInfo info = (ReportExcel.TemplateInfo)this.infos[k];
                Worksheet templateSheet = this.workbookTemplate.Worksheets[k];
                Worksheet resultSheet = this.resultWorkbook.Worksheets[k];

                this.InitResultWorksheet(info, resultSheet);      //Инициализация листа результата

                //i - номер ряда шаблонов по вертикали, j - номер шаблона в ряду по горизонтали
                int totalStepCount_1 = (info.LABELS_COUNT - 1 - (info.LABELS_COUNT - 1) % info.LABELS_ON_HORIZON) / info.LABELS_ON_HORIZON + 1;
                for (int i = 0; i < totalStepCount_1; i++)    //Внешний цикл по рядам шаблонов
                {
                    // Template labels start at sheet row 1, so label row i covers result rows 1 +
                    // rowDelta to ROWS_IN_LABEL + rowDelta, and row 0 is never filled. With 15
                    // rows, i = 2 covers rows 31 to 45.
                    int rowDelta = i * info.ROWS_IN_LABEL;

                    // Raised once per label row, before its labels are copied, and only when a
                    // handler is attached.
                    if (DataRowInsertingInExcel != null)
                    {
                        this.DataRowInsertingInExcel(totalStepCount, 0, this);
                    }

                    #region check form fit to page
                    // Adds a break before every Nth label row except the first. With N = 5 and 15
                    // rows per label, i = 5 gives a break at row 76, the first row of that label
                    // row.
                    if (info.PAGE_BREAK_ON_VERTICAL > 0 && i % info.PAGE_BREAK_ON_VERTICAL == 0 && i > 0)   //Установка разрыва листа
                    {
                        resultSheet.HPageBreaks.Add(rowDelta + 1, 1);
                    }
                    #endregion

                    for (int j = 0; j < info.LABELS_ON_HORIZON; j++)      // Цикл по горизонтали
                    {

                        // Stops at the last label. With 14 labels and 6 across, row i = 2 copies j
                        // = 0 and 1 (labels 13 and 14) and breaks at j = 2 (label 15).
                        if ((i * info.LABELS_ON_HORIZON) + (j + 1) > info.LABELS_COUNT) break;

                        // Columns start at 0, unlike rows: with 6 columns per label, label j = 2
                        // spans columns 12 to 17.
                        int columnDelta = j * info.COLUMNS_IN_LABEL;
                        // With N = 4 and 6 columns per label, j = 4 puts a vertical break at
                        // column 24, the first column of the fifth label.
                        if (info.PAGE_BREAK_ON_HORIZON > 0 && j % info.PAGE_BREAK_ON_HORIZON == 0 && j > 0)   //Уставка разрыва страницы
                        {
                            resultSheet.VPageBreaks.Add(1, columnDelta);
                        }
                        #region load excel data in template print form
                        // Copies the template block at rows 1 to ROWS_IN_LABEL and columns 0 to
                        // COLUMNS_IN_LABEL - 1; anything outside that block is not copied.
                        for (int row = 1; row <= info.ROWS_IN_LABEL; row++)
                        {
                            for (int column = 0; column < info.COLUMNS_IN_LABEL; column++)
                            {
                                Cell sourceCell = templateSheet.Cells[row, column];
                                Cell aim_cell = resultSheet.Cells[row + rowDelta, column + columnDelta];
                                // Copies the style, including font sizes already changed by
                                // ScalingFonts.
                                aim_cell.Style = sourceCell.Style;
                                // Sets the template width and height on every pass, giving each
                                // label the template geometry; ResizeMarkers scales these later.
                                resultSheet.Cells.SetColumnWidth(column + columnDelta, templateSheet.Cells.GetColumnWidth(column));
                                resultSheet.Cells.SetRowHeight(row + rowDelta, templateSheet.Cells.GetRowHeight(row));

                                // Text is re-entered as a string formula (for example MARK becomes
                                // ="MARK") because FillCells and FillDates only search formula
                                // cells. Numbers in the template become text this way too.
                                if (!String.IsNullOrEmpty(sourceCell.StringValue))
                                {
                                    aim_cell.R1C1Formula = "=\"" + sourceCell.StringValue + "\"";
                                }

                                // Runs after the formula is set; for text ending in an image
                                // extension it clears the cell and places the picture instead.
                                this.IncertPicturesFromFiles(sourceCell, aim_cell, resultSheet, info);
                                //если это верхняя левая ячейка объединенной области
                                if (sourceCell.IsMerged && sourceCell.GetMergedRange().FirstRow == sourceCell.Row && sourceCell.GetMergedRange().FirstColumn == sourceCell.Column)
                                {
                                    Range r = sourceCell.GetMergedRange();
                                    resultSheet.Cells.Merge(row + rowDelta, column + columnDelta, r.RowCount, r.ColumnCount);

                                }
                            }
                        }
                        #endregion
                    }
                }
            }

            // Must follow the copy loop, which sets every copied width and height from the
            // template and would overwrite earlier scaling.
            this.ResizeMarkers();    //масштабирование штриходов и ценников

            this.resultWorkbook.Save(resultFile);
        }

        /// <summary>
        /// Applies the sheet name, fit-to-page settings and margins of one template to its result
        /// sheet. When fit-to-width is off, FitToPagesWide and FitToPagesTall are left at the
        /// library defaults.
        /// </summary>
        private void InitResultWorksheet(TemplateInfo info, Worksheet resultSheet)
        {
            resultSheet.Name = info.NAME;
            if (info.CHK_FIT_TO_1_PAGE_WIDE)
            {
                // With one page wide, printing scales to width, and up to 200 pages may follow
                // down.
                resultSheet.PageSetup.FitToPagesWide = 1;
                resultSheet.PageSetup.FitToPagesTall = 200;
            }
            // Millimetres to inches: a 10 mm margin becomes 10 / 25.4, about 0.394 inch.
            resultSheet.PageSetup.TopMarginInch = info.FIELD_TOP / 25.4;
            resultSheet.PageSetup.RightMarginInch = info.FIELD_RIGHT / 25.4;
            resultSheet.PageSetup.LeftMarginInch = info.FIELD_LEFT / 25.4;
            resultSheet.PageSetup.BottomMarginInch = info.FIELD_BOTTOM / 25.4;
            resultSheet.PageSetup.HeaderMarginInch = 0;
            resultSheet.PageSetup.FooterMarginInch = 0;
        }
        /// <summary>
        /// Adds each row's counts to the totals: index 0 gets ZEN_COUNT, 1 ETIK_COUNT and 2
        /// STELL_COUNT. Rows with ZEN_COUNT 2 and 3 give index 0 a total of 5. An empty table
        /// leaves all three at their current value.
        /// </summary>
        private void CalculateTotalLabelsCount()
        {
            foreach (DataRow row in this.dataTable.Rows)
            {
                ((ReportExcel.TemplateInfo)infos[0]).LABELS_COUNT += (int)row["ZEN_COUNT"];
                ((ReportExcel.TemplateInfo)infos[1]).LABELS_COUNT += (int)row["ETIK_COUNT"];
                ((ReportExcel.TemplateInfo)infos[2]).LABELS_COUNT += (int)row["STELL_COUNT"];
            }
        }
        /// <summary>
        /// For each of the three result sheets, multiplies every column width in the Columns
        /// collection by SCALING_PERCENT_HOR / 100 and every row height in the Rows collection by
        /// SCALING_PERCENT_VERT / 100. A width of 8.43 at 80 percent becomes 6.744. Columns and
        /// rows the copy never touched are not in these collections and keep default sizes.
        /// </summary>
        public void ResizeMarkers()
        {
            for (int i = 0; i < this.infos.Count; i++)
            {
                foreach (Aspose.Cells.Column temp in this.resultWorkbook.Worksheets[i].Cells.Columns)
                {
                    this.resultWorkbook.Worksheets[i].Cells.SetColumnWidth(temp.Index, this.resultWorkbook.Worksheets[i].Cells.GetColumnWidth(temp.Index) * ((ReportExcel.TemplateInfo)infos[i]).SCALING_PERCENT_HOR / 100);
                }
                foreach (Aspose.Cells.Row temp in this.resultWorkbook.Worksheets[i].Cells.Rows)
                {
                    this.resultWorkbook.Worksheets[i].Cells.SetRowHeight(temp.Index, this.resultWorkbook.Worksheets[i].Cells.GetRowHeight(temp.Index) * ((ReportExcel.TemplateInfo)infos[i]).SCALING_PERCENT_VERT / 100);
                }
            }
        }
        /// <summary>
        /// For every template sheet whose font flag is set, multiplies each cell's font size by the
        /// smaller of its two percents. With 10 pt, 80 percent across and 120 percent down, the
        /// size becomes 10 * 80 / 100 = 8.
        /// </summary>
        private void ScalingFonts()
        {
            for (int i = 0; i < this.infos.Count; i++)
            {
                if (((ReportExcel.TemplateInfo)infos[i]).CHK_SCALING_FONTS)
                {
                    foreach (Cell cell in workbookTemplate.Worksheets[i].Cells)
                    {
                        //шрифт меняем по меньшему проценту масштабирования
                        int min_scalingPercent = Math.Min(((ReportExcel.TemplateInfo)infos[i]).SCALING_PERCENT_HOR, ((ReportExcel.TemplateInfo)infos[i]).SCALING_PERCENT_VERT);
                        cell.Style.Font.Size = (cell.Style.Font.Size * min_scalingPercent) / 100;
                    }
                }
            }
        }
        #region FillCells Filling cells by information
        /// <summary>
        /// For each result sheet, finds the label that owns each cell, finds the data row that owns
        /// that label and, per typeOfField, puts that row's value in place of marker. It scans the
        /// sheet's Rows collection and the first LABELS_ON_HORIZON * COLUMNS_IN_LABEL columns.
        /// Validation runs inside the sheet loop, so a failure returns from the whole method and
        /// leaves later sheets unfilled as well.
        /// </summary>
        protected void FillCells(string nameOfSource, string marker, int cellNumberStyle, TypeOfField typeOfField, string customStyle)
        {
            for (int i = 0; i < this.infos.Count; i++)
            {
                ReportExcel.TemplateInfo info = (ReportExcel.TemplateInfo)this.infos[i];
                Worksheet resultSheet = this.resultWorkbook.Worksheets[i];

                Cell cur_cell = null;
                // Both counters restart for each sheet.
                tempDataRow = 0;

                j = 0;

                if (!this.DataSourceValibation(nameOfSource, marker, typeOfField)) return;
                // Only rows present in the Rows collection are visited. Row 0 falls into band 1 by
                // the formula below, because -1 % n is -1 in C#.
                foreach (Row copiedRow in resultSheet.Cells.Rows)
                {
                    for (int copiedCol = 0; copiedCol < info.LABELS_ON_HORIZON * info.COLUMNS_IN_LABEL; copiedCol++)
                    {
                        cur_cell = resultSheet.Cells[copiedRow.Index, copiedCol];
                        // num_row is the 1-based band of ROWS_IN_LABEL sheet rows. With 15 rows
                        // per label, rows 1 to 15 give 1 and rows 16 to 30 give 2.
                        int num_row = (copiedRow.Index - 1 - (copiedRow.Index - 1) % info.ROWS_IN_LABEL) / info.ROWS_IN_LABEL + 1;
                        // num_col is the 1-based label column: with 6 columns per label, columns 0
                        // to 5 give 1 and 6 to 11 give 2.
                        int num_col = (copiedCol - copiedCol % info.COLUMNS_IN_LABEL) / info.COLUMNS_IN_LABEL + 1;
                        // 1-based label number counted row by row: with 6 across, band 2 and
                        // column 3 give 6 * 1 + 3 = 9, the same order Execute uses when placing
                        // labels.
                        int labelNumber = info.LABELS_ON_HORIZON * (num_row - 1) + num_col;

                        // Finds the first data row whose running total of counts reaches
                        // labelNumber. With counts 2, 3 and 4, labels 1 and 2 go to row 0, labels
                        // 3 to 5 to row 1 and labels 6 to 9 to row 2. The running total is rebuilt
                        // from row 0 for each j and each cell.
                        for (int j = 0; j < this.DataTable.Rows.Count; j++)
                        {
                            int totalLabels = 0;
                            for (int k = 0; k <= j; k++)
                            {
                                // Sheet index selects the count column in the same order as
                                // CalculateTotalLabelsCount.
                                switch (i)
                                {
                                    case 0: totalLabels += (int)this.DataTable.Rows[k]["ZEN_COUNT"];
                                        break;
                                    case 1: totalLabels += (int)this.DataTable.Rows[k]["ETIK_COUNT"];
                                        break;
                                    case 2: totalLabels += (int)this.DataTable.Rows[k]["STELL_COUNT"];
                                        break;
                                    default: break;
                                }
                            }
                            if (totalLabels >= labelNumber)
                            {
                                this.tempDataRow = j;
                                break;
                            }
                        }
                        // Assigned indices are always below Rows.Count, so this only stops when
                        // the table is empty (0 > -1), ending the column scan of each row.
                        if (tempDataRow > this.DataTable.Rows.Count - 1) break;
                        switch (typeOfField)
                        {
                            case TypeOfField.num:
                                // Prices are split at the last '.' or ',' into a whole part and
                                // two digits: "125.50" becomes "125р 50к", and "125" goes through
                                // int.Parse to "125р 00к". Both separators are checked because
                                // ToString follows the current culture.
                                if (cur_cell.IsFormula && cur_cell.Formula.Contains(marker))
                                {
                                    //делим сумму на рубли и копейки
                                    String value_temp = this.DataTable.Rows[this.tempDataRow][nameOfSource].ToString();
                                    string value_temp_1, value_temp_2 = string.Empty;
                                    int i_temp = value_temp.LastIndexOf('.');
                                    if (i_temp == -1)
                                        i_temp = value_temp.LastIndexOf(',');
                                    if (i_temp == -1)
                                    {
                                        value_temp_1 = int.Parse(value_temp).ToString();
                                        value_temp_2 = "00";
                                    }
                                    else
                                    {
                                        value_temp_1 = value_temp.Substring(0, i_temp) ;
                                        value_temp_2 = value_temp.Substring(i_temp+1,2);
                                    }
                                    value_temp = value_temp_1 + "р" + " " + value_temp_2 + "к";
                                    value_temp = ReportExcel.IncertInString(marker, value_temp, cur_cell.Formula);
                                    cur_cell.Formula = value_temp;
                                    this.j++;
                                    // customStyle, when given, sets the cell's custom number
                                    // format.
                                    if (!String.IsNullOrEmpty(customStyle)) cur_cell.Style.Custom = customStyle;
                                }
                                break;

                            // Rewrites the separator as a comma: "4.25" becomes "4,25", and "4"
                            // becomes "4,00".
                            case TypeOfField.num2:
                                if (cur_cell.IsFormula && cur_cell.Formula.Contains(marker))
                                {
                                    //меняем 4.25 на 4,25
                                    String value_temp = this.DataTable.Rows[this.tempDataRow][nameOfSource].ToString();
                                    string part1, part2 =String.Empty;
                                    int i_temp = value_temp.LastIndexOf('.');
                                    if (i_temp == -1)
                                        i_temp = value_temp.LastIndexOf(',');
                                    if (i_temp == -1)
                                    {
                                        part1 = int.Parse(value_temp).ToString();
                                        part2 = "00";
                                    }
                                    else
                                    {
                                        part1 = value_temp.Substring(0, i_temp);
                                        part2 = value_temp.Substring(i_temp + 1, 2);
                                    }
                                    value_temp = part1 + "," + part2;
                                    value_temp = ReportExcel.IncertInString(marker, value_temp, cur_cell.Formula);
                                    cur_cell.Formula = value_temp;
                                    this.j++;
                                    if (!String.IsNullOrEmpty(customStyle)) cur_cell.Style.Custom = customStyle;
                                }
                                break;

                            case TypeOfField.str:
                                // Text is inserted as is, apart from the quote replacement done by
                                // IncertInString.
                                if (cur_cell.IsFormula && cur_cell.Formula.Contains(marker))
                                {
                                    string value_temp = this.DataTable.Rows[this.tempDataRow][nameOfSource].ToString();
                                    value_temp = ReportExcel.IncertInString(marker, value_temp, cur_cell.Formula);
                                    cur_cell.Formula = value_temp;
                                    this.j++;
                                }
                                break;
                            case TypeOfField.pic:
                                // Picture markers must equal the whole formula, not just occur in
                                // it. nameOfSource is a file name here, resolved by GetFileName,
                                // not a column name.
                                if (cur_cell.Formula == marker)
                                {
                                    // Clears the marker so its text does not show under the
                                    // picture.
                                    cur_cell.PutValue(string.Empty);//Для ячейки с картинкой обнуляем имеющую там значение,
                                    int picNumber = resultSheet.Pictures.Add(cur_cell.Row, (int)cur_cell.Column, GetFileName(nameOfSource));
                                    Picture pic = resultSheet.Pictures[picNumber];
                                    // With the barcode flag set, the picture is stretched over the
                                    // cell or its merged range.
                                    if (info.CHK_SCALING_BARCODE)
                                        PicFillMergedCells(cur_cell, pic);
                                }
                                break;
                            case TypeOfField.stream:
                                //картинки как потоки в DataTabale
                                if (cur_cell.Formula == marker)
                                {
                                    MemoryStream pictureStream;
                                    // The column must hold a MemoryStream; the cast throws for any
                                    // other type.
                                    pictureStream = (MemoryStream)this.DataTable.Rows[this.tempDataRow][nameOfSource];
                                    cur_cell.PutValue(string.Empty);
                                    int picNumber = resultSheet.Pictures.Add(cur_cell.Row, (int)cur_cell.Column, pictureStream);
                                    Picture pic = resultSheet.Pictures[picNumber];
                                    if (info.CHK_SCALING_BARCODE)
                                        PicFillMergedCells(cur_cell, pic);
                                    this.j++;
                                }
                                break;
                            default: break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the first occurrence of marker in strBefore with value, after turning each
        /// double quote in value into two single quotes so the text cannot close the surrounding
        /// formula string. For example, value 12 in ="Price MARK" gives ="Price 12". Returns an
        /// empty string when marker is absent, so callers check Contains first.
        /// </summary>
        public static string IncertInString(string marker, string value, string strBefore)
        {
            string result = string.Empty;
            int markerIndex = strBefore.IndexOf(marker);
            if (markerIndex >= 0)
            {
                string prefix = strBefore.Substring(0, markerIndex);
                string surfix = strBefore.Substring(markerIndex + marker.Length);
                result = prefix + value.Replace("\"", "''") + surfix;
            }
            return result;
        }
        /// <summary>
        /// Replaces the first occurrence of marker in every formula cell of every result sheet with
        /// today's date, in the current culture's short format.
        /// </summary>
        protected void FillDates(string marker)
        {
            foreach (Worksheet workSheet in resultWorkbook.Worksheets)
            {
                foreach (Cell cell in workSheet.Cells)
                {
                    if (cell.IsFormula && cell.Formula.Contains(marker))
                    {
                        cell.Formula = ReportExcel.IncertInString(marker, System.DateTime.Now.ToShortDateString(), cell.Formula);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Places a picture when the template text ends in one of six extensions, compared after
        /// ToUpper so case does not matter. The target cell is cleared before loading, so a failed
        /// load leaves it empty. GetFileName throws when the file is not found; that is caught
        /// here, logged through Logger.ShowInfo, and the cell is skipped.
        /// </summary>
        public void IncertPicturesFromFiles(Cell cellFrom, Cell cellTo, Worksheet sheetTo, ReportExcel.TemplateInfo info)
        {
            if (cellFrom.StringValue.ToUpper().EndsWith(".JPG") ||
                cellFrom.StringValue.ToUpper().EndsWith(".BMP") ||
                cellFrom.StringValue.ToUpper().EndsWith(".TIFF") ||
                cellFrom.StringValue.ToUpper().EndsWith(".PNG") ||
                cellFrom.StringValue.ToUpper().EndsWith(".GIF") ||
                cellFrom.StringValue.ToUpper().EndsWith(".ICO") )
            {
                int numberPic = 0;
                cellTo.PutValue(string.Empty);
                try
                {
                    numberPic = sheetTo.Pictures.Add(cellTo.Row, (int)cellTo.Column, GetFileName(cellFrom.StringValue));
                }
                catch (Exception)
                {
                    Logger.ShowInfo("Невозможно извлечь рисунок из файла" + cellFrom.StringValue);
                    return;
                }
                Picture pic = sheetTo.Pictures[numberPic];
                // Stretches the picture to the target cell or its merged range. The merge for this
                // cell is created later in the Execute loop, so at this point the target is
                // usually not merged yet.
                if (info.CHK_SCALING_BARCODE == true)
                    this.PicFillMergedCells(cellTo, pic);
            }
        }
        /// <summary>
        /// Checks that a field source exists before FillCells uses it: a column for str and num, a
        /// resolvable file for pic. The exception GetFileName throws for a missing file is
        /// swallowed, and the message box is shown instead. num2, stream and date pass without a
        /// check.
        /// </summary>
        protected bool DataSourceValibation(string name, string nameInXlsTable, TypeOfField typeOfField)
        {
            bool result = false;
            switch (typeOfField)
            {
                case TypeOfField.str:
                case TypeOfField.num:
                    if (this.DataTable.Columns.Contains(name)) result = true;
                    else MessageBox.Show("Данные не содержат поле " + name);
                    break;
                case TypeOfField.pic:
                    try
                    {
                        if (File.Exists(ReportExcel.GetFileName(name))) result = true;
                    }
                    catch (Exception) { }
                    if (!result) MessageBox.Show("Ошибка при попытке найти файл: " + name);
                    break;
                default: result = true;
                    break;
            }
            return result;
        }
        /// <summary>
        /// Copies the widths of columns 0 to colNumber - 1 from one sheet to another.
        /// </summary>
        protected void CopyColumnsWidth(Worksheet sheetTemplate, Worksheet sheetFinal, int colNumber)
        {
            for (int i = 0; i < colNumber; i++)
            {
                sheetFinal.Cells.SetColumnWidth(i, sheetTemplate.Cells.GetColumnWidth(i));
            }
        }
        /// <summary>
        /// Moves the picture to span from the range's first cell to the row and column just past
        /// its end. A merged range at row 4, column 2, with 3 rows and 2 columns, gives Move(4, 2,
        /// 7, 4). An unmerged cell spans only itself.
        /// </summary>
        private void PicFillMergedCells(Cell cl, Picture pc)//заполнение объедененных ячеек
        {
            if (cl.IsMerged)
            {
                Range r = cl.GetMergedRange();
                pc.Move(r.FirstRow, r.FirstColumn, r.FirstRow + r.RowCount, r.FirstColumn + r.ColumnCount);
            }
            else pc.Move(cl.Row, (int)cl.Column, cl.Row + 1, (int)cl.Column + 1);
        }

        #endregion

        #region ValueChanged handlers

        /// <summary>
        /// While ScalingBoth is checked, copies the horizontal percent into the vertical control;
        /// the vertical handler then assigns the value already there. It is also wired to Leave, so
        /// leaving the field syncs the pair even without an edit, for example after Both was just
        /// checked.
        /// </summary>
        private void txtZenScalingPercentHor_ValueChanged(object sender, EventArgs e)
        {
            if (chkZenScalingBoth.Checked) txtZenScalingPercentVert.Value = txtZenScalingPercentHor.Value;
        }

        /// <summary>
        /// Reverse direction of the handler above; checking ScalingBoth alone syncs nothing until
        /// one of the two fields changes or loses focus.
        /// </summary>
        private void txtZenScalingPercentVert_ValueChanged(object sender, EventArgs e)
        {
            if (chkZenScalingBoth.Checked) txtZenScalingPercentHor.Value = txtZenScalingPercentVert.Value;
        }

        /// <summary>
        /// Same pairing for the Etik tab.
        /// </summary>
        private void txtEtikScalingPercentHor_ValueChanged(object sender, EventArgs e)
        {
            if (chkEtikScalingBoth.Checked)// если выбран флажок, чтобы масштабирование было одинаковым в обеих plane
                txtEtikScalingPercentVert.Value = txtEtikScalingPercentHor.Value;
        }

        private void txtEtikScalingPercentVert_ValueChanged(object sender, EventArgs e)
        {
            if (chkEtikScalingBoth.Checked)// если выбран флажок, чтобы масштабирование было одинаковым в обеих plane
                txtEtikScalingPercentHor.Value = txtEtikScalingPercentVert.Value;
        }
        /// <summary>
        /// Same pairing for the Stell tab.
        /// </summary>
        private void txtStellScalingPercentHor_ValueChanged(object sender, EventArgs e)
        {
            if (chkStellScalingBoth.Checked)// если выбран флажок, чтобы масштабирование было одинаковым в обеих plane
                txtStellScalingPercentVert.Value = txtStellScalingPercentHor.Value;
        }

        private void txtStellScalingPercentVert_ValueChanged(object sender, EventArgs e)
        {
            if (chkStellScalingBoth.Checked)// если выбран флажок, чтобы масштабирование было одинаковым в обеих plane
                txtStellScalingPercentHor.Value = txtStellScalingPercentVert.Value;
        }

        #endregion

        #region CheckedChange handlers              // Обработка события изменения Checked 

        /// <summary>
        /// Each of the three CheckedChanged handlers recomputes the enabled state of all three
        /// tabs, not only its own.
        /// </summary>
        private void chkZenFitTo1PageWide_CheckedChanged(object sender, EventArgs e)
        {
            this.chkFitTo1PageWide_CheckState();
        }

        private void chkEtikFitTo1PageWide_CheckedChanged(object sender, EventArgs e)
        {
            this.chkFitTo1PageWide_CheckState();
        }

        private void chkStellFitTo1PageWide_CheckedChanged(object sender, EventArgs e)
        {
            this.chkFitTo1PageWide_CheckState();
        }
        /// <summary>
        /// While a tab's fit-to-width box is checked, its across page-break control and both
        /// scaling percents are disabled, and they are enabled again when it is cleared. Disabling
        /// only blocks editing: FormToObject still reads these Values, so Execute applies them
        /// either way.
        /// </summary>
        private void chkFitTo1PageWide_CheckState()
        {
            //состояние кнопок для отчета ценников
            if (chkZenFitTo1PageWide.Checked)
            {
                // The chained assignment gives all three controls the same value, assigned from
                // right to left.
                this.txtZenVPageBreak.Enabled = this.txtZenScalingPercentHor.Enabled = this.txtZenScalingPercentVert.Enabled = false;
            }
            else
            {
                this.txtZenVPageBreak.Enabled = this.txtZenScalingPercentHor.Enabled = this.txtZenScalingPercentVert.Enabled = true;
            }
            //состояние кнопок для отчета штрихкодов
            if (chkEtikFitTo1PageWide.Checked)
            {
                this.txtEtikVPageBreak.Enabled = this.txtEtikScalingPercentHor.Enabled = this.txtEtikScalingPercentVert.Enabled = false;
            }
            else
            {
                this.txtEtikVPageBreak.Enabled = this.txtEtikScalingPercentHor.Enabled = this.txtEtikScalingPercentVert.Enabled = true;
            }
            //состояние кнопок для отчета стеллажных карточек
            if (chkStellFitTo1PageWide.Checked)
            {
                this.txtStellVPageBreak.Enabled = this.txtStellScalingPercentHor.Enabled = this.txtStellScalingPercentVert.Enabled = false;
            }
            else
            {
                this.txtStellVPageBreak.Enabled = this.txtStellScalingPercentHor.Enabled = this.txtStellScalingPercentVert.Enabled = true;
            }
        }

        #endregion
    }
}

/*
 * Provides the filter panel for a plugin grid that lists stock rests across pharmacies. On load it
 * checks the module licence, registers multi-select dictionary filters, an attribute filter and
 * date filters on the switch filter host, then restores the search mode, sort order, presentation
 * options and filter state from a per-user XML settings file. GetValues joins the free-text search
 * condition with the host's WHERE section and adds the ByLot flag for the data source. Assigning
 * PresentationOptions switches the grid between per-lot and per-drug column layouts, enables or
 * disables filters, saves settings and refreshes the form. The sort order is captured into a
 * static list under a static lock whenever sorting starts, and reapplied after each page load,
 * while a row-style handler highlights important goods and goods near expiry.
 */
using System;
using System.Xml;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Columns;
using ralraRex.MetaData;
using ralraRex.MetaData.TabOrder;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.CommonEx.ComboFilter;
using ralraRex.GlobalRests.Search;
using ralraRex.GlobalRests.Filter;

namespace ralraRex.GlobalRests 
{
    [ControlName("Фильтр: Остатки в аптечной сети")]
    public class RestsFilter : UserControl, IPluginComponent , ISearchFilterHost, IDataSourceFilterValues
    {
        /// <summary>
        /// Set when the licence check fails; GetValues then returns only "1=0", so the data source
        /// gets a condition that matches no rows.
        /// </summary>
        private bool fInvalidLicense = false;
        /// <summary>
        /// Becomes true only at the end of a Load that runs to completion, so filters are not
        /// registered a second time.
        /// </summary>
        private bool fInitialized = false;
        /// <summary>
        /// Static, so it is shared by every instance of this control. It stays null until settings
        /// restore it or a sort starts. gv_StartSorting writes it, RestsFilter_PageLoaded applies
        /// it, and SaveSettings serializes it.
        /// </summary>
        public static List<GridColumnSortInfo> fSortOptions = null;
        /// <summary>
        /// Guards the reads and writes of fSortOptions made in Load, in the page-loaded handler and
        /// in the sorting handler.
        /// </summary>
        public static object lockObj = new object();

        public RestsFilter()
        {
            InitializeComponent();
            // The highlight fonts start as the control's own font, so styled rows have a usable
            // font before settings or the options dialog supply another one.
            fPresentationOptions.ImportantFont = this.Font;
            fPresentationOptions.OnEdgeFont = this.Font;
        }

        private void RestsFilter_Load(object sender, EventArgs e)
        {
            // Load depends on pluginForm, which is set in Initialize, so Initialize has to run
            // before the control loads.
            if (fInitialized)
                return;

            if (!LicenseChecker.TryModuleLicensed(LicensedModules.GlobalRests))
            {
                MessageBox.Show("У вас не приобретён данный модуль. Обратитесь в своё сервисное подразделение.", "Ошибка",  MessageBoxButtons.OK, MessageBoxIcon.Hand);
                fInvalidLicense = true;
                // The host form is closed through BeginInvoke, so the close is queued and runs
                // after this handler returns rather than in the middle of loading.
                this.BeginInvoke(new MethodInvoker(((PluginFormView)pluginForm).Close));
                return;
            }
            // Only a PluginFormView host gets the page-loaded and row-style hooks. Any other
            // parent form gets only the closing hook that saves settings. The filter names
            // registered below are the keys that the PresentationOptions setter later passes to
            // SetEnabled.
            if (pluginForm != null && pluginForm is PluginFormView)
            {
                ((PluginFormView)pluginForm).Closing += new CancelEventHandler(OnParentClosing);
                ((pluginForm.Grid(0) as GridController)).PageLoaded += new EventHandler<PageLoadEventAgrs>(RestsFilter_PageLoaded);
                (pluginForm.Grid(0) as GridController).GridView.RowStyle += new RowStyleEventHandler(GridView_RowStyle);
            }
            else if (this.ParentForm != null)
                this.ParentForm.Closing += new CancelEventHandler(OnParentClosing);

            // <SPEC: Справочники>
            //  Аптеки
            AddMultiSelectFilter("Аптеки", "CONTRACTOR_WITH_REST_IMPORT", "ID_CONTRACTOR_REST");
            //  Склад
            AddMultiSelectFilter("Склад", "STORE", "ID_STORE");
            //  Название товара             
            AddMultiSelectFilter("Название товара", "GOODS2", "ID_GOODS");
            //  Производитель
            AddMultiSelectFilter("Производитель", "PRODUCER", "ID_PRODUCER");
            //  Поставщики
            AddMultiSelectFilter("Поставщики", "CONTRACTOR", "ID_CONTRACTOR_SUPPLIER");
            //  Торговая марка
            AddMultiSelectFilter("Торговая марка", "TRADE_NAME", "ID_TRADE_NAME");
            //  Действующее вещество
            AddMultiSelectFilter("Действующее вещество", "SUBSTANCE", "ID_SUBSTANCE");
            //  Вид номенклатуры
            AddMultiSelectFilter("Вид номенклатуры", "GOODS_KIND", "ID_GOODS_KIND");
            //  Пользовательские группы
            AddMultiSelectFilter("Пользовательские группы", "GOODS_GROUP", "ID_GOODS", "GOODS_2_GROUP", "ID_GOODS_GROUP");
            //  Группы товаров для отчётов
            AddMultiSelectFilter("Группы товаров для отчётов", "GOODS_CLASSIFIER",
                "ID_GOODS_GLOBAL",
                "GOODS_CLASSIFIER_2_GOODS",
                "ID_GOODS_CLASSIFIER",
                true,
                "ID_GOODS");
            // </SPEC: Справочники>

            // <SPEC: Атрибуты>
            AddFilter("Признаки", new AttributesFilter());
            // </SPEC: Атрибуты> 

            // <SPEC: Даты >
            // Срок годности
            AddFilter("Срок годности", new DateFilter("Срок годности товара", "BEST_BEFORE"));
            // Дата прихода
            AddFilter("Дата прихода", new DateFilter("Дата прихода товара", "INVOICE_DATE"));
            // </SPEC: Даты >

            if (pluginForm.MetaPlugin.SaveSettings)
            {
                // LoadSettings returns null when no file exists, so the defaults and empty filters
                // stay as they are.
                XmlDocument xd = LoadSettings();
                if (xd != null)
                {
                    // Every value sits under the root element "xml", which is the node
                    // SaveSettings creates.
                    XmlNode xn = xd.SelectSingleNode("/xml");
                    if (xn == null)
                        return;

                    // Restores whether the search matches substrings.
                    filterSearchControl.IsSubstring = Utils.GetBool(xn, "IsSubstring");

                    lock (lockObj)
                    {
                        GridView gridView = ((pluginForm.Grid(0) as GridController)).GridView;
                        // The saved sort is mapped onto the columns of the current grid view. The
                        // result is only stored here; RestsFilter_PageLoaded applies it once a
                        // page arrives.
                        SortingOptions so = SortingOptions.Deserialize(Utils.GetString(xn, "SerializedSortOptions"));
                        fSortOptions = so.GetSortOptions(gridView);
                    }

                    // Each value has a default for a missing node. Colours are stored as ARGB
                    // integers, and each font as three entries: family, size and style.
                    RestPresentationOptions options = new RestPresentationOptions();
                    try
                    {
                        options.ByLot = Utils.GetBool(xn, "ByLot", true);
                        // The day threshold is stored as text and defaults to 30.
                        options.DaysOnEdgeBeforeTrash = Convert.ToInt32(Utils.GetString(xn, "DaysOnEdgeBeforeTrash", "30"));
                        options.HighlightGoodsOnTheEdge = Utils.GetBool(xn, "HighlightGoodsOnTheEdge", false);
                        options.HighlightImportant = Utils.GetBool(xn, "HighlightImportant", false);
                        // The default colour is written as an integer string. Color.White.ToArgb()
                        // is -1, so the default "-1" parses back to opaque white.
                        options.ImportantBackColor = Color.FromArgb(Convert.ToInt32(Utils.GetString(xn, "ImportantBackColor", Color.White.ToArgb().ToString())));
                        FontFamily fontFamily1 = new FontFamily(Utils.GetString(xn, "ImportantFont.FontFamily", this.Font.FontFamily.Name));
                        // Enum.Parse accepts the comma-separated form that FontStyle.ToString
                        // produces for combined flags, such as "Bold, Italic".
                        FontStyle fontStyle1 = (FontStyle)Enum.Parse(typeof(FontStyle), Utils.GetString(xn, "ImportantFont.Style", this.Font.Style.ToString()));
                        // Convert.ToSingle parses with the current culture, the same culture
                        // Size.ToString used when saving, so a size such as 8.25 round-trips on
                        // the same machine settings.
                        options.ImportantFont = new Font(fontFamily1, Convert.ToSingle(Utils.GetString(xn, "ImportantFont.Size", this.Font.Size.ToString())), fontStyle1);
                        options.ImportantForeColor = Color.FromArgb(Convert.ToInt32(Utils.GetString(xn, "ImportantForeColor", Color.Red.ToArgb().ToString())));
                        options.OnEdgeBackColor = Color.FromArgb(Convert.ToInt32(Utils.GetString(xn, "OnEdgeBackColor", Color.White.ToArgb().ToString())));
                        FontFamily fontFamily2 = new FontFamily(Utils.GetString(xn, "OnEdgeFont.FontFamily", this.Font.FontFamily.Name));
                        FontStyle fontStyle2 = (FontStyle)Enum.Parse(typeof(FontStyle), Utils.GetString(xn, "OnEdgeFont.Style", this.Font.Style.ToString()));
                        options.OnEdgeFont = new Font(fontFamily2, Convert.ToSingle(Utils.GetString(xn, "OnEdgeFont.Size", this.Font.Size.ToString())), fontStyle2);
                        options.OnEdgeForeColor = Color.FromArgb(Convert.ToInt32(Utils.GetString(xn, "OnEdgeForeColor", Color.BlueViolet.ToArgb().ToString())));
                        options.UseInternalBarcode = Utils.GetBool(xn, "UseInternalBarcode", true);
                        options.ImportantHasPriority = Utils.GetBool(xn, "ImportantHasPriority", true);
                    }
                    catch
                    {
                        // One failed parse throws away every value read so far, and the whole
                        // object falls back to defaults with the control's font, not field by
                        // field.
                        options = new RestPresentationOptions();
                        options.ImportantFont = this.Font;
                        options.OnEdgeFont = this.Font;
                    }
                    // Assigning through the setter rebuilds the grid layout and filter enablement,
                    // and it also saves settings and refreshes the form.
                    this.PresentationOptions = options;
                    // Restores the filter host from the XML string that ToXML produced in
                    // SaveSettings.
                    switchFilterHost1.FromXML(Utils.GetString(xn, "Filter"));
                }
            }

            this.fInitialized = true;
        }

        /// <summary>
        /// The filter name is both the caption key and the identifier that SetEnabled uses later,
        /// so the two strings must match exactly.
        /// </summary>
        public void AddFilter(string filterName, ralraRex.CommonEx.ComboFilter.Filter filter)
        {
            switchFilterHost1.AddFilter(filterName, filter);
        }

        public void AddMultiSelectFilter(string filterName, string pluginName, string fieldName)
        {
            // A filter with no link table, no GUID matching and no foreign id.
            AddMultiSelectFilter(filterName, pluginName, fieldName, null, null);
        }

        public void AddMultiSelectFilter(string filterName, string pluginName, string fieldName, bool useGuid)
        {
            // Same as the basic overload but lets the caller choose GUID matching.
            AddMultiSelectFilter(filterName, pluginName, fieldName, null, null, useGuid, null);
        }

        public void AddMultiSelectFilter(string filterName, string pluginName, string fieldName, string linkTableName, string linkTableId)
        {
            // Link table without GUID matching or a separate foreign id. Load uses this for
            // GOODS_GROUP through GOODS_2_GROUP on ID_GOODS_GROUP.
            AddMultiSelectFilter(filterName, pluginName, fieldName, linkTableName, linkTableId, false, null);
        }

        /// <summary>
        /// Passes every argument to a new MultiSelectFilter without checking it. Load uses the full
        /// form for GOODS_CLASSIFIER through GOODS_CLASSIFIER_2_GOODS, with useGuid true and
        /// foreign id ID_GOODS.
        /// </summary>
        public void AddMultiSelectFilter(string filterName, string pluginName, string fieldName, string linkTableName, string linkTableId, bool useGuid, string linkTableForeignId)
        {
            MultiSelectFilter msf = new MultiSelectFilter();
            msf.Mnemocode = pluginName;
            // The displayed caption is the filter name plus a colon, while the unadorned name
            // stays the key.
            msf.Caption = filterName + ":";
            msf.FieldName = fieldName;
            msf.LinkTableName = linkTableName;
            msf.LinkTableId = linkTableId;
            msf.UseGuid = useGuid;
            msf.LinkTableForeignId = linkTableForeignId;

            AddFilter(filterName, msf);
        }

        void RestsFilter_PageLoaded(object sender, PageLoadEventAgrs e)
        {
            GridView gridView = ((pluginForm.Grid(0) as GridController)).GridView;
            lock (lockObj)
            {
                // The saved sort is applied only if every entry has a column that belongs to this
                // grid view. Because the list is static, entries from another view, or entries
                // whose columns did not resolve, cause the whole list to be skipped. An empty list
                // passes All and clears the sort.
                if (fSortOptions != null && fSortOptions.All(s => s.Column != null && s.Column.View == gridView))
                {
                    // ClearAndAddRange replaces the existing sort with the saved entries in one
                    // call.
                    gridView.SortInfo.ClearAndAddRange(fSortOptions.ToArray());
                }
            }
        }

        void GridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Rows are highlighted only in by-lot mode.
            if (this.PresentationOptions.ByLot)
            {
                GridView aGridView = sender as GridView;
                // Negative handles are not data rows and keep their default style.
                if (e.RowHandle >= 0)
                {
                    bool highlightImportant = false;
                    GridColumn important = aGridView.Columns.ColumnByFieldName("IMPORTANT");
                    object oImportant = aGridView.GetRowCellValue(e.RowHandle, important);
                    // A DBNull IMPORTANT value leaves the flag false; any other value is cast to
                    // bool.
                    if (oImportant != System.DBNull.Value)
                    {
                        bool Important = (bool)oImportant;
                        highlightImportant = this.PresentationOptions.HighlightImportant && Important;
                    }

                    bool highlightGoodsOnTheEdge = false;
                    GridColumn bestBeforeColumn = aGridView.Columns.ColumnByFieldName("BEST_BEFORE");
                    object bestBefore = aGridView.GetRowCellValue(e.RowHandle, bestBeforeColumn);
                    if (bestBefore != System.DBNull.Value)
                    {
                        DateTime onEdge = (DateTime)bestBefore;
                        // If BEST_BEFORE is day D and DaysOnEdgeBeforeTrash is 30, the row is
                        // highlighted strictly after D minus 30 days and strictly before D. Once
                        // the current time reaches D, the row is no longer highlighted.
                        DateTime onEdgeStart = onEdge.AddDays(-this.PresentationOptions.DaysOnEdgeBeforeTrash);
                        DateTime now = DateTime.Now;
                        highlightGoodsOnTheEdge = this.PresentationOptions.HighlightGoodsOnTheEdge && now > onEdgeStart && now < onEdge;
                    }

                    if (highlightGoodsOnTheEdge)
                    {
                        // The near-expiry style applies unless the row is also important and
                        // ImportantHasPriority is set.
                        if (!highlightImportant || !this.PresentationOptions.ImportantHasPriority)
                        {
                            e.Appearance.ForeColor = this.PresentationOptions.OnEdgeForeColor;
                            e.Appearance.BackColor = this.PresentationOptions.OnEdgeBackColor;
                            // When both highlights hold, BackColor2 takes the important back
                            // colour, so the second colour reflects the other condition.
                            e.Appearance.BackColor2 = highlightImportant ? this.PresentationOptions.ImportantBackColor : this.PresentationOptions.OnEdgeBackColor;
                            e.Appearance.Font = this.PresentationOptions.OnEdgeFont;
                        }
                    }
                    if (highlightImportant)
                    {   // Priority

                        // This mirrors the near-expiry branch. With both flags set, priority
                        // decides which style wins, and BackColor2 then takes the other style's
                        // back colour.
                        if (!highlightGoodsOnTheEdge || this.PresentationOptions.ImportantHasPriority)
                        {
                            e.Appearance.ForeColor = this.PresentationOptions.ImportantForeColor;
                            e.Appearance.BackColor = this.PresentationOptions.ImportantBackColor;
                            e.Appearance.BackColor2 = highlightGoodsOnTheEdge ? this.PresentationOptions.OnEdgeBackColor : this.PresentationOptions.ImportantBackColor;
                            e.Appearance.Font = this.PresentationOptions.ImportantFont;
                        }
                    }
                }
            }
        }

        private void OnParentClosing(object sender, CancelEventArgs e)
        {
            // Settings are written on close only when the plugin metadata enables saving.
            if (pluginForm.MetaPlugin.SaveSettings)
            {
                SaveSettings();
            }
        }

        /// <summary>
        /// Writes the same keys that Load reads, overwriting the whole file each time. Colours go
        /// in as ARGB integers and fonts as separate family, size and style entries.
        /// </summary>
        private void SaveSettings()
        {
            string fileName = SettingsFile();
            XmlDocument xd = new XmlDocument();
            // Declares UTF-8 so the Russian filter captions inside the Filter node are encoded
            // consistently.
            xd.AppendChild(xd.CreateProcessingInstruction("xml", "version='1.0' encoding='utf-8'"));
            XmlNode workNode = Utils.AddNode(xd, "xml");

            Utils.AddNode(workNode, "IsSubstring", IsSubstring);

            Utils.AddNode(workNode, "ByLot", this.PresentationOptions.ByLot);
            Utils.AddNode(workNode, "DaysOnEdgeBeforeTrash", this.PresentationOptions.DaysOnEdgeBeforeTrash);
            Utils.AddNode(workNode, "HighlightGoodsOnTheEdge", this.PresentationOptions.HighlightGoodsOnTheEdge);
            Utils.AddNode(workNode, "HighlightImportant", this.PresentationOptions.HighlightImportant);
            Utils.AddNode(workNode, "ImportantBackColor", this.PresentationOptions.ImportantBackColor.ToArgb());
            Utils.AddNode(workNode, "ImportantFont.FontFamily", this.PresentationOptions.ImportantFont.FontFamily.Name);
            Utils.AddNode(workNode, "ImportantFont.Size", this.PresentationOptions.ImportantFont.Size.ToString());
            Utils.AddNode(workNode, "ImportantFont.Style", this.PresentationOptions.ImportantFont.Style.ToString());
            Utils.AddNode(workNode, "ImportantForeColor", this.PresentationOptions.ImportantForeColor.ToArgb());
            Utils.AddNode(workNode, "OnEdgeBackColor", this.PresentationOptions.OnEdgeBackColor.ToArgb());
            Utils.AddNode(workNode, "OnEdgeFont.FontFamily", this.PresentationOptions.OnEdgeFont.FontFamily.Name);
            Utils.AddNode(workNode, "OnEdgeFont.Size", this.PresentationOptions.OnEdgeFont.Size.ToString());
            Utils.AddNode(workNode, "OnEdgeFont.Style", this.PresentationOptions.OnEdgeFont.Style.ToString());
            Utils.AddNode(workNode, "OnEdgeForeColor", this.PresentationOptions.OnEdgeForeColor.ToArgb());
            Utils.AddNode(workNode, "UseInternalBarcode", this.PresentationOptions.UseInternalBarcode);
            Utils.AddNode(workNode, "ImportantHasPriority", this.PresentationOptions.ImportantHasPriority);

            // Serializes the static sort list shared by all instances, which may still be null if
            // no sort has happened.
            String sortOptions = SortingOptions.Serialize(new SortingOptions(fSortOptions));
            Utils.AddNode(workNode, "SerializedSortOptions", sortOptions);
            Utils.AddNode(workNode, "Filter", switchFilterHost1.ToXML());
            xd.Save(fileName);
        }

        private XmlDocument LoadSettings()
        {
            string fileName = SettingsFile();
            // A missing file gives null. A file that exists but is not well-formed XML makes
            // XmlDocument.Load throw, and nothing here catches it.
            if (System.IO.File.Exists(fileName))
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(fileName);
                return xd;
            }
            return null;
        }

        private string SettingsFile()
        {
            // The name is built from the plugin id and the form's settings name; id 42 with
            // settings name "Main" gives "42_Main". Utils.ConfigFile then resolves that name for
            // the current user.
            string fileName = String.Format("{0}_{1}", pluginForm.MetaPlugin.Id, (pluginForm as PluginFormView).SettingsName);
            string fullName = Utils.ConfigFile(SecurityContextEx.Context.User, fileName);

            return fullName;
        }

        private RestPresentationOptions fPresentationOptions = new RestPresentationOptions();
        public RestPresentationOptions PresentationOptions
        {
            get
            {
                return fPresentationOptions;
            }
            set
            {
                // Every assignment reconfigures the grid, the filters and the search control;
                // there is no change check.
                fPresentationOptions = value;

                IGridController controller = pluginForm.Grid(0);
                GridView gridView = (controller as GridController).GridView;

                // The handler is subscribed again on each assignment. Every run rebuilds the same
                // list from SortInfo, so repeated runs give the same result.
                gridView.StartSorting += new EventHandler(gv_StartSorting);

                // Lot-specific columns are shown only in by-lot mode.
                gridView.Columns["DATE_EXPORT"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["PRICE_SAL"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["PRICE_SUP"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["SERIES_NUMBER"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["BEST_BEFORE"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["REG_CERT_NAME"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["REG_CERT_DATE"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["PRODUCER_NAME"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["PRODUCER_COUNTRY"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["SCALING_RATIO"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["CONTRACTOR_SUPPLIER_NAME"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["INTERNAL_BARCODE"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["EXTERNAL_BARCODES"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["LOT_NAME"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["STORE_NAME"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["STORE_PLACE"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["IMPORTANT"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["REQUIRIED"].Visible = fPresentationOptions.ByLot;
                gridView.Columns["IN_DRUG"].Visible = fPresentationOptions.ByLot;

                // The aggregate columns are shown only in per-drug mode, the reverse of the lot
                // columns above.
                gridView.Columns["ARMOR"].Visible = !fPresentationOptions.ByLot;
                gridView.Columns["PRICE_SAL_MIN"].Visible = !fPresentationOptions.ByLot;
                gridView.Columns["PRICE_SAL_MAX"].Visible = !fPresentationOptions.ByLot;

                // A column's position in this list becomes its VisibleIndex; GOODS_NAME goes to 0,
                // and INTERNAL_BARCODE sits at 16.
                List<String> lot_columns = new List<string>(new string[] {
                    "GOODS_NAME",
                    "GOODS_CODE",
                    "QUANTITY_REM" ,
                    "QUANTITY_RES",
                    "QUANTITY_IN_WAY",
                    "DATE_EXPORT",
                    "PRICE_SAL",
                    "PRICE_SUP",
                    "SERIES_NUMBER",
                    "BEST_BEFORE",
                    "REG_CERT_NAME",
                    "REG_CERT_DATE",
                    "PRODUCER_NAME",
                    "PRODUCER_COUNTRY",
                    "SCALING_RATIO",
                    "CONTRACTOR_SUPPLIER_NAME",
                    "INTERNAL_BARCODE",
                    "EXTERNAL_BARCODES",
                    "CONTRACTOR_REST_NAME",
                    "LOT_NAME",
                    "STORE_NAME",
                    "STORE_PLACE",
                    "IMPORTANT",
                    "REQUIRIED",
                    "IN_DRUG",
                    "GOOD_KIND",
                    "TRADEMARK_RUS",
                    "SUBSTANCE_NAME"
                });

                // The per-drug order: shared identification and quantity columns, then the
                // aggregates, then the pharmacy and classification columns.
                List<String> drug_columns = new List<string>(new string[] {
                    "GOODS_NAME",
                    "GOODS_CODE",
                    "QUANTITY_REM" ,
                    "QUANTITY_RES",
                    "QUANTITY_IN_WAY",
                    "ARMOR",
                    "PRICE_SAL_MIN",
                    "PRICE_SAL_MAX",
                    "CONTRACTOR_REST_NAME",
                    "GOOD_KIND",
                    "TRADEMARK_RUS",
                    "SUBSTANCE_NAME"
                });


                // Columns missing from the active list keep the visibility set above, so columns
                // hidden for the mode stay hidden.
                if (fPresentationOptions.ByLot)
                {
                    for (int i = 0; i < lot_columns.Count; i++)
                    {
                        gridView.Columns[lot_columns[i]].VisibleIndex = i;
                    }
                }
                else
                {
                    for (int i = 0; i < drug_columns.Count; i++)
                    {
                        gridView.Columns[drug_columns[i]].VisibleIndex = i;
                    }
                }

                // Tells the search control which mode is active.
                filterSearchControl.SetByLotMode(fPresentationOptions.ByLot);

                if (fPresentationOptions.ByLot)
                {
                    // In by-lot mode only one barcode column is visible. The chosen one takes
                    // position 16, the slot INTERNAL_BARCODE has in lot_columns, and the other
                    // gets -1, which hides it.
                    gridView.Columns["INTERNAL_BARCODE"].Visible = fPresentationOptions.UseInternalBarcode;
                    gridView.Columns["EXTERNAL_BARCODES"].Visible = !fPresentationOptions.UseInternalBarcode;
                    if (fPresentationOptions.UseInternalBarcode)
                    {
                        gridView.Columns["INTERNAL_BARCODE"].VisibleIndex = 16;
                        gridView.Columns["EXTERNAL_BARCODES"].VisibleIndex = -1;
                    }
                    else
                    {
                        gridView.Columns["INTERNAL_BARCODE"].VisibleIndex = -1;
                        gridView.Columns["EXTERNAL_BARCODES"].VisibleIndex = 16;
                    }
                }

                // In per-drug mode the producer, supplier, attribute and expiry-date filters are
                // disabled. These names must match the ones registered in Load.
                switchFilterHost1.SetEnabled("Производитель", fPresentationOptions.ByLot);
                switchFilterHost1.SetEnabled("Поставщики", fPresentationOptions.ByLot);
                switchFilterHost1.SetEnabled("Признаки", fPresentationOptions.ByLot);
                switchFilterHost1.SetEnabled("Срок годности", fPresentationOptions.ByLot);
                switchFilterHost1.Refresh();

                // Each assignment persists all settings, including the restore in Load and an OK
                // from the options dialog, and then reloads the grid data.
                SaveSettings();
                RefreshForm();
            }
        }

        private void gv_StartSorting(object sender, EventArgs e)
        {
            lock (lockObj)
            {
                GridView gridView = sender as GridView;
                // Takes a fresh copy of the view's SortInfo as it stands when the event fires,
                // which replaces the shared list for every instance.
                fSortOptions = new List<GridColumnSortInfo>();
                foreach (GridColumnSortInfo info in gridView.SortInfo)
                {
                    fSortOptions.Add(info);
                }
            }
        }

        public void ShowOptions()
        {
            FormOptions options = new FormOptions();
            options.Options = this.PresentationOptions;
            // Options are applied through the setter only when the dialog returns OK, which relays
            // out the grid and saves settings.
            if (options.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.PresentationOptions = options.Options;
            }
        }

        public void Reset()
        {
            // Clears both the free-text search and every registered filter.
            filterSearchControl.Reset();
            switchFilterHost1.Reset();
        }

        public void RefreshForm()
        {
            if (pluginForm != null)
            {
                // Does nothing before Initialize has supplied a host form.
                pluginForm.RefreshForm();
            }
        }

        #region IPluginComponent Members

        public Control Control
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// There are no design-time parameters to edit.
        /// </summary>
        public void EditParameters(MetaComponent metaComponent)
        {
        }

        private IPluginForm pluginForm;
        private MetaComponent metaComponent;

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            // The host and metadata stored here are needed by Load, SettingsFile, the
            // PresentationOptions setter and RefreshForm.
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;

            filterSearchControl.Initialize(pluginForm);

            Reset();
            // Starts in text search mode with no text. The false argument goes straight to the
            // search control.
            filterSearchControl.SetFilterText(SearchFilterType.Text, null, false);
        }

        public MetaComponent MetaComponent
        {
            get
            {
                return metaComponent;
            }
        }
        #endregion

        #region IDataSourceFilterValues Members

        /// <summary>
        /// Data refresh is left to the host form through RefreshForm.
        /// </summary>
        public void RefreshData()
        {
        }

        public bool UseMinDate
        {
            get
            {
                // This filter never asks for a minimum date.
                return false;
            }
        }

        public bool IsSubstring
        {
            get
            {
                // Reads through to the search control, and this value is what SaveSettings writes.
                return filterSearchControl.IsSubstring;
            }
        }

        public string FilterText
        {
            get
            {
                return filterSearchControl.FilterText;
            }
        }

        #endregion

        /// <summary>
        /// Normally returns two items, the combined WHERE condition and then the ByLot flag. With
        /// an invalid licence it returns only "1=0".
        /// </summary>
        public System.Collections.ArrayList GetValues(MetaFilter metaFilter)
        {
            System.Collections.ArrayList result = new System.Collections.ArrayList();
            if (fInvalidLicense)
            {
                result.Add("1=0");
                return result;
            }

            string search = filterSearchControl.GetFilter(this);
            string sfilter = switchFilterHost1.WhereSection;
            // Search "A" and filter "B" give "(A) AND (B)". An empty search yields the filter
            // alone, which may itself be empty, and an empty filter leaves the search unchanged.
            if (!String.IsNullOrEmpty(search))
            {
                if (!String.IsNullOrEmpty(sfilter))
                {
                    search = "(" + search + ") AND (" + sfilter + ")";
                }
            }
            else
            {
                search = sfilter;
            }

            result.Add(search);
            result.Add(this.PresentationOptions.ByLot);
            return result;
        }

        private void filterSearchControl_StockFilterRefreshEventHandler()
        {
            // A refresh request from the search control reloads the host form.
            this.RefreshForm();
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label6;
        private SearchControl filterSearchControl;
        private SwitchFilterHost switchFilterHost1;

        /// <summary>
        /// Disposes designer components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a caption label, the search control at the top and the filter host
        /// below it. It also wires the Load handler and the search control's refresh event.
        /// </summary>
        private void InitializeComponent()
        {
            this.label6 = new System.Windows.Forms.Label();
            this.filterSearchControl = new SearchControl();
            this.switchFilterHost1 = new SwitchFilterHost();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(39, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Поиск";
            // 
            // filterSearchControl
            // 
            this.filterSearchControl.IsSubstring = false;
            this.filterSearchControl.Location = new System.Drawing.Point(58, 6);
            this.filterSearchControl.Name = "filterSearchControl";
            this.filterSearchControl.Size = new System.Drawing.Size(538, 21);
            this.filterSearchControl.TabIndex = 8;
            this.filterSearchControl.StockFilterRefreshEventHandler += new StockFilterRefreshDelegate(this.filterSearchControl_StockFilterRefreshEventHandler);
            // 
            // switchFilterHost1
            // 
            this.switchFilterHost1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.switchFilterHost1.Location = new System.Drawing.Point(3, 33);
            this.switchFilterHost1.Name = "switchFilterHost1";
            this.switchFilterHost1.Size = new System.Drawing.Size(642, 239);
            this.switchFilterHost1.TabIndex = 9;
            // 
            // RestsFilter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.switchFilterHost1);
            this.Controls.Add(this.filterSearchControl);
            this.Controls.Add(this.label6);
            this.Name = "RestsFilter";
            this.Size = new System.Drawing.Size(650, 275);
            this.Load += new System.EventHandler(this.RestsFilter_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

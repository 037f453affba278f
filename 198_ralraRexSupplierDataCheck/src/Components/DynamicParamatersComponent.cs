/*
 * Shows the parameters of the check selected in the "Master" grid as rows of the "Parameters"
 * grid. Initialize finds both grids and subscribes to the Parameters grid's PageLoaded event. Each
 * load then reads MNEMOCODE and PARAMETERS from the focused master row, builds a parameter object,
 * and lets ParameterMapper create columns and fill a fresh DataTable. ParameterMapper handles
 * three shapes: a single decimal value, a single reference display text, or a list of scale models
 * whose grid layout comes from a metadata table editor and whose values are read by reflection.
 * Loaded editors and property lookups are cached inside the mapper for the component's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;

namespace ralraRex.SupplierDataCheck.Components
{
    public class DynamicParamatersComponent : UserControl, IPluginComponent
    {
        /// <summary>
        /// The mapper is created once so that its metadata and reflection caches carry over between
        /// row changes.
        /// </summary>
        private readonly ParameterMapper _parameterMapper;
        /// <summary>
        /// Both controllers are null until Initialize runs, and LoadParameters depends on them.
        /// </summary>
        private GridController _masterGridController;
        private GridController _paramsGridController;

        public DynamicParamatersComponent()
        {
            _parameterMapper = new ParameterMapper();
        }

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent { get; private set; }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing stops the controller, which can outlive this control, from calling
            // LoadParameters on a disposed component.
            if(disposing && _paramsGridController != null) { _paramsGridController.PageLoaded -= new EventHandler<PageLoadEventAgrs>(ParamsGridControllerOnPageLoaded); }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Each parameter type builds its own column set, so the old columns are removed and the
        /// previous DataTable is disposed before the reference is dropped.
        /// </summary>
        private void ClearGrid()
        {
            _paramsGridController.GridView.Columns.Clear();
            if (_paramsGridController.DataSource != null) { _paramsGridController.DataSource.Dispose(); }
            _paramsGridController.DataSource = null;
        }

        private void LoadParameters()
        {
            // EndUpdate sits in finally so that the early returns below still end the batch update
            // and repaint the view.
            _paramsGridController.GridView.BeginUpdate();
            try
            {
                // Clearing first means that a missing row, an empty code or an unsupported
                // parameter all leave an empty grid instead of stale data.
                ClearGrid();
                var masterCurrentRow = _masterGridController.FocusedRow();
                if (masterCurrentRow == null) { return; }

                // The 'as string' cast turns DBNull into null, so a row without a code returns
                // early.
                var code = masterCurrentRow["MNEMOCODE"] as string;
                var parameters = masterCurrentRow["PARAMETERS"] as string;
                if (string.IsNullOrEmpty(code)) { return; }

                var para = SUPPLIER_DATA_CHECK.CreateParameter(code, parameters);
                // Unsupported parameter types show nothing instead of throwing.
                if (!_parameterMapper.IsParameterSupported(para)) { return; }

                var table = new DataTable();

                // Columns must exist before FillDataTable runs, because it fills values by the
                // table's column count and column names.
                _parameterMapper.InitTableAndView(table, _paramsGridController.GridView, para);
                _parameterMapper.FillDataTable(table, para);

                _paramsGridController.DataSource = table;
            }
            finally
            {
                _paramsGridController.GridView.EndUpdate();
            }
        }

        private void ParamsGridControllerOnPageLoaded(object sender, PageLoadEventAgrs args) { LoadParameters(); }

        public void RefreshData()
        {
        }

        /// <summary>
        /// Throws when either grid is missing. It must run before the Parameters grid loads a page,
        /// because the handler uses both controllers.
        /// </summary>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            if(pluginForm == null) { throw new ArgumentNullException("pluginForm"); }
            if(metaComponent == null) { throw new ArgumentNullException("metaComponent"); }

            MetaComponent = metaComponent;

            _masterGridController = pluginForm.Grid("Master") as GridController;
            if(_masterGridController == null) { throw new InvalidOperationException("Не найден грид 'Master'"); }

            _paramsGridController = pluginForm.Grid("Parameters") as GridController;
            if(_paramsGridController == null) { throw new InvalidOperationException("Не найден грид 'Parameters'"); }
            _paramsGridController.PageLoaded += new EventHandler<PageLoadEventAgrs>(ParamsGridControllerOnPageLoaded);

            if(_paramsGridController.GridView == null) { throw new InvalidOperationException("_paramsGridController.GridView is null"); }
        }

        public void EditParameters(MetaComponent metaComponent) { }

        public bool UseMinDate { get { return false; } }
    }

    internal class ParameterMapper
    {
        /// <summary>
        /// Its keys decide which exact parameter types count as supported. The value is the
        /// metadata code used to load a table editor when the parameter is neither
        /// IDecimalValueEditor nor IReferenceEditor, so entries with a null code depend on one of
        /// those two paths.
        /// </summary>
        private readonly Dictionary<Type, string> _metaCodeMap;
        private readonly Dictionary<Type, MetaTableEditor> _metaEditorMap;
        /// <summary>
        /// Maps each table-editor parameter type to the model class whose public properties supply
        /// the row values. A type missing here fails in InitTableAndView with
        /// NotSupportedException.
        /// </summary>
        private readonly Dictionary<Type, Type> _modelMap;
        /// <summary>
        /// The key is "ModelTypeName.PropertyName". InitWithMetaData fills it and FillDataTable
        /// reads it, so InitTableAndView must run first for the same model type.
        /// </summary>
        private readonly Dictionary<string, System.Reflection.PropertyInfo> _propertyInfos = new Dictionary<string, System.Reflection.PropertyInfo>();

        public ParameterMapper()
        {
            _metaCodeMap = new Dictionary<Type, string>
            {
                {typeof(ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprParam), "SUPPLIER_DATA_CHECK_SUPPLIER_PRICE_SCALE"},
                {typeof(SupplierAdpriceOverMax4ImportantGoodsParameter), null},
                {typeof(GoodsKindAdpriceSchemaParameter), "SUPPLIER_DATA_CHECK_GOODS_KIND_SCALE"},
                {typeof(GoodsGroupAdpriceSchemaParameter), "SUPPLIER_DATA_CHECK_GOODS_GROUP_SCALE"},
                {typeof(CalcAccuracyParameter), null},
                {typeof(SumLimitParameter), null},
                {typeof(MinPercMarkupOfOutsideOrdersParameter), null},
                {typeof(RetailAdpriceOverMax4ImportantGoodsParameter), null}
            };
            _modelMap = new Dictionary<Type, Type>
            {
                {typeof(ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprParam), typeof(SupplierPriceScale)},
                {typeof(GoodsKindAdpriceSchemaParameter), typeof(GoodsKindAdpriceScale)},
                {typeof(GoodsGroupAdpriceSchemaParameter), typeof(GoodsGroupAdpriceScale)}
            };
            _metaEditorMap = new Dictionary<Type, MetaTableEditor>();
        }

        public bool IsParameterSupported(ISupplierDataCheckParameter parameter)
        {
            if(parameter == null) { throw new ArgumentNullException("parameter"); }

            Type paramType = parameter.GetType();
            // The lookup uses the exact runtime type, so a subclass of a listed type is not
            // supported.
            return _metaCodeMap.ContainsKey(paramType);
        }

        public string GetMetaCode(ISupplierDataCheckParameter parameter)
        {
            if(parameter == null) { throw new ArgumentNullException("parameter"); }

            // An unsupported type throws KeyNotFoundException, so callers check
            // IsParameterSupported first.
            return _metaCodeMap[parameter.GetType()];
        }

        public void InitTableAndView(DataTable table, DevExpress.XtraGrid.Views.Grid.GridView view, ISupplierDataCheckParameter parameter)
        {
            if(table == null) { throw new ArgumentNullException("table"); }
            if(parameter == null) { throw new ArgumentNullException("parameter"); }

            Type paramType = parameter.GetType();

            // The decimal-editor check runs before the reference check, so a parameter that
            // implements both gets the single decimal column.
            var decimalValueEditor = parameter as IDecimalValueEditor;
            if(decimalValueEditor != null)
            {
                const string c = "Value";
                table.Columns.Add(c, typeof(decimal));

                var col = new GridColumn
                          {
                              FieldName = c,
                              Visible = true,
                              MinWidth = 100,
                              Width = 200
                          };

                // The parameter's control is needed only for its caption and is disposed right
                // after it is read.
                using(var ctrl = parameter.Control) { col.Caption = ctrl.Caption; }

                // The spaces are literal group separators, so 1234567.5 is displayed as "1 234
                // 567.50".
                col.DisplayFormat.FormatString = "### ### ##0.00";
                col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;

                view.Columns.Add(col);
                return;
            }

            var refEditor = parameter as IReferenceEditor;
            if(refEditor != null)
            {
                const string c = "DisplayText";
                table.Columns.Add(c, typeof(string));

                var col = new GridColumn
                          {
                              FieldName = c,
                              Visible = true,
                              MinWidth = 100,
                              Width = 400
                          };

                using(var ctrl = parameter.Control) { col.Caption = ctrl.Caption; }

                view.Columns.Add(col);
                return;
            }


            MetaTableEditor tableEditor;
            // The table editor is loaded from the metadata store only once per parameter type and
            // is reused on later rows.
            if(!_metaEditorMap.TryGetValue(paramType, out tableEditor))
            {
                tableEditor = AppManager.MetaStoreBl.LoadByCode(_metaCodeMap[paramType], typeof(MetaTableEditor)) as MetaTableEditor;
                if(tableEditor == null) { throw new InvalidOperationException(string.Format("MetaTableEditor не найден для кода {0}", _metaCodeMap[paramType])); }
                _metaEditorMap.Add(paramType, tableEditor);
            }

            {
                Type modelType;
                if(!_modelMap.TryGetValue(paramType, out modelType)) { throw new NotSupportedException(string.Format("Не задан тип модели для параметра {0}", paramType)); }

                InitWithMetaData(table, view, tableEditor, modelType);
            }
        }

        private void InitWithMetaData(DataTable table, DevExpress.XtraGrid.Views.Grid.GridView view, MetaTableEditor tableEditor, Type modelType)
        {
            // Each metadata column adds one DataTable column, named and typed after the matching
            // model property, and one grid column bound by that property name. GetProperty matches
            // case-sensitively, so the column name equals PropertyName and FillDataTable can
            // rebuild the cache key from it.
            table.TableName = tableEditor.Mnemocode;

            foreach (MetaGeColumn mge in tableEditor.Columns)
            {
                var key = modelType.Name + "." + mge.PropertyName;
                System.Reflection.PropertyInfo pinfo;
                if(!_propertyInfos.TryGetValue(key, out pinfo))
                {
                    pinfo = modelType.GetProperty(mge.PropertyName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                    // A metadata column that has no public instance property on the model stops
                    // the whole load.
                    if(pinfo == null) { throw new InvalidOperationException(string.Format("Поле {0} не найдено в типе {1}", mge.PropertyName, modelType)); }
                    _propertyInfos.Add(key, pinfo);
                }

                table.Columns.Add(pinfo.Name, pinfo.PropertyType);

                // The column built from metadata is used only to read its cell format and is
                // disposed afterwards.
                using (var col = mge.GetColumn())
                {
                var gridCol = new GridColumn
                              {
                                  Caption = mge.Caption,
                                  FieldName = mge.PropertyName,
                                  Visible = mge.Visible,
                                  MinWidth = mge.MinWidth,
                                  Width = mge.Width
                              };

                // A non-empty cell format is treated as a numeric display format. An empty one
                // keeps the grid's default display.
                if (!string.IsNullOrEmpty(col.CellTemplate.Style.Format))
                {
                    gridCol.DisplayFormat.FormatString = col.CellTemplate.Style.Format;
                    gridCol.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                }

                view.Columns.Add(gridCol);
                }
            }
        }

        /// <summary>
        /// Rows follow the shape InitTableAndView chose: one row with one value for the decimal and
        /// reference editors, otherwise one row per model, with values in column order.
        /// </summary>
        public void FillDataTable(DataTable table, ISupplierDataCheckParameter parameter)
        {
            if(table == null) { throw new ArgumentNullException("table"); }
            if(parameter == null) { throw new ArgumentNullException("parameter"); }

            if(parameter is IDecimalValueEditor)
            {
                table.Rows.Add(new object[] {((IDecimalValueEditor)parameter).Value});
                return;
            }

            if(parameter is IReferenceEditor)
            {
                table.Rows.Add(new object[] {((IReferenceEditor)parameter).DisplayText});
                return;
            }

            // One buffer is reused for all rows. Rows.Add copies the values into a new row, and
            // the buffer is cleared before the next model.
            var rowValues = new object[table.Columns.Count];
            
            var modelType = _modelMap[parameter.GetType()];

            foreach (var model in GetModels(parameter))
            {
                for(var i = 0; i < table.Columns.Count; i++)
                {
                    var key = modelType.Name + "." + table.Columns[i].ColumnName;
                    // An empty index array reads an ordinary, non-indexed property. The key
                    // depends on the column name matching the cached property name.
                    rowValues[i] = _propertyInfos[key].GetValue(model, new object[0]);
                }

                table.Rows.Add(rowValues);


                for(var i = 0; i < rowValues.Length; i++) { rowValues[i] = null; }
            }
        }

        /// <summary>
        /// This must list the same parameter types as _modelMap. Any other type throws here.
        /// </summary>
        private System.Collections.IEnumerable GetModels(ISupplierDataCheckParameter parameter)
        {
            if(parameter is ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprParam)
            {
                return ((ProdPrGtReestrPrAndSupAdprFromReestrPrGtMaxSupAdprParam)parameter).Scales;
            }

            if(parameter is GoodsKindAdpriceSchemaParameter)
            {
                return ((GoodsKindAdpriceSchemaParameter)parameter).Scales;
            }

            if(parameter is GoodsGroupAdpriceSchemaParameter)
            {
                return ((GoodsGroupAdpriceSchemaParameter)parameter).Scales;
            }

            throw new InvalidOperationException(string.Format("Для параметра {0} не возвращаются модели", parameter.GetType()));
        }
    }
}

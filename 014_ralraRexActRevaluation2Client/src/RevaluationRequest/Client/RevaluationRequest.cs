/*
 * Grid actions for revaluation requests, plus a selector control for them. Each action decides in
 * IsEnabled whether it applies and does its work in Execute. Most actions build a
 * RevaluationRequestController over the grid and apply one operation to each selected row whose
 * DOC_STATE matches: SAVE rows can be deleted, processed or archived, DEL rows restored, PROC rows
 * unprocessed or turned into revaluations, and ARCHIVE rows unarchived. The ISG create action
 * works on the current row inside a transaction: a stored procedure creates acts, each act is
 * loaded, recalculated and saved, and retail price constraint errors are rewritten as a per-item
 * message. The selector asks for a request type first and picks the dictionary plugin from it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using ralraRex.ActRevaluation2.BusinessObjects;
using ralraRex.ActRevaluation2.Client.Validation;
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data;
using ralraRex.CommonEx.Base.ObjectController;
using ralraRex.Pricing.Compilation;
using System.Windows.Forms;

namespace ralraRex.ActRevaluation2.Client.RevaluationRequest.Client
{
    /// <summary>
    /// Opens the editor in CREATE mode with no source item, so IsEnabled returns true even when the
    /// grid has no current row.
    /// </summary>
    public class RevaluationRequestAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RevaluationRequestController(gridController);

            controller.Edit(null, EEditMode.CREATE);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }

    /// <summary>
    /// Unlike the bulk actions below, editing uses only the row passed in, not the grid selection.
    /// </summary>
    public class RevaluationRequestEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RevaluationRequestController(gridController);

            controller.Edit(new DataRowItem(gridController, row), EEditMode.EDIT);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Without a current row there is nothing to wrap in a DataRowItem, so the action is
            // disabled.
            return row != null;
        }
    }

    public class RevaluationRequestCopy : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RevaluationRequestController(gridController);

            // The current row is handed over as the source item, with COPY mode telling the
            // controller how to treat it.
            controller.Edit(new DataRowItem(gridController, row), EEditMode.COPY);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    public class RevaluationRequestDelete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RevaluationRequestController(gridController);

            // Works on the whole selection rather than the row argument. Rows not in SAVE state
            // are skipped silently, so a mixed selection deletes only its saved rows.
            foreach (var r in gridController.SelectedRows())
            {
                if (IsEnabled(r))
                {
                    controller.Delete(new DataRowItem(gridController, r));
                }
            }
        }

        /// <summary>
        /// This private static overload is distinguished from the interface method only by its
        /// parameter list; it tests a single row.
        /// </summary>
        private static bool IsEnabled(DataRow row)
        {
            return row != null &&
                   Utils.GetString(row, "DOC_STATE") == "SAVE";
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled when at least one selected row qualifies, so an empty selection disables the
            // action.
            return gridController.SelectedRows().Any(r => IsEnabled(r));
        }
    }

    public class RevaluationRequestRestore : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RevaluationRequestController(gridController);

            // Only rows in DEL state are restored; others in the selection are ignored.
            foreach (var r in gridController.SelectedRows())
            {
                if (IsEnabled(r))
                {
                    controller.Restore(new DataRowItem(gridController, r));
                }
            }
        }

        private static bool IsEnabled(DataRow row)
        {
            return row != null &&
                   Utils.GetString(row, "DOC_STATE") == "DEL";
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return gridController.SelectedRows().Any(r => IsEnabled(r));
        }
    }

    public class RevaluationRequestProc : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RevaluationRequestController(gridController);

            foreach (var r in gridController.SelectedRows())
            {
                if (IsEnabled(r))
                {
                    controller.Proc(new DataRowItem(gridController, r));
                }
            }

            // The RevaluationRequestNew timer is invoked once after the loop, not per row, and it
            // also fires when no selected row qualified.
            Timers.Instance.Invoke(Timers.RevaluationRequestNew);
        }

        private static bool IsEnabled(DataRow row)
        {
            return row != null &&
                   Utils.GetString(row, "DOC_STATE") == "SAVE";
        }
        
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return gridController.SelectedRows().Any(r => IsEnabled(r));
        }
    }

    public class RevaluationRequestUnProc : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RevaluationRequestController(gridController);

            foreach (var r in gridController.SelectedRows())
            {
                if (IsEnabled(r))
                {
                    controller.UnProc(new DataRowItem(gridController, r));
                }
            }

            Timers.Instance.Invoke(Timers.RevaluationRequestNew);
        }

        /// <summary>
        /// Unprocessing applies to PROC rows, the state the processing action leads from SAVE.
        /// </summary>
        private static bool IsEnabled(DataRow row)
        {
            return row != null &&
                   Utils.GetString(row, "DOC_STATE") == "PROC";
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return gridController.SelectedRows().Any(r => IsEnabled(r));
        }
    }

    public class RevaluationRequestCreateRevaluation : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RevaluationRequestController(gridController);

            foreach (var r in gridController.SelectedRows())
            {
                if (IsEnabled(r))
                {
                    // Each qualifying PROC row gets its own CreateRevaluation call; a failure on
                    // one row stops the loop and skips the timer call.
                    controller.CreateRevaluation(new DataRowItem(gridController, r));
                }
            }

            Timers.Instance.Invoke(Timers.RevaluationRequestNew);
        }

        private static bool IsEnabled(DataRow row)
        {
            return row != null &&
                   Utils.GetString(row, "DOC_STATE") == "PROC";
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return gridController.SelectedRows().Any(r => IsEnabled(r));
        }
    }

    /// <summary>
    /// Works on the single current row, not the selection, and does the work inline instead of
    /// through RevaluationRequestController.
    /// </summary>
    public class RevaluationIsgRequestCreateRevaluation : IPluginGridAction
    {
        /// <summary>
        /// Receives one column of the stored procedure result: the global id of each act the
        /// procedure created.
        /// </summary>
        private class RevaluationMade
        {
            [DataProperty("ID_ACT_REVALUATION2_GLOBAL")]
            public Guid IdGlobal { get; set; }
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            // The id is taken before the transaction so the same row can be refreshed after a
            // successful commit.
            var rowId = gridController.RowId(row);
            // AP_CODE is read only if the grid's table has that column; a missing column or a DB
            // null both give null, and that value is then written onto every created act.
            string supplierActCode = row.Table.Columns.Contains("AP_CODE") ? ( row.IsNull("AP_CODE") ? null : row["AP_CODE"].ToString() )  : null;
            using (var dataService = new CustomDataService())
            {
                // The connection is opened and the transaction begun before the procedure runs.
                // Commit comes only after every returned act has been recalculated and saved, and
                // any exception leads to Rollback.
                dataService.OpenConnection();
                dataService.BeginTransaction();
                // Declared outside the try so the catch block can inspect the act that was loaded
                // last.
                ACT_REVALUATION2 revaluation = null;
                try
                {
                    // The row id goes in as Int here, while the archive actions pass it as BigInt.
                    var idParameter = CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.Int, rowId);
                    var made =
                        (
                            CustomDataService.ExecStoredProc("USP_REVALUATION_ISG_REQUEST_CREATE_REVALUATION",
                                                             new[] { idParameter })
                                                             .AsCustomDataServiceReader<GenericCollectionDataLoader<RevaluationMade>
                                                              >().Collection);

                    var controller = new ActRevaluation2Controller(null);
                    foreach (var r in made)
                    {
                        // Each act is loaded by its global id in EDIT mode, so Save below writes
                        // it back as an existing act.
                        revaluation = (ACT_REVALUATION2)controller.Load(new DataRowItem(0, r.IdGlobal, null, null), EEditMode.EDIT);
                        // A fresh local per iteration keeps the lambda bound to this act;
                        // capturing revaluation itself would let the lambda see whichever act a
                        // later iteration assigned.
                        var forRevaluation = revaluation;
                        // The main calculator uses the act's own pricing model.
                        // LinkedPricingModels gets a factory that builds a calculator for another
                        // model id and initialises it with the same act.
                        var calculator =
                            new ActRevaluation2Calculator(revaluation.ID_PRICING_PRICING_MODEL,
                                                          new LinkedPricingModels(revaluation.ID_PRICING_PRICING_MODEL,
                                                                                  idModel =>
                                                                                      {
                                                                                          var linkedCalc =
                                                                                              new ActRevaluation2Calculator
                                                                                                  (idModel, null);
                                                                                          linkedCalc.Init(forRevaluation);
                                                                                          return linkedCalc;
                                                                                      }));
                        calculator.Init(revaluation);
                        // The calculator holds one current item, so PricingItem is set before each
                        // CalcAllEntries call. An act with no items is saved without any
                        // recalculation.
                        foreach (var item in revaluation.Items)
                        {
                            calculator.PricingItem = item;
                            calculator.CalcAllEntries();
                        }
                        // The supplier act code is assigned after the calculations and replaces
                        // whatever the loaded act held, including with null.
                        revaluation.AP_CODE = supplierActCode;
                        controller.Save(revaluation);
                    }
                    dataService.Commit();
                }
                catch (Exception exc)
                {
                    // A failing rollback is ignored so that the original exception is the one that
                    // propagates.
                    try
                    {
                        dataService.Rollback();
                    }
                    catch
                    {
                    }
                    // Only errors whose message names one of the retail price check constraints
                    // are rewritten; every other exception is rethrown as is.
                    if (exc.Message.Contains("CHK_ACT_REVALUATION2_ITEM$RETAIL_PRICE") ||
                        exc.Message.Contains("CHK_ACT_REVALUATION2_ITEM$RETAIL_PRICE_VAT"))
                    {
                        // If the constraint fires before the first act is loaded, revaluation is
                        // still null and the database error is rethrown unchanged.
                        if (revaluation != null)
                        {
                            // revaluation refers to the most recently loaded act, so only its
                            // items are checked, not those of acts saved earlier in the loop.
                            var itemsWithRetailPriceIncorrect = new List<string>();
                            var itemsWithRetailPriceWithVatIncorrect = new List<string>();
                            foreach (ACT_REVALUATION2_ITEM item in revaluation.Items)
                            {
                                // Each item is run through two validators, and a non-empty Message
                                // marks it. One item can land in both lists, for the price without
                                // VAT and the price with VAT.
                                string message =
                                    new InvalidRetailPriceValidationError(item)
                                        .Message;
                                if (!string.IsNullOrEmpty(message))
                                {
                                    // Each line gives the goods code, goods name and lot name,
                                    // stating that the retail price in the lot changed by a
                                    // document.
                                    itemsWithRetailPriceIncorrect.Add(
                                        string.Format("{0} {1}, розничная цена в партии изменилась по документу {2}.",
                                                      item.GOODS_CODE,
                                                      item.GOODS,
                                                      item.LOT_NAME));
                                    
                                }
                                message =
                                    new InvalidRetailPriceVatValidationError(item)
                                        .Message;
                                if (!string.IsNullOrEmpty(message))
                                {
                                    itemsWithRetailPriceWithVatIncorrect.Add(
                                        string
                                            .Format("{0} {1}, розничная цена в партии изменилась по документу {2}.",
                                                    item.GOODS_CODE,
                                                    item.GOODS,
                                                    item.LOT_NAME));
                                    
                                }
                            }
                            // Builds one section per non-empty list: a header, a blank line, then
                            // the item lines. A blank line separates the two sections. If neither
                            // validator flags an item, the text is empty.
                            var sb = new StringBuilder();
                            if (itemsWithRetailPriceIncorrect.Any())
                            {
                                sb.AppendLine("Для следующих строк документа указана неверная розничная цена:");
                                sb.AppendLine();
                                foreach (var s in itemsWithRetailPriceIncorrect)
                                {
                                    sb.AppendLine(s);
                                }
                                sb.AppendLine();
                            }
                            if (itemsWithRetailPriceWithVatIncorrect.Any())
                            {
                                sb.AppendLine("Для следующих строк документа указана неверная розничная цена с НДС:");
                                sb.AppendLine();
                                foreach (var s in itemsWithRetailPriceWithVatIncorrect)
                                {
                                    sb.AppendLine(s);
                                }
                            }
                            // The database exception is replaced by a plain Exception that carries
                            // the item-level text for the user.
                            throw new Exception(sb.ToString());
                        }
                        throw;
                    }
                    else
                    {
                        // A bare throw keeps the original exception and its stack trace.
                        throw;
                    }
                }
            }
            // Reached only when no exception escaped, so a failed run leaves the grid row as it
            // was.
            gridController.RefreshRow(rowId);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Judges only the current row passed in, matching Execute, which ignores the
            // selection.
            return row != null && Utils.GetString(row, "DOC_STATE") == "SAVE";
        }
    }

    /// <summary>
    /// Archives each selected SAVE row through a stored procedure and refreshes that row. Each call
    /// is made on its own, outside any transaction opened here, so rows handled before a failure
    /// stay archived.
    /// </summary>
    public class RevaluationIsgRequestArchive : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RevaluationRequestController(gridController);

            foreach (var r in gridController.SelectedRows())
            {
                if (IsEnabled(r))
                {
                    var id = gridController.RowId(r);
                    // Unlike the ISG create action, the id is passed as BigInt.
                    var idParameter = CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.BigInt, id);
                    CustomDataService.ExecStoredProc("USP_REVALUATION_ISG_REQUEST_ARCHIVE", new[]{idParameter}).AsNonQuery();
                    gridController.RefreshRow(id);
                }
            }
        }

        private static bool IsEnabled(DataRow row)
        {
            return row != null &&
                   Utils.GetString(row, "DOC_STATE") == "SAVE";
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return gridController.SelectedRows().Any(r => IsEnabled(r));
        }
    }

    /// <summary>
    /// Mirrors the archive action for rows in ARCHIVE state, with the unarchive procedure.
    /// </summary>
    public class RevaluationIsgRequestUnArchive : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new RevaluationRequestController(gridController);

            foreach (var r in gridController.SelectedRows())
            {
                if (IsEnabled(r))
                {
                    var id = gridController.RowId(r);
                    var idParameter = CustomDataService.CreateNullableSqlParameter("@id", SqlDbType.BigInt, id);
                    CustomDataService.ExecStoredProc("USP_REVALUATION_ISG_REQUEST_UNARCHIVE", new[]{idParameter}).AsNonQuery();
                    gridController.RefreshRow(id);
                }
            }
        }

        private static bool IsEnabled(DataRow row)
        {
            return row != null &&
                   Utils.GetString(row, "DOC_STATE") == "ARCHIVE";
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return gridController.SelectedRows().Any(r => IsEnabled(r));
        }
    }

    /// <summary>
    /// A dictionary selection control whose plugin depends on a request type that the user chooses
    /// before the dictionary opens.
    /// </summary>
    class RevaluationRequestSelect : MetaPluginDictionarySelectControl
    {
        private string _requestType;

        /// <summary>
        /// "ISG" selects the ISG request plugin; any other value, including null, falls back to the
        /// general request plugin.
        /// </summary>
        public override string PluginMnemocode
        {
            get
            {
                if (_requestType == "ISG")
                    return "REVALUATION_ISG_REQUEST";
                return "REVALUATION_REQUEST";
            }
        }

        public string RequestType
        {
            get { return _requestType; }
            set { _requestType = value; }
        }

        /// <summary>
        /// The type dialog comes before the base selection. Cancelling it returns without opening
        /// the dictionary and leaves the stored type unchanged.
        /// </summary>
        protected override void SelectEntity()
        {
            string requestType;
            if (!GetRequestType( out requestType ))
                return;
            _requestType = requestType;
            base.SelectEntity();
        }

        protected override bool OnBeforePluginShow()
        {
            // When the base class refuses to show the plugin, the type is reset so the next
            // selection starts with no stored type.
            var result = base.OnBeforePluginShow();
            if (!result)
            {
                _requestType = null;
            }
            return result;
        }

        public override void ClearData()
        {
            // Clearing the control also forgets the chosen type, so the mnemocode falls back to
            // the general plugin.
            _requestType = null;
            base.ClearData();
        }

        private bool GetRequestType(out string requestType)
        {
            requestType = null;
            // The form receives the current type. RequestType is read inside the using block,
            // before the form is disposed.
            using ( var selectRequestType = new RevaluationRequestTypeSelectForm( _requestType ))
            {
                // Any result other than OK counts as a cancel, and requestType stays null.
                if ( selectRequestType.ShowDialog() != DialogResult.OK )
                    return false;
                requestType = selectRequestType.RequestType;
            }
            return true;
        }
    }
}

/*
 * Provides the grid actions for the return-from-buyer list, and each execution builds its own
 * ActReturnFromBuyerController. Add, Edit and Copy open the editor in the matching mode. Delete,
 * Restore, Proc and UnProc change the document's state and are enabled by the row's DOCUMENT_STATE
 * column. Proc also runs a document export, and DetectDefect needs the label-printing license.
 * Most actions derive from InventorySessionLock and supply InnerExecute and InnerIsEnabled.
 * Delete, Restore and DetectDefect implement IPluginGridAction directly.
 */
using System;
using System.Data;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.BusinessObject;
using ralraRex.ActReturnBuyerPlugin.Client.NEW.Server;
using ralraRex.Contracts;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client.Contract;
using ralraRex.Controls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client;
using ralraRex.Dictionary.Client.Goods.Validation;
using ralraRex.Dictionary.Server;
using ralraRex.EDM.Actions;
using ralraRex.Kiz.Presentations;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using ralraRex.Gardelia;
using ralraRex.StockRobot;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.Models;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.CommonEx.Validation;

namespace ralraRex.ActReturnBuyerPlugin.Client.NEW.Client
{
    public class Add : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnFromBuyerController(gridController);
            // Passing no row makes the controller's Load use Guid.Empty, which produces a new act.
            controller.Edit(null, EEditMode.Create);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }

    public class Edit : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnFromBuyerController(gridController);
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            // Edit and Copy need a selected row, because the act is loaded by that row's guid.
            return row != null;
        }
    }

    public class Copy : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnFromBuyerController(gridController);
            // Copy mode makes Load ask the business logic for a copy of the selected act rather
            // than the act itself.
            controller.Edit(new DataRowItem(gridController, row), EEditMode.Copy);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }

    public class Delete : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnFromBuyerController(gridController);
            var di = new DataRowItem(gridController, row);
            controller.Delete(di);
            // After the controller's own grid refresh, the action also re-reads the affected row
            // by its guid.
            gridController.RefreshRow(di.Guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Only saved acts can be deleted, and Restore below accepts only rows in state "DEL".
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";
        }
    }

    public class Restore : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnFromBuyerController(gridController);
            var di = new DataRowItem(gridController, row);
            controller.Restore(di);
            gridController.RefreshRow(di.Guid);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "DEL";
        }
    }

    public class Proc : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnFromBuyerController(gridController);
            var di = new DataRowItem(gridController, row);
            controller.Proc(di);
            // Proc reports no outcome, so the export runs after it returns, with true passed,
            // whether or not validation let processing go through.
            new DocumentExportAction().Execute(gridController, row, true);
            gridController.RefreshRow(di.Guid);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "SAVE";
        }
    }

    public class UnProc : InventorySessionLock
    {
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnFromBuyerController(gridController);
            var di = new DataRowItem(gridController, row);
            controller.UnProc(di);
            gridController.RefreshRow(di.Guid);
        }

        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            // Unprocessing is offered only for processed acts whose EXTERNAL_STORE column yields
            // null.
            var idExtStore = Utils.GetString(row, "EXTERNAL_STORE");
            return row != null && Utils.GetString(row, "DOCUMENT_STATE") == "PROC" &&
                   idExtStore == null;
        }
    }

    public class DetectDefect : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new ActReturnFromBuyerController(gridController);
            var dri = new DataRowItem(gridController, row);
            controller.DetectDefect(dri);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The license is checked here to enable the action, and again inside the controller
            // before the defect check runs.
            return row != null && LicenseChecker.TryModuleLicensed(LicensedModules.LabelPrinting);
        }
    }
}

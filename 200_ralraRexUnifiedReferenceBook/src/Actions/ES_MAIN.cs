/*
 * Grid and module actions for the unified reference book. Some buttons are enabled only when the
 * module licence check passes, and others only when a grid and a current row are present. Each
 * Execute hands the work to the shared ES_BL.Instance business object, to a form, or to the goods
 * collapse controller. The two classes that check the licence inside Execute do so before any data
 * is touched.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.UnifiedReferenceBook.BusinessLogics;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse;
using ralraRex.UnifiedReferenceBook.Forms;

namespace ralraRex.UnifiedReferenceBook.Actions
{
    /// <summary>
    /// Usable both as a grid button and as a menu module, and both entry points run the same
    /// parameterless Execute.
    /// </summary>
    public class CreateGoodsClassifierByGoodsCode : IPluginGridAction, IPluginModule
    {
        #region IPluginGridAction Members

        /// <summary>
        /// Свойство возвращает состояние доступности кнопки
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            bool isLic = MetaData.LicenseChecker.TryModuleLicensed(MetaData.LicensedModules.UnifiedReferenceBook);
            return isLic;
        }

        /// <summary>
        /// Выполнение действия
        /// </summary>
        public void Execute(IGridController gridController, DataRow row)
        {
            // The grid and row are ignored, so the result is the same whichever row is current.
            Execute();    
        }

        /// <summary>
        /// Выполнение действия
        /// </summary>
        public void Execute()
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);
            // The business call does the classification and returns text for the user.
            string _Message = ES_BL.Instance.CreateGoodsClassifierByGoodsCode();
            // A null, empty or whitespace-only message means there is nothing to report, so no
            // dialog is shown.
            if (_Message == null || _Message.Trim() == "")
                return;
            System.Windows.Forms.MessageBox.Show(_Message, "Сообщение", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        #endregion
    }

    public class EsBindSupplier : IPluginGridAction
    {
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Needs both a grid and a current row, because Execute reads the row's grid GUID.
            return grid != null && row != null;
        }

        public void Execute(IGridController grid, DataRow row )
        {
            // Opens the CONTRACTOR view as a picker limited to one row, and the using block
            // disposes it however the dialog ends.
            using (var frm = AppManager.GetPluginView(@"CONTRACTOR"))
            {
                frm.SelectMode = ESelectMode.SingleRow;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Binds the picked contractor's row GUID to the current grid row's GUID, and
                    // only after the dialog returns OK. Refreshing afterwards shows the new
                    // binding.
                    ES_BL.Instance.EsSupplierBind(frm.Grid(0).RowGuid(), grid.RowGuid());
                    grid.PluginForm.RefreshForm();
                }
            }
        }
    }

    public class EsCreateGoods : IPluginGridAction
    {
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid != null && row != null;
        }

        public void Execute(IGridController grid, DataRow row)
        {
            // Only the current row's GUID_ES value is passed, wrapped in a one-element array, with
            // close set to true.
            ES_BL.Instance.CreateGoodsByEs(new[] { Utils.GetGuid(row["GUID_ES"]) }, close: true);
        }
    }

    public class EsCreateGoodsAll : IPluginGridAction
    {
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            return grid != null && row != null;
        }

        public void Execute(IGridController grid, DataRow row)
        {
            // The row is not used, because the parameterless overload is called for all records.
            ES_BL.Instance.CreateGoodsByEs();
        }
    }

    public class EsGoodsNotCollapseAction : IPluginGridAction
    {
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Если лицензия не действительна, то кнопка не активна
            return MetaData.LicenseChecker.TryModuleLicensed(MetaData.LicensedModules.UnifiedReferenceBook);
        }

        public void Execute(IGridController grid, DataRow row)
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);

            using (var f = new EsGoodsNotCollapseForm())
            {
                // The form is checked before it is shown. If it has no non-collapsible goods, the
                // user gets a message and the using block disposes the form without displaying it.
                if (!f.ExistsNotCollapse)
                {
                    MessageBox.Show("В договорах нет несворачиваемых товаров !", "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Information); return; 
                }
                f.ShowDialog();
            }
        }
    }

    public class EsCollapseManualAction : IPluginGridAction
    {
        public bool IsEnabled(IGridController grid, DataRow row)
        {
            // Если лицензия не действительна, то кнопка не активна
            return MetaData.LicenseChecker.TryModuleLicensed(MetaData.LicensedModules.UnifiedReferenceBook);
        }

        public void Execute(IGridController grid, DataRow row)
        {
            // The collapse work itself runs inside the controller's Run.
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);
            // Вызываем  форму ешки
            new EsGoodsCollapseController().Run();
        }
    }
}

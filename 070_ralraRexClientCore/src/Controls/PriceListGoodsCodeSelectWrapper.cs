/*
 * Wraps the PRICE_LIST_GOODS_CODE plugin view as a modal picker. The constructor looks up the view
 * and its filter component and throws if either is missing, so a caller can configure Filter
 * before calling Show. Show opens the dialog and, on a confirmed choice, builds SelectedObject
 * from the first grid's selected row.
 */
using ralraRex.Client.Core.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Client.Core.Controls
{
    public class PriceListGoodsCodeSelectWrapper : IDisposable
    {
        private PluginFormView form;
        private PriceListGoodsCodePluginComponent filter;
        private PRICE_LIST_GOODS_CODE selectedObject;

        public PluginFormView Form
        {
            get { return form; }
        }

        public PriceListGoodsCodePluginComponent Filter
        {
            get { return filter; }
        }

        public PRICE_LIST_GOODS_CODE SelectedObject
        {
            get { return selectedObject; }
        }

        public PriceListGoodsCodeSelectWrapper()
            : base()
        {
            form = ralraRex.MetaData.Client.AppManager.GetPluginView("PRICE_LIST_GOODS_CODE");
            if (form == null)
                throw new Exception("Не найден плагин PRICE_LIST_GOODS_CODE");
            // The as cast yields null when the found control is of another type, and that case
            // raises the same error as a missing control.
            filter = form.FindControl(typeof(PriceListGoodsCodePluginComponent)) as PriceListGoodsCodePluginComponent;
            if (filter == null)
                throw new Exception("Не найден компонент " + typeof(PriceListGoodsCodePluginComponent).Name);
        }

        public DialogResult Show()
        {
            return Show(ESelectMode.Single);
        }

        public DialogResult Show(ESelectMode mode)
        {
            form.SelectMode = mode;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ShowDialog();
            // SelectResult decides the outcome rather than the value returned by ShowDialog: true
            // maps to OK and false maps to Cancel.
            DialogResult result = form.SelectResult ? DialogResult.OK : DialogResult.Cancel;
            if (result == DialogResult.OK)
            {
                DataRow dataRow = form.Grid(0).SelectedRow();
                // SelectedObject is replaced only on OK, so after a cancel it keeps the object
                // from an earlier Show or stays null.
                selectedObject = new PRICE_LIST_GOODS_CODE(dataRow);
            }
            return result;
        }

        #region IDisposable Members

        /// <summary>
        /// The body is empty, so disposing releases neither the form nor the filter.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}

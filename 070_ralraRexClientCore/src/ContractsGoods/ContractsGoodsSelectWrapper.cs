/*
 * Opens the GOODS_FROM_CONTRACTS plugin form as a modal picker of goods, filtered by a contract id
 * and a name text. The constructor prepares the form and throws if the plugin, its filter control
 * or the contract id is missing. Show then runs the dialog and, on success, loads the goods record
 * of the grid's current row, which Goods returns.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Goods;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.ContractsGoods;

/// <summary>
///     Обертка для плагина выбора товаров из договора поставки
/// </summary>
internal class ContractsGoodsSelectWrapper : IDisposable
{
    private readonly GOODS_BL goods_bl = new();
    private PluginFormView pluginForm;
    private GoodsContractsFilter filter;
    private GOODS goods;

    public ContractsGoodsSelectWrapper(Guid contractsId, string name)
    {
        pluginForm = AppManager.GetPluginView("GOODS_FROM_CONTRACTS");
        if (pluginForm == null) throw new Exception("Не найден плагин GOODS_FROM_CONTRACTS");
        filter = pluginForm.FindControl(typeof(GoodsContractsFilter)) as GoodsContractsFilter;
        if (filter == null)
            throw new Exception("Плагин GOODS_FROM_CONTRACTS не содержит компонент GoodsContractsFilter");
        filter.Filter = name;
        if (contractsId == Guid.Empty)
            throw new Exception("Плагин GOODS_FROM_CONTRACTS не получил параметр ID_CONTRACTS_GLOBAL");
        var filterValues = new ArrayList();
        filterValues.Add(contractsId);
        // The contract id goes to the grid as a one-element list under the "FILTER" key.
        pluginForm.Grid().SetFilterValues("FILTER", filterValues);
    }

    public DialogResult Show()
    {
        return Show(ESelectMode.SingleSelect);
    }

    public DialogResult Show(ESelectMode selectMode)
    {
        pluginForm.SelectMode = selectMode;
        var dlgRez = pluginForm.ShowDialog();
        // The dialog's own return value is replaced; only SelectResult decides OK or Cancel.
        dlgRez = pluginForm.SelectResult ? DialogResult.OK : DialogResult.Cancel;
        if (dlgRez == DialogResult.OK) goods = goods_bl.Load(pluginForm.Grid().RowId()) as GOODS;
        return dlgRez;
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Null until a Show returns OK; a later cancelled Show keeps the earlier selection.
    /// </summary>
    public GOODS Goods => goods;
}

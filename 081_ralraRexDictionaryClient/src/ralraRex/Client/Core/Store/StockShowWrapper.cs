/*
 * Wraps the stock plugin form in single-select mode and exposes its stock filter control, so
 * callers can set the filter before showing the form. The constructor picks the form by the lot
 * flag and throws if no filter control is found. Show either brings an already open form forward
 * and refreshes it, or registers the form and shows it.
 */
using System;
using System.Linq;
using ralraRex.CommonEx.StockFilter.New;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Store
{
  /// <summary>
  /// Класс-обертка для вызова формы Товарные остатки. Используется в модуле Коррекция 2
  /// </summary>
  public  class StockShowWrapper
  {
    readonly PluginFormView _pluginForm;

    readonly UCStockFilter _stockFilter;

    /// <summary>
    /// Фильтр журнала Товарные остатки.
    /// </summary>
    public UCStockFilter StockFilter { get { return _stockFilter; } }
    
   public  StockShowWrapper(bool isByLot)
    {
      // A true isByLot chooses the STOCK2 view instead of STOCK.
      _pluginForm = AppManager.GetPluginView(isByLot ? "STOCK2" : "STOCK");
      _pluginForm.SelectMode = ESelectMode.SingleSelect;
      _stockFilter = _pluginForm != null ? _pluginForm.FindControl(typeof(UCStockFilter)) as UCStockFilter : null;

      // A missing filter throws, so StockFilter is never null once construction succeeds.
      if (_stockFilter==null)
      {
        throw new Exception("Не найден фильтр для журнала товарные остатки");
      }
    }

    /// <summary>
    /// Показать форму
    /// </summary>
    public void Show()
    {
      // A form already among the MDI children is activated and refreshed rather than registered
      // again.
      if (AppManager.GetMdiChildren().Contains(_pluginForm))
      {
        _pluginForm.Activate();
        _pluginForm.RefreshForm();
      }
      else
      {
        AppManager.RegisterForm(_pluginForm, "");
        _pluginForm.Show();
      }
    }
  }
}

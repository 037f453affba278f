/*
 * Dictionary picker for a goods series that loads the chosen series' id, best-before date and
 * number into a Series object. The caller sets IdGoods, and optionally IdSeries, before the picker
 * opens. OnBeforePluginShow passes these values to the first grid, and OnCancelValueChanging loads
 * the chosen row through Load.
 */
using ralraRex.CommonEx.Controls;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Client.AcceptInvoice
{
  public class SeriesSelectControl : MetaPluginDictionarySelectControl
  {
    private long _idGoods = 0;
    public long IdGoods
    {
      set { _idGoods = value; }
    }

    private long _idSeries = 0;
    public long IdSeries
    {
      set { _idSeries = value; }
    }

    public override string PluginMnemocode
    {
      get { return "SERIES"; }
    }

    public override bool ValueIsEmpty
    {
      // Returns false whatever is selected.
      get { return false; }
    }

    const string _query = "SELECT ID_SERIES, BEST_BEFORE, SERIES_NUMBER FROM SERIES WHERE ID_SERIES = @ID_SERIES";
    private Series _series = null;

    public Series Series
    {
      get { return _series; }
    }
    
    protected override bool OnCancelValueChanging(DataRowItem value)
    {
      var series = _series;
      // The new Series is loaded before the base call and put back to the previous one if the base
      // reports the change as cancelled, so Series follows only accepted values.
      _series = Load(value);
      bool result = base.OnCancelValueChanging(value);
      if (result)
        _series = series;
      return result;
    }

    protected override bool OnBeforePluginShow()
    {
      // With no goods id the picker grid is not set up and the base is not called.
      if (_idGoods == 0)
        return false;
      var plugin = PluginForm;
      ((Form)plugin).StartPosition = FormStartPosition.CenterScreen;
      plugin.GridControllers[0].SetParameterValue("@id_goods", _idGoods);
      plugin.GridControllers[0].SetFocusedRow(_idSeries);

      return base.OnBeforePluginShow();
    }

    private Series Load(DataRowItem value)
    {
      // A null value or an Id of 0 means no series.
      if ((value == null) || (value.Id == 0))
        return null;

      var loader = CustomDataService.ExecText(_query,
                      CustomDataService.CreateSqlParameter("@ID_SERIES", SqlDbType.BigInt, value.Id)).
                      AsCustomDataServiceReader<GenericCollectionDataLoader<Series>>();

      // Zero rows or more than one row both give null.
      if (loader.Collection.Count != 1)
        return null;

      return loader.Collection[0];
    }
  }

  public class Series
  {
    [DataProperty]
    public long ID_SERIES { get; set; }
    [DataProperty]
    public DateTime BEST_BEFORE { get; set; }
    [DataProperty]
    public string SERIES_NUMBER { get; set; }
  }
}

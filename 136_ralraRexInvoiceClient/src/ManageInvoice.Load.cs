/*
 * Wraps a DataRow to read and edit its GTD number, read its lot id, and tell whether GTD differs
 * from the row's original version.
 */
using System;
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
internal class GtdObj
{
  private const string _gtdFieldname = "GTD";
  private const string _idLotGlobalFieldname = "ID_LOT_GLOBAL";
  private DataRow _src;
  public GtdObj(DataRow src)
  {
    // Rows without a GTD column are rejected with an ArgumentNullException that carries the column
    // name.
    if (!src.Table.Columns.Contains(_gtdFieldname))
    {
      throw new ArgumentNullException(_gtdFieldname);
    }

    _src = src;
  }

  public string Number
  {
    get
    {
      return _src[_gtdFieldname].ToString();
    }

    set
    {
      _src[_gtdFieldname] = value;
    }
  }

  public Guid IdLotGlobal
  {
    get
    {
      return Utils.GetGuid(_src, _idLotGlobalFieldname);
    }
  }

  public bool IsDirty
  {
    get
    {
      // Compares the two values with Equals, so DBNull in both versions counts as unchanged.
      return !_src[_gtdFieldname, DataRowVersion.Original].Equals(_src[_gtdFieldname]);
    }
  }

  public void RejectChanges()
  {
    // Acts on the whole row, not only on GTD.
    _src.RejectChanges();
  }

  public void AcceptChanges()
  {
    _src.AcceptChanges();
  }
}
}

/*
 * Plain data holder for one store and goods pair with minimum, maximum and remaining quantities.
 * Every setter stores its value as given, with no range checks, so the relationship between
 * QTY_MIN and QTY_MAX is not enforced here.
 */
using System;

namespace ralraRex.Movement.BusinessObjects
{
  public class Matrix
  {
    private Int64 idStore;
    private Int64 idGoods;
    private Decimal qty_min;
    private Decimal qty_max;
    private Decimal qty_rem;
    
    public Decimal QTY_REM
    {
      get {return qty_rem;}
      set {qty_rem = value;}
    }

    public Int64 ID_STORE
    {
      get { return idStore; }
      set { idStore = value; }
    }
    
    public Int64 ID_GOODS
    {
      get { return idGoods; }
      set { idGoods = value; }
    }

    public Decimal QTY_MIN
    {
      get { return qty_min; }
      set { qty_min = value; }
    }

    public Decimal QTY_MAX
    {
      get{ return qty_max; }
      set{ qty_max = value; }
    }

    public Matrix()
    { }
  }
}

/*
 * Links an internet order to a discount program through three Guids plus a display name. ToXml
 * always writes all three ids, Guid.Empty included, but never the name. Equals and GetHashCode use
 * the same three ids and ignore NAME, so entries differing only in name compare equal and hash
 * alike. Clone is a field-by-field copy.
 */
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;
using System;
using System.Xml;

namespace ralraRex.InternetOrder.BusinessObjects
{
  public class INTERNET_ORDER_DP_ITEM: ITableEditorItem
  {
    private Guid id_internet_order_dp_item_global;
    private Guid id_internet_order_global;
    private Guid id_discount2_program_global;
    private String name;

    /// <summary>
    /// Преобразование объекта к типу XmlNode
    /// </summary>
    /// <param name="root">node, являющийся родительским для добавляемого узла</param>
    public void ToXml(XmlNode root)
    {
      Utils.AddNode(root, "ID_INTERNET_ORDER_DP_ITEM_GLOBAL", ID_INTERNET_ORDER_DP_ITEM_GLOBAL);
      Utils.AddNode(root, "ID_INTERNET_ORDER_GLOBAL", ID_INTERNET_ORDER_GLOBAL);
      Utils.AddNode(root, "ID_DISCOUNT2_PROGRAM_GLOBAL", ID_DISCOUNT2_PROGRAM_GLOBAL);
    }

    public Guid ID_INTERNET_ORDER_DP_ITEM_GLOBAL
    {
      get { return id_internet_order_dp_item_global; }
      set { id_internet_order_dp_item_global = value; }
    }

    public Guid ID_INTERNET_ORDER_GLOBAL
    {
      get { return id_internet_order_global; }
      set { id_internet_order_global = value; }
    }

    public Guid ID_DISCOUNT2_PROGRAM_GLOBAL
    {
      get { return id_discount2_program_global; }
      set { id_discount2_program_global = value; }
    }

    public String NAME
    {
      get { return name; }
      set { name = value; }
    }

    /// <summary>
    /// The fields are Guids and an immutable string, so this shallow copy shares nothing mutable
    /// with the source.
    /// </summary>
    public object Clone()
    {
      return MemberwiseClone();
    }

    public override bool Equals(object obj)
    {
      if (obj == null) return false;
      if (ReferenceEquals(this, obj)) return true;

      INTERNET_ORDER_DP_ITEM item = obj as INTERNET_ORDER_DP_ITEM;
      if (item == null) return false;

      return
        this.ID_INTERNET_ORDER_DP_ITEM_GLOBAL == item.ID_INTERNET_ORDER_DP_ITEM_GLOBAL &&
        this.ID_INTERNET_ORDER_GLOBAL == item.ID_INTERNET_ORDER_GLOBAL &&
        this.ID_DISCOUNT2_PROGRAM_GLOBAL == item.ID_DISCOUNT2_PROGRAM_GLOBAL;
    }

    /// <summary>
    /// Hash comes from the same three ids that Equals compares, so equal entries hash alike.
    /// </summary>
    public override int GetHashCode()
    {
      // unchecked lets the multiply-add wrap on overflow instead of throwing; starting from 17,
      // each id is folded in as hash * 31 plus that id's hash, so the first step gives 527 plus
      // the first id's hash.
      unchecked
      {
        int hash = 17;
        hash = hash * 31 + ID_INTERNET_ORDER_DP_ITEM_GLOBAL.GetHashCode();
        hash = hash * 31 + ID_INTERNET_ORDER_GLOBAL.GetHashCode();
        hash = hash * 31 + ID_DISCOUNT2_PROGRAM_GLOBAL.GetHashCode();
        return hash;
      }
    }
  }
}

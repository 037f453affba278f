/*
 * Holds a goods record with a validity period, tests whether a date falls inside it, and writes
 * its four values to XML.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Movement.BusinessObjects
{
  public class GOODS_UNKIZ_AGREED
  {
    public Guid ID_GOODS_GLOBAL { get; set; }

    public long ID_GOODS { get; set; }

    public DateTime DATE_FROM { get; set; }

    public DateTime DATE_TO { get; set; }
    
    /// <summary>
    /// Both bounds are inclusive, and a null argument makes both lifted comparisons false, so the
    /// result is false.
    /// </summary>
    public bool DateInRange(DateTime? dateTime)
    {
      return DATE_FROM <= dateTime && dateTime <= DATE_TO;
    }

    public void ToXml(XmlDocument doc, XmlNode root)
    {
      Utils.AddNode(root, "ID_GOODS_GLOBAL", ID_GOODS_GLOBAL);
      Utils.AddNode(root, "ID_GOODS", ID_GOODS);
      Utils.AddNode(root, "DATE_FROM", DATE_FROM);
      Utils.AddNode(root, "DATE_TO", DATE_TO);
    }
  }
}

/*
 * Gives each matching flag a label, a colour and a sort order. GetValues returns the enum values
 * sorted by that order, and the check box uses it to place its stripes. TryParse and Format
 * convert nullable flags to and from comma-separated names. They keep null (an empty string) apart
 * from zero (the caller's emptyValue).
 */
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System;

namespace ralraRex.Invoice.Client.DigitalInvoicesImport
{
  public class AlternateConcursionFlagDescription
  {
    private readonly Color _color;
    private readonly string _description;

    private readonly AlternateConcursionFlags _flag;
    private readonly int _order;

    /// <summary>
    /// Throws ArgumentOutOfRangeException for any flag the switches do not list, including combined
    /// values.
    /// </summary>
    public AlternateConcursionFlagDescription(AlternateConcursionFlags flag)
    {
      _flag = flag;
      _description = GetDescription(_flag);
      _color = GetColor(_flag);
      _order = GetOrder(_flag);
    }
    public string Description
    {
      get { return _description; }
    }
    public AlternateConcursionFlags Flag
    {
      get { return _flag; }
    }
    public Color Color
    {
      get { return _color; }
    }

    /// <summary>
    /// Barcode sorts first, then code, name and percent. Any value not returned here makes GetOrder
    /// throw.
    /// </summary>
    private static int GetOrder(AlternateConcursionFlags flag)
    {
      switch (flag)
      {
        case AlternateConcursionFlags.ByCode: return 1;
        case AlternateConcursionFlags.ByName: return 2;
        case AlternateConcursionFlags.ByPercent: return 3;
        case AlternateConcursionFlags.ByCode | AlternateConcursionFlags.ByName: break;
        case AlternateConcursionFlags.ByBarcode: return 0;
      }
      throw new ArgumentOutOfRangeException("flag");
    }
    public static Color GetColor(AlternateConcursionFlags flag)
    {
      switch (flag)
      {
        case AlternateConcursionFlags.ByCode: return Color.FromArgb(192, 255, 192);
        case AlternateConcursionFlags.ByName: return Color.Orange;
        case AlternateConcursionFlags.ByPercent: return Color.LightGray;
        case AlternateConcursionFlags.ByBarcode: return Color.Yellow;
      }
      throw new ArgumentOutOfRangeException("flags");
    }
    public static string GetDescription(AlternateConcursionFlags flag)
    {
      switch (flag)
      {
        case AlternateConcursionFlags.ByCode: return "По коду";
        case AlternateConcursionFlags.ByName: return "По наименованию";
        case AlternateConcursionFlags.ByPercent: return "По проценту соответствия";
        case AlternateConcursionFlags.ByBarcode: return "По ШК";
      }
      throw new ArgumentOutOfRangeException("flags");
    }

    private static int Compare(AlternateConcursionFlags x, AlternateConcursionFlags y)
    {
      return GetOrder(x).CompareTo(GetOrder(y));
    }
    public static Array GetValues()
    {
      AlternateConcursionFlags[] values = Enum.GetValues(typeof(AlternateConcursionFlags)).Cast<AlternateConcursionFlags>().ToArray();
      // Sorting calls GetOrder for the values it compares, so each enum value needs an order here
      // or the sort throws.
      Array.Sort(values, Compare);

      return values;
    }

    /// <summary>
    /// Null or empty text gives true with a null result. Text equal to emptyValue gives zero.
    /// Otherwise each comma-separated part is parsed case-insensitively and ORed in, so
    /// "ByCode,byname" gives ByCode|ByName.
    /// </summary>
    public static bool TryParse(string value, string emptyValue, out AlternateConcursionFlags? result)
    {
      result = null;
      if (string.IsNullOrEmpty(value))
      {
        return true;
      }

      if (value == emptyValue)
      {
        result = 0;
        return true;
      }

      string[] stringValues = value.Split(',');
      result = 0;

      AlternateConcursionFlags currentValue;
      foreach (string stringValue in stringValues)
      {
        if (!Enum.TryParse(stringValue, true, out currentValue))
        {
          // The result keeps the flags parsed before the bad part. For example, "ByCode,Foo"
          // returns false with ByCode.
          return false;
        }
        result = result == 0
          ? currentValue
          : result | currentValue;
      }
      return true;
    }
    /// <summary>
    /// Null gives an empty string and zero gives emptyValue. Otherwise the output lists the name of
    /// each enum value whose bits are all set, in Enum.GetValues order rather than GetOrder order.
    /// </summary>
    public static string Format(AlternateConcursionFlags? value, string emptyValue)
    {
      if (!value.HasValue)
      {
        return string.Empty;
      }
      if (value != null && value.Value == 0)
      {
        return emptyValue;
      }
      Array values = Enum.GetValues(typeof(AlternateConcursionFlags));
      List<string> stringValues = new List<string>();
      foreach (AlternateConcursionFlags flag in values)
      {
        if (value.Value.HasFlag(flag))
        {
          stringValues.Add(flag.ToString());
        }
      }
      return string.Join(",", stringValues);
    }
  }
}

/*
 * Defines the discount program used for internet orders: the constructor sets its id to the static
 * ID, its NAME and DISABLE_PRINT_DISCOUNT_TEXT, and starts an empty DiscountInfo map keyed by
 * Guid.
 */
using ralraRex.Discount2.BusinessObjects;
using ralraRex.InternetOrder.BusinessObjects;
using System;
using System.Collections.Generic;

namespace ralraRex.ARMBusinessLogic
{
  public class InternetOrderDiscountProgram : DISCOUNT2_PROGRAM
  {
    public readonly static Guid ID = new Guid("A6B1FADD-C191-46F2-A2F3-AAB8E29311D0");

    /// <summary>
    /// The private setter keeps callers from replacing the map, though they can still add and
    /// remove entries.
    /// </summary>
    public Dictionary<Guid, LotInternetOrderDiscount> DiscountInfo { get; private set; }

    public override string ToString()
    {
      // N2 formats DISCOUNT_VALUE with two decimals in the current culture, so 5 prints as 5.00
      // there.
      return string.Format("{0} Скидка: {1}", NAME, DISCOUNT_VALUE.ToString("N2"));
    }


    public InternetOrderDiscountProgram()
    {
      DiscountInfo = new Dictionary<Guid, LotInternetOrderDiscount>();
      ID_DISCOUNT2_PROGRAM_GLOBAL = ID;
      NAME = "Интернет заказ";
      DISABLE_PRINT_DISCOUNT_TEXT = true;
    }
  }
}

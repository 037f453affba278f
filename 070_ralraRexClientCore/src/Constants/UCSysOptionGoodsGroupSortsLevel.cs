using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Cache;
using ralraRex.CommonEx;

namespace ralraRex.Client.Core.Constants
{
  /// <summary>
  /// Контрол для редактирования значения SYS_OPTION "Сортировки данных справочников по уровням Товары/Замены/Партии/Рекомендации"
  /// </summary>
  public partial class UCSysOptionGoodsGroupSortsLevel : UserControl, ISysOptionEditor
  {
    /// <summary>
    /// Сортировка для Товаров
    /// </summary>
    UCSysOptionGoodsGroupSortLevel gSort;
    /// <summary>
    /// Сортировка для Замен
    /// </summary>
    UCSysOptionGoodsGroupSortLevel rSort;
    /// <summary>
    /// Сортировка для Партий
    /// </summary>
    UCSysOptionGoodsGroupSortLevel lSort;
    /// <summary>
    /// Сортировка для Рекомендаций
    /// </summary>
    UCSysOptionGoodsGroupSortLevel recSort;

    /// <summary>
    /// Set by Control2Object and read by ValidateValues.
    /// </summary>
    List<ralraRex.MetaData.Cache.SysOptionGoodsGroupSortLevel> sortList;

    public UCSysOptionGoodsGroupSortsLevel()
    {
      InitializeComponent();

      // Each editor is built for its own sort type and placed on the matching tab.
      gSort = new UCSysOptionGoodsGroupSortLevel(EGoodsGroupSortType.Goods);
      tpGoods.Controls.Add(gSort);

      rSort = new UCSysOptionGoodsGroupSortLevel(EGoodsGroupSortType.Replacements);
      tpReplacements.Controls.Add(rSort);

      lSort = new UCSysOptionGoodsGroupSortLevel(EGoodsGroupSortType.Lots);
      tpLots.Controls.Add(lSort);

      recSort = new UCSysOptionGoodsGroupSortLevel(EGoodsGroupSortType.Recs);
      tpRecs.Controls.Add(recSort);

    }


    #region ISysOptionEditor Members
    public void Object2Control(SYS_OPTION item)
    {
      var list = SysOption.Deserialize<List<SysOptionGoodsGroupSortLevel>>(item.VALUE);

      // Сортировка для Товаров
      var gSortList = list.Where(s => s.SortType == (int) EGoodsGroupSortType.Goods);
      // A tab with no entries in the stored value is left as it was rather than cleared.
      if (gSortList.Any())
      {
        gSort.Object2Control(gSortList.ToList());
      } // if SortLevel


      // Сортировка для Замен
      var rSortList = list.Where(s => s.SortType == (int) EGoodsGroupSortType.Replacements);
      if (rSortList.Any())
      {
        rSort.Object2Control(rSortList.ToList());
      } // if SortLevel

      // Сортировка для Партий
      var lSortList = list.Where(s => s.SortType == (int) EGoodsGroupSortType.Lots);
      if (lSortList.Any())
      {
        lSort.Object2Control(lSortList.ToList());
      } // if SortLevel

      var recSortList = list.Where(x => x.SortType == (int) EGoodsGroupSortType.Recs);
      if (recSortList.Any())
      {
        recSort.Object2Control(recSortList.ToList());
      } // if recs
    } // Object2Control

    public void Control2Object(SYS_OPTION item)
    {
      // A new list on each call keeps entries from an earlier save out of the value. The tabs then
      // fill this one list in the order goods, replacements, lots, recommendations.
      sortList = new List<SysOptionGoodsGroupSortLevel>();
      gSort.Control2Object(sortList);
      rSort.Control2Object(sortList);
      lSort.Control2Object(sortList);
      recSort.Control2Object(sortList);

      item.VALUE  = SysOption.Serialize(sortList);
    } // Control2Object

    public UserControl Control
    {
      get { return this; }
    }

      #endregion

    /// <summary>
    /// Returns the error instead of throwing it; null means the value may be saved. It reads
    /// sortList, which only Control2Object assigns, so Control2Object must run first or the Where
    /// calls get a null source and throw.
    /// </summary>
    public Exception ValidateValues()
    {
      bool duplicateGoods = false;
      bool duplicateReplacements = false;
      bool duplicateLots = false;
      bool duplicateRecs = false;

      // Проверим выправильность заполнения для Товаров
      var gSortList = sortList.Where(s => s.SortType == 1);
      // Проверим, что в свойстве Уровни исключены значения, используемые для разных сортировок
      if (gSortList.Any())
      {
        // Only sorts with Use set count, so an inactive sort may share a level with an active one.
        // For example, two active entries at Level 2 make a duplicate, but one active and one
        // inactive at Level 2 do not.
        duplicateGoods = gSortList.Where(g => g.Use)
                           .GroupBy(g => g.Level).Where(g => g.Count() > 1).Any();
      } // if gSortList.Any()

      // Проверим выправильность заполнения для Замен
      var rSortList = sortList.Where(s => s.SortType == 2);
      // Проверим, что в свойстве Уровни исключены значения, используемые для разных сортировок
      if (rSortList.Any())
      {
        duplicateReplacements = rSortList.Where(g => g.Use)
                                  .GroupBy(g => g.Level).Where(g => g.Count() > 1).Any();
      } // if rSortList.Any()

      var lSortList = sortList.Where(s => s.SortType == 3);
      // Проверим, что в свойстве Уровни исключены значения, используемые для разных сортировок
      if (lSortList.Any())
      {
        duplicateLots = lSortList.Where(g => g.Use)
                          .GroupBy(g => g.Level).Where(g => g.Count() > 1).Any();
      } // if lSortList.Any()

      var recSortList = sortList.Where(s => s.SortType == 4);
      // check recs
      if (recSortList.Any())
      {
        duplicateRecs = recSortList.Where(g => g.Use).GroupBy(g => g.Level).Where(g => g.Count() > 1).Any();

      } // if recs

      // Если были ошибки заполнения, выведем сообщение
      if (duplicateGoods || duplicateReplacements || duplicateLots || duplicateRecs)
      {
        // All four tabs are checked before the message is built, so it names every tab with a
        // duplicate, not just the first.
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("Невозможно сохранить изменения.");
        if (duplicateGoods)
          sb.AppendLine("Во вкладке \"Товары\" заданы одинаковые уровни сортировки");
        // if duplicateGoods

        if (duplicateReplacements)
          sb.AppendLine("Во вкладке \"Замены\" заданы одинаковые уровни сортировки");
        // if duplicateReplacements

        if (duplicateLots)
          sb.AppendLine("Во вкладке \"Партии\" заданы одинаковые уровни сортировки");
        // if duplicateLots

        if (duplicateRecs)
          sb.AppendLine("Во вкладке \"Рекомендации\" заданы одинаковые уровни сортировки");
        // if duplicateRecs
        return new Exception(sb.ToString());
      } // if duplicateGoods|| duplicateReplacements

      return null;
    }

  }
}

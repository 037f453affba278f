using ralraRex.Inventory.Client.InventoryVed.New.BusinessObject;

namespace ralraRex.Inventory.Client.InventoryVed.New.Client
{
    /// <summary>
    /// Пересчёт цен и сумм строки ведомости после правки поля entryName значением value
    /// (AddItemsHelperInventoryVed.CalculateItemEx); строка формы строки передаёт его в Init.
    /// </summary>
    public delegate void CalculateInventoryVedItemHandler(INVENTORY_VED_ITEM item, string entryName, decimal value, bool hasAdprice, bool hasRetailPrice);
}

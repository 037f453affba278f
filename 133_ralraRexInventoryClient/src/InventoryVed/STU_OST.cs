using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.InventoryVed
{
    /// <summary>
    /// Строка, которую читает STU_OST_BL.LoadStu (USP_STU_OST_LOAD2): запись остатка по её ключу.
    /// Другие столбцы процедуры никто не читает, поэтому здесь только ключ.
    /// </summary>
    public class STU_OST
    {
        [TableKeyField]
        public long ID_STU_OST { get; set; }
    }
}

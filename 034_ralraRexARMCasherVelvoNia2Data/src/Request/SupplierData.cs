/*
 * Groups a supplier phone and name; the class key 1224 matches the SupplierData property on
 * ArmReceiptItem that nests it.
 */
using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    [Serializable]
    [XmlExraData("1224", DataType.Struct)]
    public class SupplierData
    {
        [XmlExraData("1171", DataType.String)]
        public string SupplierPhone { get; set; }

        [XmlExraData("1225", DataType.String)]
        public string SupplierName { get; set; }
    }
}

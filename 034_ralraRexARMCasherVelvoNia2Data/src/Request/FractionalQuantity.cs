using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Дробное количество маркированного товара (структура 1291): числитель и знаменатель.
    /// </summary>
    [Serializable]
    public class FractionalQuantity
    {
        [XmlExraData("1293", DataType.Uint)]
        public int Nominator { get; set; }

        [XmlExraData("1294", DataType.Uint)]
        public int Denominator { get; set; }
    }
}

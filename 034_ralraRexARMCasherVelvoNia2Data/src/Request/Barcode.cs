using System;
using ralraRex.ARMCasher.EvleRia.Data.DataConverter;

namespace ralraRex.ARMCasher.VelvoNia._2.Data.Request
{
    /// <summary>
    /// Код товара (структура 1163): заполняется одно из полей — код маркировки (GS1.M) или код
    /// товара по его штрихкоду (1300 — нераспознанный, 1301 — EAN-8, 1302 — EAN-13/ITF-14).
    /// Незаполненные поля пишутся пустыми.
    /// </summary>
    [Serializable]
    public class Barcode
    {
        [XmlExraData("1305", DataType.String)]
        public string Code { get; set; }

        [XmlExraData("1300", DataType.String)]
        public string Code_1300 { get; set; }

        [XmlExraData("1301", DataType.String)]
        public string Code_1301 { get; set; }

        [XmlExraData("1302", DataType.String)]
        public string Code_1302 { get; set; }
    }
}

using System;

namespace ralraRex.Discount2.BusinessObjects
{
    /// <summary>
    /// Программа дисконтирования, применяемая к чеку (с введённым штрихкодом, если он нужен).
    /// </summary>
    public class DISCOUNT_PROGRAM_ITEM
    {
        public Guid ID_DISCOUNT2_PROGRAM_GLOBAL { get; set; }

        public string BARCODE_ENTERED { get; set; }

        public DISCOUNT_PROGRAM_ITEM()
        {
        }

        public DISCOUNT_PROGRAM_ITEM(Guid idDiscount2ProgramGlobal, string barcodeEntered)
        {
            ID_DISCOUNT2_PROGRAM_GLOBAL = idDiscount2ProgramGlobal;
            BARCODE_ENTERED = barcodeEntered;
        }
    }
}

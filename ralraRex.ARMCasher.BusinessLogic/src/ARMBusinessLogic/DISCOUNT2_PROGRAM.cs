using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Программа дисконтирования, применённая к чеку (с введённым штрихкодом, если программа его
    /// требует).
    /// </summary>
    public class DISCOUNT2_PROGRAM
    {
        public Guid ID_DISCOUNT2_PROGRAM_GLOBAL { get; set; }

        public string NAME { get; set; }

        public string DESCRIPTION { get; set; }

        /// <summary>Штрихкод, введённый для программы.</summary>
        public string BARCODE_ENTERED { get; set; }

        /// <summary>Сообщение кассиру при сканировании.</summary>
        public string MESSAGE_ON_SCAN { get; set; }

        /// <summary>Сообщение в чеке.</summary>
        public string MESSAGE_ON_CHEQUE { get; set; }

        public bool IS_ENABLED { get; set; }

        /// <summary>Размер скидки программы.</summary>
        public decimal DISCOUNT_VALUE { get; set; }

        /// <summary>Не печатать текст скидки программы в чеке.</summary>
        public bool DISABLE_PRINT_DISCOUNT_TEXT { get; set; }
    }
}

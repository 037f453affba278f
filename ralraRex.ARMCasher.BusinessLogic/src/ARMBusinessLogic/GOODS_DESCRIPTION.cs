using System;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Описание товара для кассира: краткое описание, условия хранения, взаимодействие, показания,
    /// особые указания и дозировка.
    /// </summary>
    public class GOODS_DESCRIPTION
    {
        public Guid ID_GOODS_GLOBAL { get; set; }

        public string SHORT_DESCRIPTION { get; set; }

        /// <summary>Условия хранения (строки через "|").</summary>
        public string KEEPING_CONDITIONS { get; set; }

        public string INTERACTION { get; set; }

        public string INDICATION { get; set; }

        public string SPECIAL_INSTRUCTION { get; set; }

        public string DOSAGE { get; set; }
    }
}

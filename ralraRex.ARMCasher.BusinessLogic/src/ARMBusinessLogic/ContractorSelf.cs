using System;
using System.Data;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Собственная организация (аптечная сеть): контрагент, которому принадлежит касса.
    /// </summary>
    public class ContractorSelf
    {
        public long ID_CONTRACTOR { get; set; }

        public Guid ID_CONTRACTOR_GLOBAL { get; set; }

        /// <summary>Наименование (по нему проверяется владелец лицензии).</summary>
        public string NAME { get; set; }

        public string FULL_NAME { get; set; }

        /// <summary>Организационно-правовая форма перед наименованием (например, "ООО").</summary>
        public string PREFIX { get; set; }

        /// <summary>Текст после наименования.</summary>
        public string SUFFIX { get; set; }

        public string INN { get; set; }

        public string KPP { get; set; }

        public string ADDRESS { get; set; }

        public string PHONE { get; set; }

        internal static ContractorSelf FromRow(DataRow row)
        {
            return new ContractorSelf
            {
                ID_CONTRACTOR = Convert.ToInt64(row["ID_CONTRACTOR"]),
                ID_CONTRACTOR_GLOBAL = row["ID_CONTRACTOR_GLOBAL"] is Guid ? (Guid)row["ID_CONTRACTOR_GLOBAL"] : Guid.Empty,
                NAME = row["NAME"] as string,
                FULL_NAME = row["FULL_NAME"] as string,
                PREFIX = row["PREFIX"] as string,
                SUFFIX = row["SUFFIX"] as string,
                INN = row["INN"] as string,
                KPP = row["KPP"] as string,
                ADDRESS = row["ADDRESS"] as string,
                PHONE = row["PHONE"] as string
            };
        }
    }
}

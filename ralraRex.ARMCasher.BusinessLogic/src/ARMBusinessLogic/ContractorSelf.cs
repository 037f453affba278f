/*
 * Describes the organisation that owns the cash register, built from one database row by FromRow.
 * Core columns (ID, names, INN, KPP, address, phone) are read directly, so a row without any of
 * them makes FromRow throw. Later columns go through Column and Text, which give DBNull or null
 * when the table lacks that column. Missing numbers become 0, and an ID_CONTRACTOR_GLOBAL that is
 * not a Guid becomes Guid.Empty.
 */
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

        /// <summary>ОГРН.</summary>
        public string FO_OGRN { get; set; }

        /// <summary>Идентификатор организации в системе маркировки.</summary>
        public string KIZ_CODE { get; set; }

        /// <summary>Система налогообложения (передаётся в чек ККМ, если у чека своей нет).</summary>
        public int SNO { get; set; }

        /// <summary>Код аптеки (A_COD справочника контрагентов).</summary>
        public long A_COD { get; set; }

        public string BANK { get; set; }

        public string BANK_ADDRESS { get; set; }

        public string BANK_INN { get; set; }

        public string BANK_PHONE { get; set; }

        /// <summary>
        /// ID_CONTRACTOR must hold a value, because Convert.ToInt64 throws on DBNull. String
        /// columns holding DBNull come out as null through the as cast.
        /// </summary>
        internal static ContractorSelf FromRow(DataRow row)
        {
            // SNO and A_COD fall back to 0 both when the column is absent and when it holds NULL.
            // For example, a schema without A_COD gives A_COD = 0.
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
                PHONE = row["PHONE"] as string,
                FO_OGRN = Text(row, "FO_OGRN"),
                KIZ_CODE = Text(row, "KIZ_CODE"),
                SNO = Column(row, "SNO") is DBNull ? 0 : Convert.ToInt32(Column(row, "SNO")),
                A_COD = Column(row, "A_COD") is DBNull ? 0 : Convert.ToInt64(Column(row, "A_COD")),
                BANK = Text(row, "BANK"),
                BANK_ADDRESS = Text(row, "BANK_ADDRESS"),
                BANK_INN = Text(row, "BANK_INN"),
                BANK_PHONE = Text(row, "BANK_PHONE")
            };
        }

        /// <summary>Значение столбца; столбца нет в таблице (старая схема БД) — DBNull.</summary>
        private static object Column(DataRow row, string name)
        {
            // Checking Columns.Contains first avoids the ArgumentException that the DataRow
            // indexer throws for an unknown column name.
            return row.Table.Columns.Contains(name) ? row[name] : DBNull.Value;
        }

        /// <summary>
        /// The as cast turns both DBNull and any non-string value into null, so text properties
        /// never hold DBNull.
        /// </summary>
        private static string Text(DataRow row, string name)
        {
            return Column(row, name) as string;
        }
    }
}

/*
 * Turns up to three free-text filters into SQL LIKE patterns and runs one query over the expanded
 * assortment, sorted by name.
 */
using System.Collections.Generic;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Поиск в справочнике расширенного ассортимента (локальная БД, IMPORT_EXPANDED_GOODS) по
    /// наименованию, показаниям и противопоказаниям (части текста; пусто — без условия).
    /// </summary>
    public class IMPORT_EXPANDED_GOODS_BL
    {
        /// <summary>
        /// A null parameter makes its condition true, which is how empty filters are skipped; the
        /// contraindication filter excludes matching rows, and rows whose CONTRA_INDICATION is NULL
        /// fail NOT LIKE, so they are also dropped whenever that filter is set.
        /// </summary>
        private const string Sql =
            "SELECT ID_GOODS, ID_BROADENED_DIRECTORY_GLOBAL, NAME, PRODUCER, INDICATION, CONTRA_INDICATION, DOSE, SIDE_EFFECT FROM IMPORT_EXPANDED_GOODS " +
            "WHERE (@name IS NULL OR NAME LIKE @name) AND (@indication IS NULL OR INDICATION LIKE @indication) " +
            "AND (@contraIndication IS NULL OR CONTRA_INDICATION NOT LIKE @contraIndication) ORDER BY NAME";

        public List<IMPORT_EXPANDED_GOODS> List(string name, string indication, string contraIndication)
        {
            return LocalDb.Query<IMPORT_EXPANDED_GOODS>(Sql, new { name = Like(name), indication = Like(indication), contraIndication = Like(contraIndication) });
        }

        private static string Like(string text)
        {
            // Blank or null text becomes null; otherwise the text is trimmed, each * becomes %,
            // and % is added at both ends, so " asp*in " becomes %asp%in%.
            return string.IsNullOrWhiteSpace(text) ? null : "%" + text.Trim().Replace("*", "%") + "%";
        }
    }
}

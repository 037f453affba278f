using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx.GoodsConcurrence
{
    /// <summary>
    /// Подбор товаров по названию: название делится на ключевые слова, а товары, в названии
    /// которых есть все слова, отбираются во временную таблицу #concured_goods (id_goods) сеанса,
    /// которую затем читают запросы списков.
    /// </summary>
    public static class Concurence
    {
        /// <summary>
        /// Знаки, разделяющие слова названия.
        /// </summary>
        public const string DefaultBadChars = " \t\r\n!?(){}[]\"*/%.,\\#№''_=&^$@`~|<>;:+-";

        public static string[] SplitIntoKeywords(string text)
        {
            return SplitIntoKeywords(text, DefaultBadChars);
        }

        /// <summary>
        /// Слова текста: части между знаками badChars, без пустых и без повторов (без учёта
        /// регистра), в порядке первого появления.
        /// </summary>
        public static string[] SplitIntoKeywords(string text, string badChars)
        {
            if (string.IsNullOrEmpty(text))
                return new string[0];
            char[] separators = (badChars ?? DefaultBadChars).ToCharArray();
            List<string> words = new List<string>();
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string word in text.Split(separators, StringSplitOptions.RemoveEmptyEntries))
            {
                string trimmed = word.Trim();
                if (trimmed.Length > 0 && seen.Add(trimmed))
                    words.Add(trimmed);
            }
            return words.ToArray();
        }

        /// <summary>
        /// Текст запроса, отбирающего товары со всеми словами в #concured_goods, и его параметры
        /// (@k0, @k1, ... - слова в виде '%слово%').
        /// </summary>
        public static string BuildPrepareCommand(string[] keywords, out SqlParameter[] parameters)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("IF OBJECT_ID('tempdb..#concured_goods') IS NOT NULL DROP TABLE #concured_goods;");
            sql.AppendLine("CREATE TABLE #concured_goods (id_goods BIGINT NOT NULL PRIMARY KEY);");
            sql.Append("INSERT INTO #concured_goods (id_goods) SELECT g.ID_GOODS FROM dbo.GOODS AS g WHERE 1 = 1");
            parameters = new SqlParameter[keywords.Length];
            for (int i = 0; i < keywords.Length; i++)
            {
                sql.AppendFormat(" AND g.NAME LIKE @k{0}", i);
                parameters[i] = new SqlParameter("@k" + i, SqlDbType.VarChar) { Value = "%" + EscapeLike(keywords[i]) + "%" };
            }
            sql.Append(";");
            return sql.ToString();
        }

        private static string EscapeLike(string value)
        {
            return value.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        }

        /// <summary>
        /// Отбирает товары в #concured_goods текущего сеанса (открытого CustomDataService);
        /// false - слов нет, таблица не создана.
        /// </summary>
        public static bool PrepareGoods(string[] keywords)
        {
            if (keywords == null || keywords.Length == 0)
                return false;
            SqlParameter[] parameters;
            string sql = BuildPrepareCommand(keywords, out parameters);
            CustomDataService.ExecText(sql, parameters).AsNonQuery();
            return true;
        }

        /// <summary>
        /// Отбирает товары в #concured_goods сеанса соединения connection.
        /// </summary>
        public static bool PrepareGoods(string[] keywords, SqlConnection connection)
        {
            if (keywords == null || keywords.Length == 0)
                return false;
            SqlParameter[] parameters;
            string sql = BuildPrepareCommand(keywords, out parameters);
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                command.ExecuteNonQuery();
            }
            return true;
        }
    }
}

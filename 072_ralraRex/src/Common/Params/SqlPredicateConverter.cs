/*
 * Maps a Predicate value to the SQL comparison operator used when selecting from the database, by
 * looking it up in a fixed table indexed by the enum's numeric value.
 */
using System;
using ralraRex.Interfaces;

namespace ralraRex.Common.Params
{
    public class SqlPredicateConverter
    {
        const string Eq = "=";
        const string NotEq = "<>";
        const string Greater = ">";
        const string Less = "<";
        const string GreaterEq = ">=";
        const string LessEq = "<=";
        const string Like = "LIKE";

        private static string[] predicatMap;

        static SqlPredicateConverter()
        {
            // The order here must follow the numeric values of Predicate; the last four entries
            // all map to LIKE.
            predicatMap = new[] { Eq,
                                  NotEq,
                                  Greater,
                                  Less,
                                  GreaterEq,
                                  LessEq,
				                  Like,
                                  Like,
                                  Like,
                                  Like};
        }

        /// <summary>
        /// Конвертирует предикат в строку для выборки из БД.
        /// </summary>
        /// <returns></returns>
        public static string ConvertToString(Predicate pred)
        {
            // Values outside the table's ten entries give an empty string; for example, (int)pred
            // of 2 returns ">".
            if ((int)pred >= 0 && (int)pred < predicatMap.Length)
            {
                return predicatMap[(int)pred];
            }
            else
            {
                return String.Empty;
            }
        }	
    }
}

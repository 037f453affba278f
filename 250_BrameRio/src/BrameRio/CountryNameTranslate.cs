/*
 * Maps raw country names to stored names through a SQL table loaded once. The static constructor
 * creates the table if it is missing, then reads each SHORT_NAME with its NAME into a dictionary,
 * using the short name itself when NAME is null. Translate answers from that dictionary and
 * records unknown names as new rows.
 */
using System.Collections.Generic;

using ralraRex.MetaData.Server;

namespace BrameRio
{
    /// <summary>
    /// Класс для проверки существования и перевода страны производителя между БД Garterex и БД Аптека
    /// т.к. в таблице могут быть уже дикриминированные с префиксами входящих в состав страны областей
    /// </summary>
    static class CountryNameTranslate
    {
        static Dictionary<string, string> dct = new Dictionary<string, string>();
        static DataService_BL ds = new DataService_BL();
        static CountryNameTranslate()
        {
            string sql = @"
IF OBJECT_ID('GARTEREX_COUTRY_CONVERTER') IS NULL
	create table GARTEREX_COUTRY_CONVERTER
	(
		ID_GARTEREX_COUTRY_CONVERTER	bigint identity(1, 1),
		SHORT_NAME					varchar(10),
		NAME						varchar(150)
	)";
            string sel = @"
select
	SHORT_NAME,
	NAME = IsNull(NAME, SHORT_NAME)
from GARTEREX_COUTRY_CONVERTER";
            using (ds.Execute(sql))
            {
                System.Data.DataTable tbl = ds.Execute(sel).Tables[0];
                foreach (System.Data.DataRow row in tbl.Rows)
                {
                    dct.Add((string)row["SHORT_NAME"], (string)row["NAME"]);
                }
            }
        }

        public static string Translate(string Country)
        {
            try
            {
                string res;
                // An empty dictionary returns the input without recording it, so names are never
                // added to an empty table. Inserted names are not added to the dictionary and stay
                // untranslated for the life of the process.
                if (dct.Count == 0) return Country;
                if (dct.TryGetValue(Country, out res)) return res;
                AddShortNameToTable(Country);
                return Country;
            }
            catch (System.Exception)
            {
                return Country;
            }
        }

        private static void AddShortNameToTable(string Country)
        {
            string sel = @"if (not exists (select top (1) 1 from GARTEREX_COUTRY_CONVERTER where SHORT_NAME = '{0}')) insert into GARTEREX_COUTRY_CONVERTER (SHORT_NAME) values('{0}')";
            // Single quotes are doubled because the name is spliced into the SQL text, so Cote
            // d'Ivoire becomes Cote d''Ivoire.
            string safeCountry = Country == null ? null : Country.Replace("'", "''");
            using (ds.Execute(string.Format(sel, safeCountry)))
            {
            }
        }
    }
}

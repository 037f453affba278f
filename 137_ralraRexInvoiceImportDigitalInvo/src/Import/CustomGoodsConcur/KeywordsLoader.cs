/*
 * Reads and writes the keyword-link and synonym tables. Every Load overload ends in the private
 * Load, which calls the keywords_links_load procedure with the selector's code plus an optional
 * goods id or keyword. It groups the returned rows into lowercase keyword to goods ids. The other
 * methods go through CustomDataService to get the keyword list, refresh one goods' links, and look
 * up, save, list and remove synonyms.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using ralraRex.MetaData.Server;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    public class KeywordsLoader
    {
        private readonly DataService_BL _bl;

        public KeywordsLoader()
        {
            _bl = new DataService_BL();
        }

        public Dictionary<string, List<long>> Load(KeywordsSelector selector, long id)
        {
            // An empty key means only @selector and @id are sent.
            return Load(selector, id, string.Empty);
        }

        public List<long> Load(KeywordsSelector selector, string key)
        {
            var dict = Load(selector, 0, key);
            if (!dict.ContainsKey(key.ToLower()))
            {
                return new List<long>();
            }
            return dict[key.ToLower()];
        }

        private Dictionary<string, List<long>> Load(KeywordsSelector selector, long id, string key)
        {
            var result = new Dictionary<string, List<long>>();
            using (var connection = new SqlConnection(_bl.ConnectionString))
            {
                using(var command = new SqlCommandEx("keywords_links_load", connection))
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;
                    // The code comes from KeywordsSelectorDescription, GOODS or ES_GOODS, within
                    // the 11-character parameter size.
                    command.Parameters.Add(new SqlParameter("@selector", System.Data.SqlDbType.VarChar, 11)).Value = new KeywordsSelectorDescription(selector).Code;
                    if (id > 0)
                    {
                        command.Parameters.Add(new SqlParameter("@id", System.Data.SqlDbType.BigInt)).Value = id;
                    }
                    if (!string.IsNullOrEmpty(key))
                    {
                        command.Parameters.Add(new SqlParameter("@key", System.Data.SqlDbType.VarChar, 255)).Value = key;
                    }

                    connection.Open();
                    using(var reader = command.SqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string k = reader.GetString(0).ToLower();
                            long v = reader.GetInt64(1);
                            if (!result.ContainsKey(k))
                            {
                                result.Add(k, new List<long>());
                            }
                            result[k].Add(v);
                        }
                    }
                }
            }
            return result;
        }

        public string[] LoadKeywords()
        {
            // StringReader lowercases each word, matching the lowercase keys that Load produces.
            return CustomDataService.ExecStoredProc("keywords_links_load_keywords", new SqlParameter[0]).AsCustomDataServiceReader<StringReader>().Collection;
        }

        /// <summary>
        /// Database-side refresh of the links for one dictionary entry under the given selector;
        /// nothing cached in memory is touched.
        /// </summary>
        public void KeywordsLinksUpdateConcrete(long idDict, KeywordsSelector selector)
        {
            CustomDataService.ExecStoredProc("keywords_links_update_concrete",
                new[]
                    {
                        CustomDataService.CreateSqlParameter("@id_dict", System.Data.SqlDbType.BigInt, idDict),
                        CustomDataService.CreateSqlParameter("@selector", System.Data.SqlDbType.VarChar, 11, new KeywordsSelectorDescription(selector).Code)
                    }).AsNonQuery();
        }

        /// <summary>
        /// Repeated keys are queried once, with one database call per distinct key; the result is
        /// keyed by the keys as given, not lowercased.
        /// </summary>
        public Dictionary<string, List<long>> Load(KeywordsSelector selector, string[] keys)
        {
            var dict = new Dictionary<string, List<long>>();
            foreach (var key in keys)
            {
                if (!dict.ContainsKey(key))
                {
                    var card = Load(selector, key);
                    dict.Add(key, card);
                }
            }

            return dict;
        }

        /// <summary>
        /// Collects column 0 of every row, lowercased; Collection returns a fresh array copy each
        /// time.
        /// </summary>
        public class StringReader : ICustomDataServiceReader
        {
            private readonly List<string> _collection = new List<string> ();

            public string[] Collection
            {
                get { return _collection.ToArray(); }
            }

            #region ICustomDataServiceReader Members

            public void Read(object sender, SqlDataReaderEventArgs e)
            {
                while (e.Reader.Read())
                {
                    string word = e.Reader.GetString(0).ToLower();
                    _collection.Add(word);
                }
            }

            #endregion
        }

        /// <summary>
        /// Reads the group key stored for this exact word and converts the scalar with
        /// Utils.GetGuid.
        /// </summary>
        public Guid GetSynonimKey(string word)
        {
            object result = CustomDataService.ExecText("select [key] from keywords_synonims where word=@word",
                                                       new[]
                                                           {
                                                               CustomDataService.CreateNullableSqlParameter("@word",
                                                                                                   System.Data.SqlDbType.VarChar, word),
                                                           }).AsScalar();

            return ralraRex.MetaData.Core.Utils.GetGuid(result);
        }

        /// <summary>
        /// Builds one string per row from the word column for the reads below.
        /// </summary>
        private class SynonimsLoader : CollectionDataLoader<string>
        {
            public override Array GetKeys()
            {
                return new [] { "word" };
            }

            public override string Create()
            {
                return GetString("word");
            }
        }

        /// <summary>
        /// All words that share the group key, including the word the key was found by.
        /// </summary>
        public string[] LoadSynonims(Guid key)
        {
            return CustomDataService.ExecText("select word from keywords_synonims where [key]=@key",
                new[]
                    {
                        CustomDataService.CreateNullableSqlParameter("@key", System.Data.SqlDbType.UniqueIdentifier, key),
                    }).AsCustomDataServiceReader<SynonimsLoader>().Collection.ToArray();
        }

        /// <summary>
        /// The synonym list is sent as XML built by ObjectXmlSerializer under the name SYNONIM,
        /// together with the word, to keywords_synonims_save. Groups already cached in
        /// GoodsConcursion keep their old words until ResetSynonims.
        /// </summary>
        public void SaveSynonims(string word, string[] synonims)
        {
            string synonimsXml = ObjectXmlSerializer.ToXml(synonims, "SYNONIM").InnerXml;
            CustomDataService.ExecStoredProc("keywords_synonims_save",
                new[]
                    {
                        CustomDataService.CreateNullableSqlParameter("@word", System.Data.SqlDbType.VarChar, word),
                        CustomDataService.CreateNullableSqlParameter("@synonims", System.Data.SqlDbType.NText, synonimsXml),
                    }).AsNonQuery();
        }

        /// <summary>
        /// Every word in the synonym table, across all groups.
        /// </summary>
        public string[] LoadAllSynonims()
        {
            return CustomDataService.ExecText("select word from keywords_synonims", new SqlParameter[0]).AsCustomDataServiceReader<SynonimsLoader>().Collection.ToArray();

        }

        /// <summary>
        /// Deletes this word's row only; the other words of its group remain.
        /// </summary>
        public void RemoveSynonim(string word)
        {
            CustomDataService.ExecText("delete from keywords_synonims where word=@word", new[]{CustomDataService.CreateNullableSqlParameter("@word", System.Data.SqlDbType.VarChar, word)}).AsNonQuery();
        }
    }
}

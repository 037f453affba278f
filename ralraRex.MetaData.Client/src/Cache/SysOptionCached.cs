/*
 * Keeps the SYS_OPTION rows in a static, case-insensitive dictionary keyed by CODE. The first
 * lookup loads the whole table. A reload by code refreshes or removes one entry, while a reload by
 * kind reloads everything. Typed getters read a value through ValueOf, which decrypts encrypted
 * options, and UpdateValue writes to the table and then refreshes the entry. The dictionary also
 * serves as the lock for its own reads and writes, while the queries run outside that lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ralraRex.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.MetaData.Cache
{
    /// <summary>
    /// Системные опции (таблица SYS_OPTION), прочитанные один раз и хранимые в памяти клиента.
    /// </summary>
    public static class SysOptionCached
    {
        /// <summary>
        /// OrdinalIgnoreCase means GetValue("nortavel") finds the row with CODE NORTAVEL. Rows
        /// whose codes differ only in case share one entry, and the row read last wins.
        /// </summary>
        private static readonly Dictionary<string, SYS_OPTION> options = new Dictionary<string, SYS_OPTION>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Set only by LoadAll. Reloading a single code leaves it unchanged, so a later plain
        /// lookup still loads the full table.
        /// </summary>
        private static bool loaded;
        private static IDataService dataService;

        /// <summary>База опций; по умолчанию - база программы.</summary>
        public static IDataService DataService
        {
            // Created on first use when no base was set.
            get { return dataService ?? (dataService = new DataService_BL()); }
            set
            {
                dataService = value;
                // Options read from the previous base are dropped, so the next lookup reads from
                // the new one.
                Clear();
            }
        }

        /// <summary>Забыть прочитанные опции.</summary>
        public static void Clear()
        {
            lock (options)
            {
                options.Clear();
                loaded = false;
            }
        }

        private static SYS_OPTION Read(DataRow row)
        {
            SYS_OPTION option = new SYS_OPTION();
            option.ID_OPTION = row.GetLong("ID_OPTION");
            option.CODE = row.GetString("CODE");
            option.NAME = row.GetString("NAME");
            option.CATEGORY = row.GetString("CATEGORY");
            option.VALUE = row.GetString("VALUE");
            option.XML_DATA = row.GetString("XML_DATA");
            option.IS_ENCRIPTED = row.GetBool("IS_ENCRIPTED");
            option.IS_READONLY = row.GetBool("IS_READONLY");
            return option;
        }

        private static void LoadAll()
        {
            // Queried before taking the lock so that a slow database does not block readers. The
            // dictionary is then rebuilt in one locked step.
            DataSet ds = DataService.Execute("SELECT * FROM SYS_OPTION");
            lock (options)
            {
                options.Clear();
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    SYS_OPTION option = Read(row);
                    options[option.CODE] = option;
                }
                loaded = true;
            }
        }

        private static SYS_OPTION Reload(string code)
        {
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(new MetaParameter { Name = "@CODE", Type = EDbType.String, Value2 = code });
            DataSet ds = DataService.Execute("SELECT * FROM SYS_OPTION WHERE CODE = @CODE", parameters);
            // No table or no row means the option no longer exists, and its cached entry is
            // removed.
            SYS_OPTION option = ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 ? null : Read(ds.Tables[0].Rows[0]);
            lock (options)
            {
                if (option == null)
                    options.Remove(code);
                else
                    options[code] = option;
            }
            return option;
        }

        /// <summary>Опция с кодом code; reload - перечитать её из базы.</summary>
        public static SYS_OPTION GetOption(string code, bool reload)
        {
            // A reload by code returns straight from the database row and skips the full load.
            if (reload)
                return Reload(code);
            // Unknown codes give null, both before and after the full load.
            if (!loaded)
                LoadAll();
            SYS_OPTION option;
            lock (options)
                options.TryGetValue(code, out option);
            return option;
        }

        /// <summary>Первая опция вида type; null, если такой нет.</summary>
        public static SYS_OPTION GetOption(ESysOptionType type, bool reload)
        {
            // Any reload here rereads the whole table, because an option's kind is known only
            // after its row has been read.
            if (reload || !loaded)
                LoadAll();
            lock (options)
            {
                // Returns the first match in dictionary enumeration order, which is not promised
                // to follow the table's row order.
                foreach (SYS_OPTION option in options.Values)
                {
                    if (option.Property.ValueType == type)
                        return option;
                }
            }
            return null;
        }

        private static string ValueOf(SYS_OPTION option)
        {
            if (option == null)
                return null;
            // Encrypted options are decrypted on every read; the cache holds the stored text.
            return option.IS_ENCRIPTED ? Utils.Decrypt(option.VALUE) : option.VALUE;
        }

        /// <summary>Значение опции code; нет опции - null.</summary>
        public static string GetValue(string code)
        {
            return GetValue(code, false);
        }

        public static string GetValue(string code, bool reload)
        {
            return ValueOf(GetOption(code, reload));
        }

        public static bool GetBool(string code)
        {
            // A missing option passes null to Utils.GetBool.
            return Utils.GetBool(GetValue(code));
        }

        /// <summary>Настройки Nortavel (опция NORTAVEL).</summary>
        public static SysOptionNortavel GetNortavel()
        {
            return SysOptionNortavel.FromXml(GetValue("NORTAVEL"));
        }

        /// <summary>Контроль договоров (опция вида ContractControl); reload - перечитать.</summary>
        public static SysOptionContractControl GetContractControl(bool reload)
        {
            return SysOptionContractControl.FromXml(ValueOf(GetOption(ESysOptionType.ContractControl, reload)));
        }

        /// <summary>Записывает значение опции в базу и в память.</summary>
        public static void UpdateValue(string code, string value)
        {
            List<MetaParameter> parameters = new List<MetaParameter>();
            parameters.Add(new MetaParameter { Name = "@CODE", Type = EDbType.String, Value2 = code });
            // A null value is written as DBNull, so the column becomes NULL.
            parameters.Add(new MetaParameter { Name = "@VALUE", Type = EDbType.Object, Value2 = (object)value ?? DBNull.Value });
            DataService.Execute("UPDATE SYS_OPTION SET VALUE = @VALUE WHERE CODE = @CODE", parameters);
            // Refreshes the memory entry from the base. If no row has this code, the update
            // changes nothing and Reload removes the entry.
            Reload(code);
        }
    }
}

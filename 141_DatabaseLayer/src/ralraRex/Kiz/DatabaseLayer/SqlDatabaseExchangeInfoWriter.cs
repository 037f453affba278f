/*
 * Saves exchange info units to a SQL database through an entity context built from the stored
 * connection string. Each write path ends in the batch AddExchangeInfoUnit overload, which
 * converts units with ExchangeInfoHelper.CreateInfo and saves them together. A new context is
 * opened and disposed on every call.
 */
using ralraRex.Kiz.Extensions.ExchangeInfo;

using System;
using System.Collections.Generic;
namespace ralraRex.Kiz.DatabaseLayer
{
    public class SqlDatabaseExchangeInfoWriter : IExchangeInfoWriter
    {
        private string connectionString;
        public SqlDatabaseExchangeInfoWriter(string connectionString)
        {
            this.connectionString = connectionString;
        }
        public void AddExchangeInfoUnit(IEnumerable<IExchangeInfoUnit> requests)
        {
            // Every unit is converted before the context is opened, so if any conversion throws,
            // nothing is saved.
            List<ExchangeInfoUnit> list = new List<ExchangeInfoUnit>();
            foreach (var req in requests)
            {
                var ss = ExchangeInfoHelper.CreateInfo<ExchangeInfoUnit>(req);
                list.Add(ss);
            }

            using (ExchangeInfoUnitContext context = new ExchangeInfoUnitContext(connectionString))
            {
                context.Units.AddRange(list);
                // One SaveChanges call writes the whole batch. An empty input still opens a
                // context, but it saves no rows.
                context.SaveChanges();
            }
        }
        public void AddExchangeInfoUnit(IExchangeInfoUnit request)
        {
            List<IExchangeInfoUnit> list = new List<IExchangeInfoUnit>();
            list.Add(request);
            AddExchangeInfoUnit(list);
        }

        public void WriteInfo(IExchangeInfoUnit unit)
        {
            var ss = ExchangeInfoHelper.CreateInfo<ExchangeInfoUnit>(unit);
            AddExchangeInfoUnit(ss);
        }

        /// <summary>
        ///    проверяет соедениение с базой
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                using (ExchangeInfoUnitContext context = new ExchangeInfoUnitContext(connectionString))
                {
                    // Opening and closing the raw connection is the whole check. Any exception,
                    // including one from a malformed connection string, returns false instead of
                    // propagating.
                    context.Database.Connection.Open();
                    context.Database.Connection.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}

using System;
using System.Collections.Generic;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.ARMCasherNew;
using ralraRex.KKMWrapper;
using ralraRex.MetaData.Server;
using Xunit;

namespace ralraRex.ARMCasher.Tests
{
    /// <summary>
    /// The till's sale: ChequeManager.PrintCheque with the register the settings name (the first
    /// commit's test driver KkmMockDriver, loaded as the program loads it), up to the sale's first
    /// database call. No SQL Server here: the call is seen where the connection string is read.
    /// </summary>
    public class ChequePrintTests : IDisposable
    {
        private class DatabaseProbe : IConnectionStringProvider
        {
            public string FirstCall;

            public string ConnectionString
            {
                get
                {
                    if (FirstCall == null)
                        FirstCall = Environment.StackTrace;
                    return "Data Source=127.0.0.1,1;Initial Catalog=none;User ID=none;Password=none;Connect Timeout=2";
                }
            }
        }

        private readonly IConnectionStringProvider _saved = ConnectionStringProvider.Current;

        public void Dispose()
        {
            ConnectionStringProvider.Current = _saved;
            KkmWrapper.Dispose();
        }

        [Fact]
        public void CashSaleGoesThroughTheRegisterOfTheSettingsToTheTillsDatabase()
        {
            // The register's settings as the till reads them from CASH_REGISTER_SETTING; the serial
            // number is the one the test driver reports, so no replacement is to be confirmed.
            AppConfigurator.Apply(new Dictionary<string, string>
            {
                { "kkmEnable", "1" }, { "kkmDriverDllPath", "ralraRex.KKMWrapper" }, { "Name", "KkmMockDriver" },
                { "KkmSerialNumber", "0123456789" }
            });
            KKMSettings kkm = AppConfigurator.KKMSettings;
            KkmWrapper.InitComComponent(kkm.kkmDriverDllPath, kkm.Name, kkm.password, kkm.baudRate, kkm.portNumber,
                kkm.HeaderText, kkm.EndText, kkm.ipPortNumber, kkm.ipAddress, kkm.DiscountPrinting, kkm.writeLog,
                kkm.sleepTime, kkm.timeout, kkm.connectionType);
            var database = new DatabaseProbe();
            ConnectionStringProvider.Current = database;

            CHEQUE cheque = ChequeManager.CreateCheque(ChequeType.Sale);
            cheque.CHEQUE_ITEMS.Add(new CHEQUE_ITEM { ID_LOT_GLOBAL = Guid.NewGuid(), GOODS_NAME = "Аспирин", QUANTITY = 1, LOT_PRICE_VAT = 100m });
            cheque.AddChequePayment(new CHEQUE_PAYMENT(100m));
            cheque.CalculateFields();

            Assert.ThrowsAny<Exception>(() => ChequeManager.PrintCheque(new List<CHEQUE> { cheque }, kkm.kkmEnable, false));

            Assert.Equal("KkmMockDriver", KkmWrapper.DeviceDriver.GetType().Name);
            // The sale's first database call: the till's cash session (the open shift the cheque goes to).
            Assert.NotNull(database.FirstCall);
            Assert.Contains("ChequeManager.PrintCheque", database.FirstCall);
            Assert.Contains("CashSessionManager", database.FirstCall);
            Assert.NotEqual(DocumentState.Prepared, cheque.DOCUMENT_STATE_ENUM);
            Assert.Equal(0, cheque.KKM_CHEQUE_NUMBER);
        }
    }
}

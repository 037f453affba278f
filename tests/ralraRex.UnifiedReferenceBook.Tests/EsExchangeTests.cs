/*
 * Drives ReplicationHelper against an in-memory service that records each call as a line of text,
 * then compares those lines with the expected sequence. The helper runs in the background: events
 * report each table's description, and one completion event carries the error or cancellation. The
 * licence test reloads the process-wide licence before and after writing a file, so other tests
 * see the state without it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using ralraRex.UpdateServer;
using WrClientLib;
using WrClientLib.localhost;
using Xunit;

namespace ralraRex.UnifiedReferenceBook.Tests
{
    /// <summary>
    /// The exchange with the reference book's replication service (ReplicationHelper, run by the
    /// exchange form, the web exchange and the update-server task 210).
    /// </summary>
    public class EsExchangeTests
    {
        /// <summary>
        /// The session lists one IMPORT table whose last row version is 5; ExportData always
        /// answers 2 rows with new row version 7.
        /// </summary>
        private class FakeRepService : IRepService
        {
            public readonly Guid SessionId = Guid.NewGuid();
            public readonly Guid ImportTable = Guid.NewGuid();
            public readonly List<string> Calls = new List<string>();

            public void LogError(string globalCode, byte[] packedData) { Calls.Add("LogError " + globalCode); }

            public byte[] CreateSession(UserInfo user)
            {
                // The helper's first and fourth constructor arguments arrive here as GlobalCode
                // and RepCode, giving "77 EF2".
                Calls.Add("CreateSession " + user.GlobalCode + " " + user.RepCode);
                return ReplicationHelper.Pack(string.Format(
                    "<SESSION ID=\"{0}\"><TABLE ID=\"{1}\" NAME=\"ES_EF2\" DESCRIPTION=\"Товары\" DIRECTION=\"IMPORT\" LAST_RV=\"5\"/></SESSION>",
                    SessionId, ImportTable));
            }

            public void WriteLog(Guid sessionId, Guid tableId, string message) { Calls.Add("WriteLog " + message); }

            public void DropTempTables(Guid sessionId) { Calls.Add("DropTempTables " + (sessionId == SessionId)); }

            public DataInfo ExportData(Guid sessionId, Guid tableId, long lastRv)
            {
                // Records whether the requested table is the session's table and which row version
                // was passed.
                Calls.Add("ExportData " + (tableId == ImportTable) + " " + lastRv);
                return new DataInfo { Rows = 2, LastRv = 7, Data = ReplicationHelper.Pack("<ROWS/>") };
            }

            public void SaveLastRv(Guid sessionId, Guid tableId, long lastRv) { Calls.Add("SaveLastRv " + lastRv); }

            public void ImportData(Guid sessionId, Guid tableId, byte[] bytes) { Calls.Add("ImportData"); }

            public string Url { get; set; }
            public ICredentials Credentials { get; set; }
            public IWebProxy Proxy { get; set; }
        }

        /// <summary>
        /// Handlers are attached before the start call so no event is missed. The wait is bounded
        /// at ten seconds, so a stall fails the test instead of hanging it. Only events with a
        /// description are collected.
        /// </summary>
        private static RunWorkerCompletedEventArgs Run(ReplicationHelper helper, bool export, List<string> descriptions)
        {
            RunWorkerCompletedEventArgs result = null;
            var done = new ManualResetEvent(false);
            helper.ReplicationHelperEvent += (sender, e) => { if (e.Description != null) descriptions.Add(e.Description); };
            helper.ReplicationCompleted += (sender, e) => { result = e; done.Set(); };
            if (export)
                helper.StartReplicationExport();
            else
                helper.StartReplicationImport();
            Assert.True(done.WaitOne(10000));
            return result;
        }

        [Fact]
        public void ImportTakesThePacketIntoTheDatabaseAndReportsItsFailureToTheService()
        {
            var service = new FakeRepService();
            var descriptions = new List<string>();
            // No database here: the packet's rows can't be written.
            var result = Run(new ReplicationHelper("77", service, "", "EF2", "3.8"), false, descriptions);

            Assert.NotNull(result.Error);
            Assert.Equal(new[] { "Товары" }, descriptions);
            // The session's LAST_RV 5 goes to ExportData. Writing the returned rows fails and the
            // failure goes to LogError; SaveLastRv and ImportData are never called, so 7 is not
            // stored.
            Assert.Equal(new[] { "CreateSession 77 EF2", "ExportData True 5", "LogError 77" }, service.Calls);
        }

        [Fact]
        public void ExportWithoutExportTablesEndsTheSession()
        {
            var service = new FakeRepService();
            var descriptions = new List<string>();
            var result = Run(new ReplicationHelper("77", service, "", "EF2", "3.8"), true, descriptions);

            Assert.Null(result.Error);
            Assert.False(result.Cancelled);
            Assert.Empty(descriptions);
            // With no EXPORT table, nothing is sent and no description is reported; the temporary
            // tables are dropped for the same session id.
            Assert.Equal(new[] { "CreateSession 77 EF2", "DropTempTables True" }, service.Calls);
        }

        /// <summary>
        /// The update server's exchange task (210) is refused without a licence, and an unsigned
        /// licence file in the program's folder grants nothing, whatever it names.
        /// </summary>
        [Fact]
        public void TheExchangeTaskOfTheUpdateServerNeedsASignedLicence()
        {
            string licenseFile = System.IO.Path.Combine(ralraRex.MetaData.Core.Utils.AppDir(), "test.lic");
            ralraRex.MetaData.LicenseChecker.ReloadLicenseFile();
            // With no licence file present, creating the task settings throws.
            Assert.Throws<ralraRex.MetaData.LicenseException>(() => new ralraRex.UpdateServer.Tasks.EsExchangeTask.TaskSettings());

            // The file names the module and asks to skip the signature, yet the next check still
            // throws.
            System.IO.File.WriteAllText(licenseFile,
                "<License><CustomerOwner>Аптека</CustomerOwner><IgnoreSignature>true</IgnoreSignature>" +
                "<SupportExpireDate>2999-01-01</SupportExpireDate><Module>ExchangeES</Module></License>");
            try
            {
                ralraRex.MetaData.LicenseChecker.ReloadLicenseFile();
                Assert.Throws<ralraRex.MetaData.LicenseException>(() => new ralraRex.UpdateServer.Tasks.EsExchangeTask.TaskSettings());
            }
            finally
            {
                // Deleting and reloading in finally restores the licence state even when an
                // assertion fails.
                System.IO.File.Delete(licenseFile);
                ralraRex.MetaData.LicenseChecker.ReloadLicenseFile();
            }
        }
    }
}

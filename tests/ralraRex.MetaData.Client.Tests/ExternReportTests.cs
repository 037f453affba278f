/*
 * Covers external reports. One test emits a tiny report assembly into a temp folder from a
 * separate AppDomain. It stores the assembly through MetaExternReport_BL into an in-memory
 * META_REPORT table, deletes the folder, then loads the report back by type name. The other test
 * runs BatchPrintingController over an item naming PacketPrintForm. That form's static fields
 * record the parameters and copy count it printed with, and the test reads them back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.ExternReport;
using ralraRex.MetaData.ExternReport.Printing;
using Xunit;

namespace ralraRex.MetaData.Client.Tests
{
    /// <summary>
    /// External reports kept in META_REPORT (MetaExternReport_BL) and printed by batch printing.
    /// </summary>
    public class ExternReportTests
    {
        /// <summary>META_REPORT rows in memory: the columns a command sets, the one a query reads.</summary>
        private class MetaReportTable : IDataService
        {
            /// <summary>
            /// One row per TYPE_NAME, holding the stored assembly and debug bytes.
            /// </summary>
            private readonly DataTable rows = new DataTable("META_REPORT");

            public MetaReportTable()
            {
                rows.Columns.Add("TYPE_NAME");
                rows.Columns.Add("ASSEMBLY", typeof(byte[]));
                rows.Columns.Add("DEBUG_INFO", typeof(byte[]));
            }

            public string ConnectionString { get { return null; } }
            public DataSet Execute(string query) { return Execute(query, new List<MetaParameter>()); }
            public object ExecuteScalar(string query) { return null; }

            public DataSet Execute(string query, List<MetaParameter> parameters)
            {
                // Every call must pass @TYPE_NAME; Single throws otherwise. A row is found by
                // comparing that value with the TYPE_NAME column.
                object typeName = parameters.Single(p => p.Name == "@TYPE_NAME").Value2;
                DataRow row = rows.Rows.Cast<DataRow>().FirstOrDefault(r => typeName.Equals(r["TYPE_NAME"]));
                DataSet result = new DataSet();
                if (query.StartsWith("SELECT"))
                {
                    // The column read is the text between the first '[' and the first ']'. For
                    // example "SELECT [ASSEMBLY] FROM ..." reads ASSEMBLY. The result has one row,
                    // or none when the type name has no row.
                    string column = query.Substring(query.IndexOf('[') + 1, query.IndexOf(']') - query.IndexOf('[') - 1);
                    DataTable table = result.Tables.Add();
                    table.Columns.Add(column, typeof(object));
                    if (row != null)
                        table.Rows.Add(row[column]);
                    return result;
                }
                // Any other query is an upsert: a missing type name gets a new row, its value
                // filling the first column, TYPE_NAME.
                if (row == null)
                    row = rows.Rows.Add(typeName);
                // Only parameters named after a column, once '@' is stripped, are copied; a null
                // value is stored as DBNull.
                foreach (MetaParameter parameter in parameters.Where(p => rows.Columns.Contains(p.Name.TrimStart('@'))))
                    row[parameter.Name.TrimStart('@')] = parameter.Value2 ?? DBNull.Value;
                return result;
            }
        }

        [Fact]
        public void AReportStoredInMetaReportLoadsBackFromTheDatabase()
        {
            // The assembly is built in another domain so this domain has not loaded it, and Load
            // has to use the stored bytes.
            string file = EmitReportAssembly();
            var data = new MetaReportTable();
            var bl = new MetaExternReport_BL(data);

            Assert.True(bl.CanUpdateReport(new MetaExternReportFile(null, file, "StoredReports.StoredReport")));
            bl.UpdateReport(new MetaExternReportFile(null, file, "StoredReports.StoredReport"));
            // With the folder gone, the later load cannot read the assembly from its original
            // file.
            Directory.Delete(Path.GetDirectoryName(file), true);

            // A second BL over the same table, so only the stored row links the save and the load.
            IExternalReport report = new MetaExternReport_BL(data).Load("StoredReports.StoredReport");
            Assert.Equal("Отчёт из базы", report.ReportName);
            // Read from the row's bytes, not from a file of the program's folder.
            Assert.Equal(string.Empty, report.GetType().Assembly.Location);
            // A type name with no row makes Load throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => bl.Load("StoredReports.Missing"));
        }

        /// <summary>A report assembly that this domain has not loaded: built in another domain.</summary>
        private static string EmitReportAssembly()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // DoCallBack takes a static method with no arguments, so the folder is handed over
            // through SetData/GetData. Unloading the domain also drops the emitted assembly from
            // memory.
            AppDomain domain = AppDomain.CreateDomain("emit", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("folder", folder);
                domain.DoCallBack(Emit);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
            return Path.Combine(folder, "StoredReports.dll");
        }

        private static void Emit()
        {
            // Save access writes into the given folder; the module file name matches the name
            // passed to Save and the path EmitReportAssembly returns.
            AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("StoredReports"),
                AssemblyBuilderAccess.Save, (string)AppDomain.CurrentDomain.GetData("folder"));
            TypeBuilder type = assembly.DefineDynamicModule("StoredReports", "StoredReports.dll")
                .DefineType("StoredReports.StoredReport", TypeAttributes.Public, typeof(object), new[] { typeof(IExternalReport) });
            // Public, Virtual, Final, NewSlot and HideBySig let these methods implement the
            // IExternalReport members. The getter also needs SpecialName as a property accessor.
            MethodAttributes member = MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot;
            ILGenerator name = type.DefineMethod("get_ReportName", member | MethodAttributes.SpecialName, typeof(string), Type.EmptyTypes).GetILGenerator();
            name.Emit(OpCodes.Ldstr, "Отчёт из базы");
            name.Emit(OpCodes.Ret);
            // Execute has an empty body: only a ret.
            type.DefineMethod("Execute", member, null, new[] { typeof(string), typeof(string) }).GetILGenerator().Emit(OpCodes.Ret);
            type.DefineDefaultConstructor(MethodAttributes.Public);
            // CreateType must complete the type before the assembly is saved.
            type.CreateType();
            assembly.Save("StoredReports.dll");
        }

        [Fact]
        public void BatchPrintingPrintsWithThePacketsParameters()
        {
            var item = new BatchPrintingItem
            {
                TypeName = typeof(PacketPrintForm).FullName,
                Print = true,
                Qty = 2,
                DefaultParams = new ReportDefaultParams { IsShowPreview = true, HeaderText = "Накладная" }.ToXml()
            };

            // The test expects the controller to create PacketPrintForm from TypeName and print
            // with the params read from DefaultParams, using Qty 2 as the copy count.
            new BatchPrintingController("Data Source=localhost", "INVOICE").Print(new[] { new DataRowItem() }, new[] { item });

            Assert.True(PacketPrintForm.Printed.IsShowPreview);
            Assert.Equal("Накладная", PacketPrintForm.Printed.HeaderText);
            Assert.Equal(2, PacketPrintForm.Copies);
        }
    }

    /// <summary>A document print form that keeps what it was printed with.</summary>
    public class PacketPrintForm : IExternalReport, IDocumentPrintForm, IReportForm
    {
        /// <summary>
        /// Static, so the test can read what the controller's own instance received; the values
        /// stay set after the test ends.
        /// </summary>
        public static IReportParams Printed;
        public static short Copies;

        public string ReportName { get { return "Накладная"; } }
        public void Execute(string connectionString, string folderPath) { }
        /// <summary>
        /// The form serves as its own report form for any document.
        /// </summary>
        public IReportForm GetReportForm(DataRowItem document) { return this; }
        public void Show() { }
        public void Export(string exportType, string fileName) { }

        public void Print(IReportParams reportParams, short numberOfCopies = 1)
        {
            Printed = reportParams;
            Copies = numberOfCopies;
        }
    }
}

using System;
using System.IO;
using ralraRex.Export.PharmReferenceExport.Client;
using Xunit;

namespace ralraRex.PartsE.Tests
{
    public class PharmReferenceExportTests
    {
        /// <summary>
        /// The text export with no store chosen reads nothing and reports "NoRecords" (the form
        /// turns that into its "no data" message); no file is written.
        /// </summary>
        [Fact]
        public void CustomExportWithoutStoresReportsNoRecords()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // FrmCustomExport's exporter (internal to the part).
                var exporter = (ExporterBase)Activator.CreateInstance(typeof(ExporterBase).Assembly.GetType(
                    "ralraRex.Export.PharmReferenceExport.Client.CustomExporter"));
                var ex = Assert.Throws<Exception>(() => exporter.Export(dir, new long[0], 1));
                Assert.Equal("NoRecords", ex.Message);
                Assert.Empty(Directory.GetFiles(dir));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}

/*
 * Checks that EPharmaController.GetKM6 rejects a null request with an ArgumentNullException naming
 * "request", without any database being configured.
 */
using System;
using ralraRex.Export.Service;
using Xunit;

namespace ralraRex.PartsA.Tests
{
    public class ExportServiceTests
    {
        [Fact]
        public void ARequestWithoutABodyIsRefusedBeforeTheDatabase()
        {
            var controller = new EPharmaController();

            var error = Assert.Throws<ArgumentNullException>(() => controller.GetKM6(null));
            Assert.Equal("request", error.ParamName);
        }
    }
}

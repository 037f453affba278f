using System;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using ralraRex.SkladAPI;
using Xunit;

namespace ralraRex.UpdateServerUI.Tests
{
    public class SkladAPITests
    {
        private static object Decode(string base64)
        {
            var type = typeof(ralraRex.SkladAPI.Kiz).Assembly.GetType("ralraRex.SkladAPI.SkladAPIService");
            var service = Activator.CreateInstance(type, true);
            try
            {
                return type.GetMethod("KizDecode").Invoke(service, new object[] { base64 });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        // The service's KizDecode operation: a scanned code (base64 of the scanner's bytes) gives its
        // GTIN and serial; a box code has no SGTIN and gives nothing; bad base64 is a fault.
        [Fact]
        public void KizDecode_SplitsScannedCode()
        {
            var code = "0104606203084624" + "21N4N57RSCBUZTQ" + "\u001d91EE06\u001d92dGVzdA==";
            var kiz = (ralraRex.SkladAPI.Kiz)Decode(Convert.ToBase64String(Encoding.ASCII.GetBytes(code)));
            Assert.Equal("04606203084624", kiz.GTIN);
            Assert.Equal("N4N57RSCBUZTQ", kiz.SGTIN);
            Assert.Equal("04606203084624N4N57RSCBUZTQ", kiz.GTIN_SGTIN);

            Assert.Null(Decode(Convert.ToBase64String(Encoding.ASCII.GetBytes("00046062030000000017"))));
            Assert.Throws<FaultException<GeneralFault>>(() => Decode("not base64!"));
        }
    }
}

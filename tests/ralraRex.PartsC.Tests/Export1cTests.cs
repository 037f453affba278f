/*
 * Runs DbfUtils.SetDbfDos on a blank 32-byte file for each EDbfCodePage value and checks the byte
 * it writes at header offset 29.
 */
using System.IO;
using ralraRex.Export1c.Client;
using Xunit;

namespace ralraRex.PartsC.Tests
{
    public class Export1cTests
    {
        [Theory]
        [InlineData(EDbfCodePage.WIN, 0xC9)]
        [InlineData(EDbfCodePage.DOS, 0x65)]
        [InlineData(EDbfCodePage.DEFAULT, 0x00)]
        public void ExportedDbfGetsTheChosenCodePage(EDbfCodePage codePage, int expected)
        {
            string file = Path.GetTempFileName();
            try
            {
                // 32 zero bytes are enough to hold offset 29, and any other value there would come
                // only from SetDbfDos.
                File.WriteAllBytes(file, new byte[32]);

                DbfUtils.SetDbfDos(file, codePage);

                Assert.Equal(expected, File.ReadAllBytes(file)[29]);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}

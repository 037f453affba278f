using ralraRex.Kiz.AppConfig;
using ralraRex.Kiz.AppConsole;
using ralraRex.Kiz.Extensions.Bases;
using Xunit;

namespace ralraRex.Kiz.Extensions.Tests
{
    public class KzArgumentsTests
    {
        [Fact]
        public void ProgramArguments_AreReadByType()
        {
            Kz.Console.ParseArguments(new[] { "/Install", "-DocumentType:Invoice", "--SigningDocument=\"текст\"" });

            Assert.True(Kz<Install>.Is);
            Assert.False(Kz<Uninstall>.Is);
            Assert.True(Kz<DocumentType>.Is);
            Assert.Equal("Invoice", Kz<DocumentType>.As);
            Assert.Equal("текст", Kz<SigningDocument>.As);

            // Новый разбор заменяет прежний.
            Kz.Console.ParseArguments(new[] { "uninstall" });
            Assert.False(Kz<Install>.Is);
            Assert.True(Kz<Uninstall>.Is);
            Assert.Null(Kz<DocumentType>.As);
        }

        [Fact]
        public void YesNoOption_ReadsDaAsTrue()
        {
            // SYS_OPTION values such as BLOCK_REPEATED_KIZ, as Kz.Config reads them.
            Assert.True(GTINUtils.As<bool>("Да"));
            Assert.False(GTINUtils.As<bool>("Нет"));
        }

        [Fact]
        public void Setting_FallsBackToItsDefault()
        {
            Assert.Equal("4", Kz<QueueDocumentSendParallelNumber>.As);
            Assert.Equal(4, GTINUtils.As<int>(Kz<QueueDocumentSendParallelNumber>.As));
            Assert.Null(Kz<GTINKzHost>.As);
        }
    }
}

using System.Collections.Generic;
using WfaRunCancebleSQL;
using Xunit;

namespace ralraRex.PartsC.Tests
{
    public class CollapseDbTests
    {
        private static List<InfoMessageEventArgs> Parse(string message)
        {
            var events = new List<InfoMessageEventArgs>();
            new InfoMessageParser(message, (s, e) => events.Add(e)).Parse();
            return events;
        }

        [Fact]
        public void ProgressMessageOfTheBackupStepIsSplitIntoItsParts()
        {
            var events = Parse("@Init:Создание резервной копии БД;@ProgressMax:2;@Progress:1");

            Assert.Equal(new[] { "@Init", "@ProgressMax", "@Progress" }, events.ConvertAll(e => e.Name));
            Assert.Equal(new[] { "Создание резервной копии БД", "2", "1" }, events.ConvertAll(e => e.Value));
        }

        [Fact]
        public void PlainServerMessageIsPassedOnWhole()
        {
            var events = Parse("10 percent processed.");

            Assert.Single(events);
            Assert.Equal("", events[0].Name);
            Assert.Equal("10 percent processed.", events[0].InfoMessage);
        }
    }
}

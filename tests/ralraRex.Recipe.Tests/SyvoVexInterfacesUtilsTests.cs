/*
 * Checks two SyvoVexInterfacesUtils formatters: the age text, where 1 and 21 share a noun form and
 * 3 and 12 take others, and the joining of message parts.
 */
using ralraRex.SyvoVex.Interfaces;
using Xunit;

namespace ralraRex.Recipe.Tests
{
    public class SyvoVexInterfacesUtilsTests
    {
        [Theory]
        [InlineData(1, "1 год")]
        [InlineData(3, "3 года")]
        [InlineData(12, "12 лет")]
        [InlineData(21, "21 год")]
        public void AgeViewTakesTheNounFormOfTheNumber(int age, string expected)
        {
            Assert.Equal(expected, SyvoVexInterfacesUtils.GetAgeView(age));
        }

        [Fact]
        public void InfoMessageViewJoinsOnlyTheNonBlankParts()
        {
            // The whitespace-only second part is dropped, so only the first and third labelled
            // parts remain, joined by a single newline.
            Assert.Equal("Ошибки: e\nИнфо: i", SyvoVexInterfacesUtils.GetInfoMessageView("e", " ", "i"));
        }
    }
}

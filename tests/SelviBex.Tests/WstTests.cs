using WST;
using Xunit;

namespace SelviBex.Tests
{
    public class WstTests
    {
        [Fact]
        public void UrlEncodeWritesSpacesAsPercent20()
        {
            Assert.Equal("a%20b%2bc", new Page().UrlEncode("a b+c"));
        }

        [Fact]
        public void GetMidStringTakesTheFirstLazyMatchOrEmpty()
        {
            var page = new Page();
            // The first match counts, no markers give an empty string, and markers are literal, so
            // "." matches only a dot.
            Assert.Equal("42", page.GetMidString("<b>id=42;</b><b>id=7;</b>", "id=", ";"));
            Assert.Equal("", page.GetMidString("no markers", "id=", ";"));
            Assert.Equal("1", page.GetMidString("f(1)? a.b", "f(", ")?"));
            Assert.Equal("b", page.GetMidString("a1.b;", ".", ";"));
        }
    }
}

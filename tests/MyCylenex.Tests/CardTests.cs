using Xunit;

namespace MyCylenex.Tests
{
    public class CardTests
    {
        [Theory]
        [InlineData("icons/1.jpg")]
        [InlineData("bhubaneswar/NewDigha.jpg")]
        public void ShowHidesTheCardImageAndASecondTapRestoresIt(string image)
        {
            var user = new User();
            var show = user.Number("Button: Show >>", user.Shown.Substring(0, user.Shown.IndexOf(image)).Split("Show >>").Length - 1);

            user.Do("tap " + show);
            Assert.DoesNotContain(image, user.Shown);
            Assert.Contains("[" + show + "] Button: Hide <<", user.Shown);

            user.Do("tap " + show);
            Assert.Contains(image, user.Shown);
            Assert.Contains("[" + show + "] Button: Show >>", user.Shown);
        }

        [Fact]
        public void ShowOnACuttackCardOpensCuttack()
        {
            var user = new User();
            var cuttack = user.Shown.Substring(0, user.Shown.IndexOf("cuttack/Similipal.jpg")).Split("Show >>").Length - 1;

            Assert.StartsWith("== Cuttack ==", user.Tap("Show >>", cuttack));
        }
    }
}

/*
 * Checks that a card's Show button toggles its picture and its own label, and that Show on a
 * Cuttack card opens the Cuttack page.
 */
using Xunit;

namespace MyCylenex.Tests
{
    public class CardTests
    {
        [Theory]
        [InlineData("Car", "icons/19.jpg")]
        [InlineData("New Digha Sea Beach", "bhubaneswar/NewDigha.jpg")]
        public void ShowRevealsTheCardImageAndHideHidesIt(string title, string image)
        {
            var user = new User();
            var card = user.Shown.LastIndexOf(" " + title + "\n");
            // The count of Show >> buttons drawn above the card's title line picks that card's
            // button among them.
            var show = user.Number("Button: Show >>", user.Shown.Substring(0, card).Split("Show >>").Length - 1);
            // Split gives one part more than the image path's occurrences, and the screen skips
            // invisible elements, so showing the picture raises this by one.
            var images = user.Shown.Split(image).Length;

            user.Do("tap " + show);
            Assert.Equal(images + 1, user.Shown.Split(image).Length);
            Assert.Contains("[" + show + "] Button: Hide <<", user.Shown);

            user.Do("tap " + show);
            Assert.Equal(images, user.Shown.Split(image).Length);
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

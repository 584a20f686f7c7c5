/*
 * Drives the Puri carousel and its place buttons through taps on the text screen. Show reveals
 * each place's picture, Details and Location open PageDetails and LocationPage modals whose
 * WebView carries the place's id, and Share and the chat picture pass links to the phone. Each
 * result is checked in the text the screen draws or in the modal on top.
 */
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace MyCylenex.Tests
{
    public class PlaceTests
    {
        // Taps the button of the nth Puri place row; rows stand in the order of their ids.
        static string TapPuri(User user, string button, int place) =>
            user.Tap("Button: " + button, place - 1);

        [Fact]
        public void PuriCarouselShowsItsFivePlaces()
        {
            var user = new User();
            // Split gives one more part than there are Show >> buttons, so with 12 of them
            // Range(7, 5) picks the last five, 7 to 11.
            var shows = user.Shown.Split("Show >>").Length - 1;
            // The Puri cards are the page's last five with a Show button.
            foreach (var show in Enumerable.Range(shows - 5, 5).Select(n => user.Number("Show >>", n)).ToList())
                user.Do("tap " + show);

            foreach (var image in new[] { "Similipal", "jagannath", "devkund", "joranda", "jublee" })
                Assert.Contains("Image: https://cityportal.example/mobile/puri/nearby-places/" + image + ".jpg", user.Shown);
            Assert.Contains("Jubliee Park", user.Shown);
        }

        [Fact]
        public void DetailsOfAPuriPlaceAndThePictureOfABhubaneswarPlaceOpenPageDetails()
        {
            var user = new User();
            var shown = TapPuri(user, "Details", 3);
            // The modal's type shows which page opened, and the drawn text shows its header label
            // and WebView address.
            Assert.IsType<PageDetails>(User.Modal);
            Assert.Contains("Puri Sea Beach\n", shown);
            Assert.Contains("WebView: https://markets.example/webview/Default.aspx?sldeno=PuriDetails3\n", shown);

            // The screen's back command pops the modal stack first, so later taps act on the main
            // page again.
            user.Do("back");
            // The second argument picks one among the places that share the icons/1.jpg picture,
            // and this one opens the page with id BhubaneswarShare12.
            shown = user.Tap("Image: https://cityportal.example/images/icons/1.jpg", 12);
            Assert.Contains("Parasurameswara Temple\n", shown);
            Assert.Contains("WebView: https://markets.example/webview/Default.aspx?sldeno=BhubaneswarShare12\n", shown);
        }

        [Fact]
        public void LocationOfAPuriPlaceOpensLocationPage()
        {
            var shown = TapPuri(new User(), "Location", 22);

            Assert.IsType<LocationPage>(User.Modal);
            Assert.Contains("Swetaganga Tank\n", shown);
            Assert.Contains("WebView: https://tourmaps.example/locationview/Default.aspx?sldeno=PuriLocation22\n", shown);
        }

        [Fact]
        public void ShareHandsThePhoneThePlaceTitleAndLink()
        {
            // The share request reaches the phone as one [phone] share line: the title, a space,
            // then the link.
            Assert.Contains("[phone] share Lord Jagannath, Puri, Odisha https://cityportal.example/lordjagannath.aspx\n",
                TapPuri(new User(), "Share", 1));
        }

        [Fact]
        public void NearbyPlacesButtonOpensNearbyPlaces()
        {
            new User().Tap("Button: Nearby Places");

            Assert.IsType<NearbyPlaces>(User.Modal);
        }

        [Fact]
        public void ChatPictureOpensAWhatsAppChat()
        {
            // The chat link drops a leading + from the number and escapes the message, so "My
            // Cylenex: " becomes My%20Cylenex%3A%20.
            Assert.Contains("[phone] open https://wa.me/910000000000?text=My%20Cylenex%3A%20\n",
                new User().Tap("Image: https://citydirectory.example/mobile/common/wchatsmall.jpg"));
        }

        [Theory]
        [InlineData("PuriDetails22", "Swetaganga Tank", "PuriLocation22", "Swetaganga Tank")]
        [InlineData("puridetails22", "", "purilocation22", "")]
        [InlineData("PuriDetails23", "", "PuriLocation23", "")]
        [InlineData("PuriLocation1", "", "PuriDetails1", "")]
        public void AnIdNoBranchKnowsGivesAnEmptyHeaderAndStillLoadsThePage(string details, string detailsHeader, string location, string locationHeader)
        {
            var user = new User();
            // The page title is empty, which gives "==  ==" with two spaces. The header label sits
            // at depth 3 (six spaces) and the WebView at depth 2 (four). A label with empty text
            // is not drawn, so rows with no header have no header line. The rows show that the
            // header needs the exact id: puridetails22, PuriDetails23 and a Location id given to
            // PageDetails all get none, yet the WebView still loads the id as given.
            Assert.Equal("==  ==\n" + (detailsHeader == "" ? "" : "      " + detailsHeader + "\n")
                + "    WebView: https://markets.example/webview/Default.aspx?sldeno=" + details + "\n",
                user.Show(new PageDetails(details)));
            Assert.Equal("==  ==\n" + (locationHeader == "" ? "" : "      " + locationHeader + "\n")
                + "    WebView: https://tourmaps.example/locationview/Default.aspx?sldeno=" + location + "\n",
                user.Show(new LocationPage(location)));
        }
    }
}

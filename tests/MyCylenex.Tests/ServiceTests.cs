/*
 * Reads the home page's banner, its selected hotels and travels, and the festivals of the market.
 * Category icons open organisation lists, and organisation pictures open detail pages whose call,
 * chat, map and gallery pictures are tapped in turn. Every check works on the screen's drawn text,
 * the phone lines printed into it, or the modal on top.
 */
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace MyCylenex.Tests
{
    // What the app reads from the web services' stand-in, started by stubs/servers/start.
    public class ServiceTests
    {
        [Fact]
        public void BannerTellsOfTheNewerStoreVersion()
        {
            Assert.Contains("New Version is available", new User().Shown);
        }

        [Fact]
        public void CategoryIconOpensItsOrganisationsAndTheirCallFramesDial()
        {
            var user = new User();
            user.Tap("Image: https://cityportal.example/images/icons/2.jpg");

            // The list opens inside a NavigationPage that is pushed modally.
            Assert.IsType<Organization>(Assert.IsType<NavigationPage>(User.Modal).CurrentPage);
            Assert.StartsWith("== Hotels ==", user.Shown);
            Assert.Contains("Image: https://imagehost.example/images/org/101.jpg", user.Shown);
            Assert.Contains("Hotel Sea Pearl", user.Shown);
            Assert.Contains("Marine Drive, Puri", user.Shown);
            // GetOrganizationList filters only by category, so unselected organisations such as
            // Lodge Sagar appear here, though the home page leaves them out.
            Assert.Contains("Lodge Sagar", user.Shown);
            var frame = user.Number("Frame", 1);
            // Taps are numbered in drawing order, and the next organisation's call frame comes two
            // numbers after this one's.
            Assert.Contains("[phone] open tel:9437100001", user.Do("tap " + frame));
            Assert.Contains("[phone] open tel:9437100002", user.Do("tap " + (frame + 2)));
        }

        [Fact]
        public void CategoryWithoutOrganisationsShowsNoCard()
        {
            var user = new User();
            var shown = user.Tap("Image: https://cityportal.example/images/icons/1.jpg");

            // With no organisations, only the title line is drawn, so the trimmed text is the
            // header alone.
            Assert.Equal("== Places ==", shown.Trim());
        }

        [Fact]
        public void SelectedHotelsAndTravelsShowAndOpenTheirDetails()
        {
            var user = new User();
            Assert.Contains("Image: https://cityportal.example/images/org/102.jpg", user.Shown);
            Assert.Contains("Puri Cabs", user.Shown);
            Assert.Contains("VIP Road, Puri", user.Shown);
            // GetSelectedHotelList serves only organisations marked Selected, so Lodge Sagar stays
            // off the home page.
            Assert.DoesNotContain("Lodge Sagar", user.Shown);

            user.Tap("Image: https://cityportal.example/images/org/101.jpg");
            Assert.StartsWith("== Hotel Sea Pearl ==", user.Shown);
            // A hotel's details keep the default bar colour, while the travel agency opened below
            // gets #FFA500 with black text.
            Assert.Equal(NavigationPage.BarBackgroundColorProperty.DefaultValue, ((NavigationPage)User.Modal).BarBackgroundColor);

            user.Do("back");
            user.Tap("Image: https://cityportal.example/images/org/201.jpg");
            Assert.StartsWith("== Kalinga Tours ==", user.Shown);
            Assert.Equal(Color.FromHex("#FFA500"), ((NavigationPage)User.Modal).BarBackgroundColor);
            Assert.Equal(Color.Black, ((NavigationPage)User.Modal).BarTextColor);
        }

        [Fact]
        public void OrganisationDetailsShowAndTheirButtonsWork()
        {
            var user = new User();
            var shown = user.Tap("Image: https://cityportal.example/images/org/101.jpg");

            Assert.Contains("Hotel Sea Pearl\n", shown);
            Assert.Contains("Rooms facing the sea", shown);
            Assert.Contains("Contact: Ramesh Das", shown);
            Assert.Contains("Marine Drive, Swargadwar, Puri, Pin: 752001", shown);
            Assert.Contains("Contact No: 9437100001", shown);
            Assert.Contains("WhatsApp No: 9437100003", shown);
            // In the map address the name's spaces become +, giving Hotel+Sea+Pearl,Puri.
            Assert.Contains("WebView: https://citydirectory.example/gmapsmall.aspx?MapInfo=Hotel+Sea+Pearl,Puri", shown);
            Assert.Contains("Our Rooms", shown);
            Assert.Contains("seapearl/images/3.jpg", shown);
            // Each gallery is checked for its last expected picture and for the absence of the
            // next one, which fixes its length: images up to 3, gallery and fullsize up to 2.
            Assert.DoesNotContain("seapearl/images/4.jpg", shown);
            Assert.Contains("seapearl/gallery/2.jpg", shown);
            Assert.DoesNotContain("seapearl/gallery/3.jpg", shown);
            Assert.Contains("seapearl/fullsize/2.jpg", shown);
            Assert.DoesNotContain("seapearl/fullsize/3.jpg", shown);

            Assert.Contains("[phone] open tel:9437100001", user.Tap("callnowsmall.jpg"));
            // The WhatsApp number gains a 91 prefix, 9437100003 giving 919437100003, and "Hello: "
            // is escaped as Hello%3A%20.
            Assert.Contains("[phone] open https://wa.me/919437100003?text=Hello%3A%20", user.Tap("wchatsmall.jpg"));
            Assert.Contains("WebView: https://tourmaps.example/gmap.aspx?MapInfo=Hotel+Sea+Pearl,Puri", user.Tap("gmap.png"));
            foreach (var image in new[] { "images/2.jpg", "gallery/2.jpg", "fullsize/2.jpg" })
            {
                // back closes the map page or the previous zoom page, so the details page is on
                // top again before each picture is tapped.
                user.Do("back");
                Assert.Contains("Image: https://citydirectory.example/organization/seapearl/" + image, user.Tap(image));
                Assert.IsType<ZoomPage>(User.Modal);
            }
        }

        [Fact]
        public void BlankTagLineAndContactPersonAreHidden()
        {
            var user = new User();
            var shown = user.Tap("Image: https://cityportal.example/images/org/102.jpg");

            Assert.Contains("Grand Road, Puri, Pin: 752002", shown);
            Assert.DoesNotContain("Contact: ", shown);
            // The name appears exactly twice and no Contact: line is left, so the blank contact
            // person is not drawn.
            Assert.Equal(2, shown.Split("Temple View Inn").Length - 1);
            // A Label whose text is only spaces would still be drawn as a blank indented line,
            // which this rules out.
            Assert.DoesNotContain(shown.Split('\n'), line => line.Length > 0 && line.Trim() == "");
        }

        [Fact]
        public void FestivalsOfTheMarketShowAsFrames()
        {
            // Trimming the indentation lets the consecutive lines of one frame be matched as a
            // single block.
            var shown = string.Join("\n", new User().Shown.Split('\n').Select(line => line.Trim()));

            Assert.Contains("Frame\nImage: https://festivals.example/images/festivals/rathyatra.jpg\nRath Yatra\n16 July 2027\n", shown);
            Assert.Contains("Frame\nImage: https://festivals.example/images/festivals/konark.jpg\nKonark Dance Festival\n1 December 2027\n", shown);
            // FestivalsList serves only the festivals whose Market matches the path, so this one
            // is expected to be left out.
            Assert.DoesNotContain("Digha Beach Festival", shown);
        }
    }
}

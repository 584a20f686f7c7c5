using System.Linq;
using Xunit;

namespace MyCylenex.Tests
{
    // The record rules the pages rest on, with answers the services' data file doesn't give.
    public class RecordTests
    {
        /// <summary>
        /// Seven listing fields. Field 5 is the id "7", which links the card to GetOrgDetails/7.
        /// </summary>
        const string Hotel = "\"Sea View-!!-Beach Road-!!-Puri-!!-1-!!-2-!!-7-!!-https://seaview.example+##+\"";

        static string[] Details() =>
            "Sea View-!!-Asha Rao-!!-Beach Road-!!-Baliapanda-!!-Puri-!!-752001-!!-1-!!-3-!!--!!--!!--!!--!!-seaview-!!-Sea+View-!!-Rooms-!!-By the sea-!!--!!--!!-2-!!-2-!!-2".Split("-!!-");

        static string Record(string[] fields) => "\"" + string.Join("-!!-", fields) + "\"";

        static User Open(string details)
        {
            using (new Services(path => path == "/api/purilord/GetSelectedHotelList" ? Hotel
                : path == "/api/listings/GetOrgDetails/7" ? details : null))
            {
                var user = new User();
                user.Tap("Image: https://cityportal.example/images/org/7.jpg");
                return user;
            }
        }

        [Theory]
        [InlineData("\"16\"", true)]
        [InlineData("\"15\"", false)]
        [InlineData("\"14\"", false)]
        [InlineData("16", false)]
        public void BannerShowsOnlyForAWrappedVersionAbove15(string answer, bool shown)
        {
            using (new Services(path => path == "/api/purilord/GetPlayStoreVersion" ? answer : null))
                Assert.Equal(shown, new User().Shown.Contains("New Version is available"));
        }

        [Fact]
        public void ShortRecordEndsTheOrganisationListWhereItStandsAndDropsOnlyItselfFromHotels()
        {
            using (new Services(path => path switch
            {
                "/api/cityportal/GetOrganizationList/Shops" => "\"Asha Stores-!!-Main Road-!!-Puri-!!-1-!!-2-!!-5-!!-w+##+Bina Mart-!!-Bazar+##+Chand Shop-!!-Station Road-!!-Puri-!!-3-!!-4-!!-6-!!-w+##+\"",
                "/api/purilord/GetSelectedHotelList" => Hotel.Replace("+##+\"", "+##+Short-!!-Hotel+##+\""),
                _ => null
            }))
            {
                var user = new User();
                Assert.Contains("Sea View", user.Shown);

                // This icon opens the Shops category answered above.
                var shop = user.Tap("Image: https://cityportal.example/images/icons/12.jpg");
                Assert.Contains("Asha Stores\n", shop);
                Assert.Contains("Main Road", shop);
                Assert.DoesNotContain("Bina Mart", shop);
                Assert.DoesNotContain("Chand Shop", shop);
            }
        }

        [Fact]
        public void CountThatIsNotANumberHidesOnlyItsImages()
        {
            foreach (var (field, folder) in new[] { (18, "images"), (19, "gallery"), (20, "fullsize") })
            {
                var details = Details();
                // "two" is not a number. Only the pictures of that one count are expected to
                // vanish; the contact line and the other pictures stay.
                details[field] = "two";
                var shown = Open(Record(details)).Shown;

                Assert.Contains("Contact No: 1", shown);
                foreach (var other in new[] { "images", "gallery", "fullsize" })
                    Assert.Equal(other != folder, shown.Contains("seaview/" + other + "/2.jpg"));
            }
        }

        [Fact]
        public void DetailsTooShortOrUnknownLeaveWhatCameBefore()
        {
            // Taking 18 fields drops all three counts. The address still shows, but no picture
            // does.
            var noCounts = Open(Record(Details().Take(18).ToArray())).Shown;
            Assert.Contains("Beach Road, Baliapanda, Puri, Pin: 752001", noCounts);
            Assert.DoesNotContain("seaview/", noCounts);

            // A 15-field record, a lone quote and no answer at all each leave the page without its
            // name or contact line. The organisation's picture still shows.
            foreach (var blank in new[] { Record(Details().Take(15).ToArray()), "\"", null })
            {
                var shown = Open(blank).Shown;
                Assert.DoesNotContain("Sea View", shown);
                Assert.DoesNotContain("Contact No:", shown);
                Assert.Contains("Image: https://citydirectory.example/images/org/7.jpg", shown);
            }
        }
    }
}

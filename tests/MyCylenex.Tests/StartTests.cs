/*
 * Starts the app through User and checks what its screen shows. The tests cover the dashboard
 * inside the flyout, replacing the detail section from the menu, the portal page and the search
 * pickers.
 */
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace MyCylenex.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheDashboardInsideTheFlyoutShell()
        {
            // Constructing User starts the app, so Application.Current is only read after this
            // line.
            var user = new User();

            var shell = Assert.IsType<CylenexFlyoutPage>(Application.Current.MainPage);
            Assert.IsType<CylenexFlyoutPageDetail>(Assert.IsType<NavigationPage>(shell.Detail).CurrentPage);
            Assert.Contains("Image: https://cityportal.example/images/icons/19.jpg", user.Shown);
            Assert.Contains("Amrabati Park", user.Shown);
            Assert.Contains("Jubliee Park", user.Shown);
            Assert.Contains("Developed by: Sample Studio", user.Shown);
        }

        [Theory]
        [InlineData("My Cylenex", typeof(CylenexFlyoutPageDetail))]
        [InlineData("Home", typeof(HomePage))]
        [InlineData("Search In Cylenex", typeof(MainPage))]
        public void MenuEntryOpensItsPageAsANewSectionEachTime(string entry, System.Type page)
        {
            var user = new User();
            var shell = (FlyoutPage)Application.Current.MainPage;
            // The second pass checks that choosing the same entry again still puts in a new Detail
            // instead of reusing the current one.
            for (int i = 0; i < 2; i++)
            {
                var firstSection = shell.Detail;
                // The menu has to be open before Tap, because Tap finds its line number in the
                // text that is currently shown.
                user.Do("menu");
                user.Tap(entry);

                Assert.False(shell.IsPresented);
                Assert.NotSame(firstSection, shell.Detail);
                Assert.IsType(page, ((NavigationPage)shell.Detail).CurrentPage);
                Assert.StartsWith("== " + entry + " ==", user.Shown);
            }
        }

        [Fact]
        public void HomeShowsThePortal()
        {
            var user = new User();
            user.Do("menu");

            Assert.Contains("WebView: https://cityguide.example/app/Default.aspx", user.Tap("Home"));
        }

        [Fact]
        public void SearchFillsTheSecondPickerFromTheCategory()
        {
            var user = new User();
            user.Do("menu");
            user.Tap("Search In Cylenex");

            // Picking two different entries in the same picker shows that the second picker's
            // items are replaced on each change rather than added to.
            user.Do("pick 1 7");
            Assert.Contains("Picker:  =  (items: Engineering Courses | Medical Courses | Alternative Medicine Courses | Law | Management Courses | Bachelor of Science (B.Sc.) | BCA & MCA | Bachelor of Arts (B.A.) | Bachelor of Commerce (B.Com.) | B.Ed. & M.Ed.)", user.Shown);
            user.Do("pick 1 1");
            Assert.Contains("Picker:  =  (items: )", user.Shown);
        }
    }
}

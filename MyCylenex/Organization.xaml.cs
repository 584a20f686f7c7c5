/*
 * Fetches a list of organizations for one category over HTTP and shows each one as a card in
 * OrganizationGridLayout. The constructor titles the page with the category and starts the fetch.
 * GetOrganizationList parses the delimited response and builds an image, name and area labels and
 * two call frames for each record. Each call frame keeps its phone number in a hidden Label inside
 * its own stack, and Frame1Tapped or Frame2Tapped read that label back from the tapped frame to
 * open a tel: URI.
 */
using System;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.Forms.OpenWhatsApp;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Organization : ContentPage
    {
        /// <summary>
        /// OrgCategory is used twice: as the page title and as the last path segment of the list
        /// request.
        /// </summary>
        public Organization(string OrgCategory)
        {
            InitializeComponent();
            this.Title = OrgCategory;
            // The method is async void, so this call is not awaited; the constructor returns at
            // once and the grid fills in after the response arrives.
            GetOrganizationList(OrgCategory);
        }

        /// <summary>
        /// Downloads the category's list, then builds a card for each record from fixed field
        /// positions and appends it to OrganizationGridLayout in a new row.
        /// </summary>
        private async void GetOrganizationList(string OrgCategory)
        {
            try
            {
                string OrgListAdd = "https://api.appvendor.example/api/cityportal/GetOrganizationList/" + OrgCategory;
                System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();
                client.BaseAddress = new Uri(OrgListAdd);
                client.MaxResponseContentBufferSize = 256000;
                // The grid is cleared before the request, so the cards built below replace
                // whatever it held rather than adding to it.
                OrganizationGridLayout.Children.Clear();
                var response = await client.GetAsync(OrgListAdd);
                // A non-success status throws here, so no record is parsed and the grid stays
                // empty.
                response.EnsureSuccessStatusCode();

                var result = response.Content.ReadAsByteArrayAsync().Result;
                String contents = Encoding.UTF8.GetString(result);

                // The body loses one leading and five trailing characters before splitting; a body
                // under six characters throws here or at the field lookup below, and no card is
                // built.
                contents = contents.Substring(1);
                contents = contents.Substring(0, contents.Length - 5);

                String[] recordSeparator = { "+##+" };
                String[] fieldSeparator = { "-!!-" };
                // Records are split on +##+ and fields on -!!-, and empty entries are kept so
                // positions stay fixed: "N-!!-A-!!--!!-P1-!!-P2-!!-I" gives name N, area A,
                // numbers P1 and P2 and image id I, and field 2 is not read. A record with fewer
                // than six fields throws at strOrgRow[5] and ends the loop, leaving the cards
                // already added.
                String[] strOrgList = contents.Split(recordSeparator, StringSplitOptions.None);
                // column stays 0 throughout, so cards stack in one column; the third record goes
                // to row 2.
                int column = 0;
                int row = 0;
                for (int i = 0; i < strOrgList.Length; i++)
                {
                    String[] strOrgRow = strOrgList[i].Split(fieldSeparator, StringSplitOptions.None);

                    // The trimmed image id names the picture file and also becomes the Image's
                    // ClassId.
                    var imageSource = "https://imagehost.example/images/org/" + strOrgRow[5].Trim() + ".jpg";

                    Frame img1Frame = new Frame
                    {
                        CornerRadius = 15,
                        Padding = 0,
                        Content = new Image
                        {
                            ClassId = strOrgRow[5].Trim(),
                            Source = imageSource,
                            HeightRequest = 250,
                            WidthRequest = 188,
                            Aspect = Aspect.AspectFit,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand
                        }
                    };
                    Label OrgLabel = new Label
                    {
                        Text = strOrgRow[0],
                        FontSize = 18,
                        TextColor = Color.Black,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                    };
                    Label OrgAreaLabel = new Label
                    {
                        Text = strOrgRow[1],
                        FontSize = 16,
                        TextColor = Color.Black,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center,
                    };
                    ImageButton imgCall = new ImageButton
                    {
                        Source = "https://appvendor.example/clientapps/common/call1.png",
                        BackgroundColor = Color.LightGreen
                    };
                    // This hidden label carries the first phone number; Frame1Tapped finds it as
                    // Children[1] of imgStack, so imgCall must stay first and this label second.
                    Label lblCall = new Label
                    {
                        Text = strOrgRow[3],
                        IsVisible = false
                    };
                    ImageButton imgCall1 = new ImageButton
                    {
                        Source = "https://appvendor.example/clientapps/common/call1.png",
                        BackgroundColor = Color.LightGreen
                    };
                    // Second phone number, which Frame2Tapped reads the same way from imgStack1.
                    Label lblCall1 = new Label
                    {
                        Text = strOrgRow[4],
                        IsVisible = false
                    };
                    Grid imgRow = new Grid();
                    StackLayout imgStack = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        Children = { imgCall, lblCall }
                    };
                    StackLayout imgStack1 = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        Children = { imgCall1, lblCall1 }
                    };
                    Frame imgCallFrame = new Frame
                    {
                        CornerRadius = 15,
                        WidthRequest = 40,
                        HeightRequest = 40,
                        Padding = 0,
                        BackgroundColor = Color.LightGreen,
                        BorderColor = Color.Green,
                        Content = imgStack
                    };
                    Frame imgCallFrame1 = new Frame
                    {
                        CornerRadius = 15,
                        WidthRequest = 40,
                        HeightRequest = 40,
                        Padding = 0,
                        BackgroundColor = Color.LightGreen,
                        BorderColor = Color.Green,
                        Content = imgStack1
                    };

                    TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
                    img1Frame.GestureRecognizers.Add(tapGestureRecognizer);


                    // The handler is on the frame, not on the ImageButton, so the sender is the
                    // Frame whose Content is the stack holding the hidden number.
                    TapGestureRecognizer tapGestureRecognizerImgCall = new TapGestureRecognizer();
                    tapGestureRecognizerImgCall.Tapped += Frame1Tapped;
                    imgCallFrame.GestureRecognizers.Add(tapGestureRecognizerImgCall);

                    TapGestureRecognizer tapGestureRecognizerImgCall1 = new TapGestureRecognizer();
                    tapGestureRecognizerImgCall1.Tapped += Frame2Tapped;
                    imgCallFrame1.GestureRecognizers.Add(tapGestureRecognizerImgCall1);

                    // Both call frames share one Grid row, the first in column 0 and the second in
                    // column 1.
                    imgRow.Children.Add(imgCallFrame, 0, 0);
                    imgRow.Children.Add(imgCallFrame1, 1, 0);

                    StackLayout stackLayout = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children = { img1Frame, OrgLabel, OrgAreaLabel,imgRow }
                    };

                    Frame contentFrame = new Frame
                    {
                        Content = stackLayout,
                        BackgroundColor = Color.White,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center
                    };
                    // Grid.Children.Add(view, left, top) places the card at the given column and
                    // the current row.
                    OrganizationGridLayout.Children.Add(contentFrame, column, row);
                    row++;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Pulls the number from the tapped frame's hidden label and asks the platform to open it
        /// as a tel: URI.
        /// </summary>
        private async void Frame1Tapped(object sender, EventArgs args)
        {
            try
            {
                Frame frame = (Frame)sender;
                var number = "";

                if (frame.Content.GetType() == typeof(StackLayout))
                {

                    // If the second child is not exactly a Label, number stays empty and the
                    // launch below still runs with it.
                    if (((StackLayout)(frame.Content)).Children[1].GetType() == typeof(Label))
                    {
                        number = ((Label)((StackLayout)(frame.Content)).Children[1]).Text;
                    }

                    // A number such as 5550100 becomes tel:5550100, which Launcher passes to the
                    // platform's dialer.
                    await Launcher.OpenAsync(new Uri(string.Format("tel:{0}", number)));
                }


            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same lookup as Frame1Tapped; it is attached only to imgCallFrame1, so it reads lblCall1
        /// and dials the second number.
        /// </summary>
        private async void Frame2Tapped(object sender, EventArgs args)
        {
            try
            {
                Frame frame = (Frame)sender;
                var number = "";

                if (frame.Content.GetType() == typeof(StackLayout))
                {

                    if (((StackLayout)(frame.Content)).Children[1].GetType() == typeof(Label))
                    {
                        number = ((Label)((StackLayout)(frame.Content)).Children[1]).Text;
                    }

                    await Launcher.OpenAsync(new Uri(string.Format("tel:{0}", number)));
                }


            }
            catch (Exception)
            {

            }
        }

    }
}

/*
 * Shows one organization's listing. The constructor sets the header image and starts a load that
 * fetches a delimited record for the given ID, splits it into positional fields, and fills the
 * labels, map view, image carousel and two image grids. That load fills ContactNo, WhatsApp,
 * GoogleMap and LocalURL, which the call, WhatsApp, map and tap handlers read later, so those
 * handlers see empty strings until it finishes. Any exception during the load is caught, which
 * leaves the page partly filled.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.OpenWhatsApp;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MobilePage : ContentPage
    {
        /// <summary>
        /// These four strings are filled by GetOrgDetails, so until the fetch completes every
        /// handler below reads empty strings.
        /// </summary>
        string ContactNo = "";
        string WhatsApp = "";
        string GoogleMap = "";
        string LocalURL = "";
        /// <summary>
        /// GetOrgDetails is async void and not awaited, so the constructor returns once the request
        /// starts and the labels are filled later.
        /// </summary>
        public MobilePage(string IDNo)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            TopImage.Source = "https://citydirectory.example/images/org/" + IDNo + ".jpg";
            GetOrgDetails(IDNo);
        }

        async void GetOrgDetails(string IDNo)
        {
            try
            {
                string uri = "https://api.directoryservice.example/api/listings/GetOrgDetails/" + IDNo;
                HttpClient httpClient = new HttpClient();
                httpClient.BaseAddress = new Uri(uri);
                // A response larger than 256000 bytes makes GetAsync throw, and the outer catch
                // then leaves the page unfilled.
                httpClient.MaxResponseContentBufferSize = 256000;
                HttpResponseMessage response = await httpClient.GetAsync(uri);
                response.EnsureSuccessStatusCode();
                byte[] bytes = response.Content.ReadAsByteArrayAsync().Result;
                String result = Encoding.UTF8.GetString(bytes);
                // The body is taken as wrapped in one character at each end, and these two steps
                // drop the first and last characters, e.g. "\"A-!!-B\"" becomes "A-!!-B". A body
                // shorter than two characters throws here.
                result = result.Substring(1);
                result = result.Substring(0, result.Length - 1);
                string[] SplitData = { "-!!-" };
                 
                // StringSplitOptions.None keeps empty fields so positions never shift. Index 0 is
                // the name, 1 the contact person, 2 to 5 the address parts, 6 the phone, 7
                // WhatsApp, 12 the URL path segment, 13 the map info, 14 the service header, 15
                // the tag line, and 18 to 20 the image counts. A record with fewer than 16 fields
                // throws before any label is set.
                string[] fields = result.Split(SplitData, StringSplitOptions.None);
                string OrgName = fields[0];
                string TagLine = fields[15];
                string ServiceHeader = fields[14];
                ContactNo = fields[6];
                WhatsApp = fields[7];
                GoogleMap = fields[13];
                // Trimmed because it becomes a path segment in every image URL built below.
                LocalURL = fields[12].Trim();
                Title = OrgName;
                LblOrgName.Text = OrgName;
                if(TagLine.Trim().Length > 0)
                {
                    LblOrgTagLine.Text = TagLine;
                    LblOrgTagLine.IsVisible = true;
                }
                else
                {
                    LblOrgTagLine.IsVisible = false;
                }
                LblContactNo.Text = "Contact No: " + ContactNo;
                LblWhatsapp.Text = "WhatsApp No: " + WhatsApp;
                lblServiceHeader.Text = ServiceHeader;
                if(fields[1].Trim().Length > 0)
                {
                    LblContactPerson.Text = "Contact: " + fields[1];
                    LblContactPerson.IsVisible = true;
                }
                else
                {
                    LblContactPerson.IsVisible = false;
                }
                string AddressStr = "";
                // The address shows only when its first part is non-blank, and otherwise
                // LblAddress keeps its existing text. With parts "12 Main St", "Ward 4", "" and
                // "400001" the result is "12 Main St, Ward 4, Pin: 400001".
                if(fields[2].Trim().Length > 0)
                {
                    AddressStr = fields[2].Trim();
                    if(fields[3].Trim().Length > 0)
                    {
                        AddressStr += ", " + fields[3].Trim();
                    }
                    if(fields[4].Trim().Length > 0)
                    {
                        AddressStr += ", " + fields[4].Trim();
                    }
                    if(fields[5].Trim().Length > 0)
                    {
                        AddressStr += ", Pin: " + fields[5].Trim();
                    }
                    LblAddress.Text = AddressStr;
                }
                // The map info from field 13 is appended as-is to the query string.
                GoogleMapView.Source = "https://citydirectory.example/gmapsmall.aspx?MapInfo=" + GoogleMap;
                // Each gallery has its own try, so a missing or non-numeric count in fields 18, 19
                // or 20 skips only that gallery.
                try
                {
                    // Carousel items point to images/1.jpg through images/N.jpg, and a count of
                    // zero or less gives an empty collection.
                    int imggalleryCount = int.Parse(fields[18]);
                    ObservableCollection<SlideImageModel> images = new ObservableCollection<SlideImageModel>();
                    for (int i = 1; i <= imggalleryCount; i++)
                    {
                        string ImageUrl = "https://citydirectory.example/organization/" + LocalURL + "/images/" + i.ToString() + ".jpg";
                        try
                        {
                            images.Add(new SlideImageModel { IDNo = i.ToString(), ImagePath = ImageUrl });
                        }
                        catch (Exception)
                        {
                          
                        }
                    }
                    ImageCarousel.ItemsSource = images;
                }
                catch (Exception)
                {
                  
                }
                try
                {
                    // Thumbnails are laid out two per row. Images 1 and 2 go to (0,0) and (1,0),
                    // then image 3 goes to (0,1).
                    int imggalleryCount = int.Parse(fields[19]);
                    int column = 0;
                    int row = 0;
                    for (int i = 1; i <= imggalleryCount; i++)
                    {
                        string ImageUrl = "https://citydirectory.example/organization/" + LocalURL + "/gallery/" + i.ToString() + ".jpg";

                        // ClassId keeps the image's 1-based index.
                        var image = new Image()
                        {
                            Source = ImageUrl,
                            Aspect = Aspect.AspectFill,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            ClassId = i.ToString()
                        };
                        var imgLayout = new StackLayout
                        {
                            Children = { image },
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                        };

                        var frame = new Frame
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            BackgroundColor = Color.White,
                            Content = imgLayout
                        };
                        ImageGalleryLayout.Children.Add(frame, column, row);
                        if (column < 1)
                        {
                            column++;
                        }
                        else
                        {
                            column = 0;
                            row++;
                        }
                        // The recognizer is attached to the Image itself, so the handler receives
                        // that Image as sender.
                        var imageTapGestureRecognizer = new TapGestureRecognizer
                        {
                            NumberOfTapsRequired = 1
                        };
                        imageTapGestureRecognizer.Tapped += OnImageGalleryTapped;
                        image.GestureRecognizers.Add(imageTapGestureRecognizer);
                    }
                }
                catch (Exception)
                {

                }

                try
                {
                    // Full-size pictures stack in a single column, with each one taking the next
                    // row.
                    int imggalleryCount = int.Parse(fields[20]);
                    int column = 0;
                    int row = 0;
                    for (int i = 1; i <= imggalleryCount; i++)
                    {
                        string ImageUrl = "https://citydirectory.example/organization/" + LocalURL + "/fullsize/" + i.ToString() + ".jpg";

                        var image = new Image()
                        {
                            Source = ImageUrl,
                            Aspect = Aspect.AspectFill,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            ClassId = i.ToString()
                        };
                        var imgLayout = new StackLayout
                        {
                            Children = { image },
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                        };

                        var frame = new Frame
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            BackgroundColor = Color.White,
                            Content = imgLayout
                        };
                        OrgGalleryLayout.Children.Add(frame, column, row);
                        row++;
                        var imageTapGestureRecognizer = new TapGestureRecognizer
                        {
                            NumberOfTapsRequired = 1
                        };
                        imageTapGestureRecognizer.Tapped += OnImageGalleryTapped;
                        image.GestureRecognizers.Add(imageTapGestureRecognizer);
                    }
                }
                catch (Exception)
                {

                }
            }
            catch (Exception)
            {
               
            }
        }

        async void btnCall_Clicked(object sender, EventArgs e)
        {
            // Before the load finishes ContactNo is empty, and this opens "tel:" with no number.
            await Launcher.OpenAsync(new Uri(string.Format("tel:{0}", ContactNo)));
        }

        /// <summary>
        /// Item type for the carousel. ImagePath is assigned a URL string, which converts
        /// implicitly to ImageSource.
        /// </summary>
        public class SlideImageModel
        {
            public string IDNo { get; set; }
            public ImageSource ImagePath { get; set; }
        }

        /// <summary>
        /// Rebuilds an images/ URL from the sender's ClassId and opens it zoomed. A sender that is
        /// not an Image makes the cast throw, and the tap is ignored.
        /// </summary>
        void ImageTapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                var image = (Image)sender;
                if (image != null)
                {
                    var linkStr = "https://citydirectory.example/organization/" + LocalURL + "/images/" + image.ClassId + ".jpg";
                    Navigation.PushModalAsync(new ZoomPage(linkStr));
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Shared by both grids. If the tapped Image's Source is not a URI image source, the cast
        /// throws and the tap is ignored.
        /// </summary>
        void OnImageGalleryTapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                var image = (Image)sender;
                if (image != null)
                {
                    // The tapped image's own URL, so both galleries open the picture that was tapped.
                    var linkStr = ((UriImageSource)image.Source).Uri.OriginalString;
                    Navigation.PushModalAsync(new ZoomPage(linkStr));
                }
            }
            catch (Exception)
            {

            }
        }

        void btnWhatsapp_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The stored number gets the fixed "+91" prefix and a preset greeting. Any
                // exception from Chat.Open is reported as WhatsApp not being installed.
                Chat.Open("+91" + WhatsApp, "Hello: ");
            }
            catch (Exception)
            {
                DisplayAlert("Not Installed", "Whatsapp Not Installed", "ok");
            }
        }

        void btnMap_Clicked(System.Object sender, System.EventArgs e)
        {
            // Passes the raw map info from field 13, which is empty before the load completes.
            Navigation.PushModalAsync(new LocationMapPage(GoogleMap));
        }
    }
}

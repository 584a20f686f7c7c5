/*
 * Builds a dashboard page that fills several image carousels from fixed title and image-file
 * arrays, then starts four async void loads (version check, festival events, hotels, travels) that
 * update controls only after their HTTP replies arrive. The three list loads share one text
 * format: drop the first character and the last five, split records on "+##+" and split fields on
 * "-!!-". Any failure in a load is swallowed, so that control simply stays empty or hidden. Tap,
 * button and chat handlers read the sender's ClassId and open a modal page, the platform share
 * sheet or a WhatsApp chat.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.OpenWhatsApp;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MyCylenex
{
    public partial class CylenexFlyoutPageDetail : ContentPage
    {
        /// <summary>
        /// Sets up every carousel synchronously and then returns, while the async loads it starts
        /// keep running and assign their controls later.
        /// </summary>
        public CylenexFlyoutPageDetail() 
        {
            // Must run before any named control is touched, because InitializeComponent creates
            // TopBarCarousel, the other carousels and the layouts used below.
            InitializeComponent();

            // Not awaited, so the version frame may appear at any later time, or never if the
            // request fails.
            CheckCurrentVersion();

            // Called before the carousels are built; it runs only up to its first await, so its
            // frames are added to EventLayout once the reply arrives.
            GetEventList();
            // Titles and images are paired by index, so both arrays must stay the same length and
            // order; for example, i = 0 pairs "Places" with "1.jpg".
            string[] arrTitles = new string[] {"Places", "Hotels", "Restaurants", "Fast Food", "Travels", "Schools", "Colleges", "Institutes", "Hospitals", "Nursing Home", "Clinics", "Shops", "Store", "Manufacturers", "Services", "NGOs", "Bike", "Auto", "Car" };

            string[] arrImages = new string[] {"1.jpg", "2.jpg", "3.jpg", "4.jpg", "5.jpg", "6.jpg", "7.jpg", "8.jpg", "9.jpg", "10.jpg", "11.jpg", "12.jpg", "13.jpg", "14.jpg", "15.jpg", "16.jpg", "17.jpg", "18.jpg", "19.jpg" };

            ObservableCollection<SlideModel> carouselList = new ObservableCollection<SlideModel>();

            // The loop is bounded by the titles array, so a shorter image array would throw for
            // the extra index; the catch would then skip that one slide.
            for (int i = 0; i < arrTitles.Length; i++)
            {
                try
                {
                    carouselList.Add(new SlideModel { Title = arrTitles[i], ImagePath = "https://cityportal.example/images/icons/" + arrImages[i] });
                }
                catch (Exception err)
                {

                }
            }
            // The same collection is bound both here and through BindingContext, so later changes
            // to it would show in both places.
            TopBarCarousel.ItemsSource = carouselList;
            // An anonymous object exposes the collection as DashboardOptions for any XAML binding
            // that uses that path.
            BindingContext = new { DashboardOptions = carouselList };

            string[] arrPlaces1 = new string[] { "Shimlipal National Park", "Sri Jagannath Temple", "Debakunda", "Joranda Water Fall", "Jubliee Park" };
            string[] arrPlaces1Img = new string[] { "Similipal.jpg", "jagannath.jpg", "devkund.jpg", "joranda.jpg", "jublee.jpg" };
            ObservableCollection<SlideModel> carouselList1 = new ObservableCollection<SlideModel>();
            // Builds the next carousel in the same way, with place names and file names paired by
            // index.
            for (int i = 0; i < arrPlaces1.Length; i++)
            {
                try
                {
                    carouselList1.Add(new SlideModel { Title = arrPlaces1[i], ImagePath = "https://cityportal.example/mobile/puri/nearby-places/"+arrPlaces1Img[i]});
                }
                catch (Exception err)
                {

                }
            }
            // Bound once, so the carousel shows exactly these five slides.
            CarouselPuri.ItemsSource = carouselList1;

            string[] arrPlaces2 = new string[] { "New Digha Sea Beach", "Old Digha Sea Beach", "Biswa Bangla Park", "Digha Science Centre", "Amrabati Park" };
            string[] arrPlaces2Img = new string[] { "NewDigha.jpg", "olddigha.jpg", "BiswaBangla.jpg", "sciencepark.jpg", "Amrabati.jpg" };
            ObservableCollection<SlideModel> carouselList2 = new ObservableCollection<SlideModel>();
            for (int i = 0; i < arrPlaces2.Length; i++)
            {
                try
                {
                    // Image files for this carousel come from a separate subfolder of the same
                    // image path.
                    carouselList2.Add(new SlideModel { Title = arrPlaces2[i], ImagePath = "https://cityportal.example/mobile/puri/nearby-places/bhubaneswar/" + arrPlaces2Img[i] });
                }
                catch (Exception err)
                {

                }
            }
            CarouselBBSR.ItemsSource = carouselList2;


            //Cuttack
            string[] arrPlaces3 = new string[] { "Shimlipal National Park", "Sri Jagannath Temple", "Debakunda", "Joranda Water Fall", "Jubliee Park" };
            string[] arrPlaces3Img = new string[] { "Similipal.jpg", "jagannath.jpg", "devkund.jpg", "joranda.jpg", "jublee.jpg" };
            ObservableCollection<SlideModel> carouselList3 = new ObservableCollection<SlideModel>();
            for (int i = 0; i < arrPlaces3.Length; i++)
            {
                try
                {
                    // Same titles and file names as the first place list, but the images come from
                    // their own subfolder.
                    carouselList3.Add(new SlideModel { Title = arrPlaces3[i], ImagePath = "https://cityportal.example/mobile/puri/nearby-places/cuttack/" + arrPlaces3Img[i] });
                }
                catch (Exception err)
                {

                }
            }
            CarouselCuttack.ItemsSource = carouselList3;

            //Hotel List
            GetHotelList();
            //Travels List
            GetTravelsList();


        }
        /// <summary>
        /// Shows the update notice only when the server's number is strictly greater than the local
        /// one; a reply equal to it or lower leaves VersionFrame hidden.
        /// </summary>
        private async void CheckCurrentVersion()
        {
            // The local version that the server reply is compared against.
            int CurrentVersion = 15;
            try
            {

                string url = "https://api.appservice.example/api/purilord/GetPlayStoreVersion";
                // A new client is made on each call; the buffer limit of 256000 bytes makes a
                // larger reply throw, and the catch below absorbs it.
                var httpClient = new HttpClient
                {
                    BaseAddress = new Uri(url),
                    MaxResponseContentBufferSize = 256000
                };

                HttpResponseMessage response = await httpClient.GetAsync(url);
                // A non-success status throws here, so an error reply is never parsed as a
                // version.
                response.EnsureSuccessStatusCode();
                // Reads the body as bytes and decodes it as UTF-8.
                var buffer = response.Content.ReadAsByteArrayAsync().Result;
                var contents = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                // Strips one character from each end; for example, a four-character body "16" with
                // its surrounding quotes becomes 16, which is greater than 15 and shows the frame.
                contents = contents.Substring(1);
                contents = contents.Substring(0, contents.Length - 1);
                // Int32.Parse throws on any text that is not a whole number, and an empty body
                // already throws at the first Substring; in both cases the notice stays hidden.
                if (Int32.Parse(contents) > CurrentVersion)
                {
                    LblVersionMsg.Text =  "New Version is available";
                    VersionFrame.IsVisible = true;
                }
            }
            catch (Exception err)
            {

            }
        }
        /// <summary>
        /// Fetches hotel records and binds one slide per record that parses, keeping the server's
        /// order.
        /// </summary>
        private async void GetHotelList()
        {
            try
            {
                string url = "https://api.appservice.example/api/purilord/GetSelectedHotelList";
                var httpClient = new HttpClient
                {
                    BaseAddress = new Uri(url),
                    MaxResponseContentBufferSize = 256000
                };

                HttpResponseMessage response = await httpClient.GetAsync(url);
                response.EnsureSuccessStatusCode();
                var buffer = response.Content.ReadAsByteArrayAsync().Result;
                var contents = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                contents = contents.Substring(1);
                // Drops the first character and the last five; a body of 12 characters keeps 6,
                // and a body shorter than six characters throws, which leaves HotelCarousel
                // unbound.
                contents = contents.Substring(0, contents.Length - 5);

                // Splits into records on "+##+"; StringSplitOptions.None keeps empty records, and
                // those fail the field reads below and are skipped.
                string[] records = contents.Split(new[] { "+##+" }, StringSplitOptions.None);
                ObservableCollection<SlideHotelModel> hotelList = new ObservableCollection<SlideHotelModel>();
                for (int i = 0; i < records.Length; i++)
                {
                    // Each record needs at least seven fields, because indexes 5 and 6 are read.
                    // These reads sit inside the try, so a short record is skipped alone.
                    string[] fields = records[i].Split(new[] { "-!!-" }, StringSplitOptions.None);
                    try
                    {
                        // The image name uses the trimmed field 5, while IDNo keeps it untrimmed,
                        // so the two can differ by surrounding spaces.
                        var imageUrl = "https://cityportal.example/images/org/" + fields[5].Trim() + ".jpg";
                        hotelList.Add(new SlideHotelModel { IDNo = fields[5], HotelName = fields[0], Address = fields[1], ImagePath = imageUrl, WebURL = fields[6] });
                    }
                    catch (Exception err)
                    {

                    }
                }
                // Assigned only after every record is processed, so the carousel shows either
                // nothing or the whole parsed list.
                HotelCarousel.ItemsSource = hotelList;
            }
            catch (Exception err)
            {

            }
        }
        /// <summary>
        /// Mirrors the hotel load but builds SlideTravelModel items from the travels endpoint and
        /// binds them to TravelCarousel.
        /// </summary>
        private async void GetTravelsList()
        {
            try
            {
                string url = "https://api.appservice.example/api/purilord/GetSelectedTravelsList";
                var httpClient = new HttpClient
                {
                    BaseAddress = new Uri(url),
                    MaxResponseContentBufferSize = 256000
                };

                HttpResponseMessage response = await httpClient.GetAsync(url);
                response.EnsureSuccessStatusCode();
                var buffer = response.Content.ReadAsByteArrayAsync().Result;
                var contents = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                contents = contents.Substring(1);
                contents = contents.Substring(0, contents.Length - 5);

                string[] records = contents.Split(new[] { "+##+" }, StringSplitOptions.None);
                ObservableCollection<SlideTravelModel> travelList = new ObservableCollection<SlideTravelModel>();
                for (int i = 0; i < records.Length; i++)
                {
                    // Fields 0, 1, 5 and 6 are read inside the try below, so a record with too few
                    // fields is dropped and the loop goes on.
                    string[] fields = records[i].Split(new[] { "-!!-" }, StringSplitOptions.None);
                    try
                    {
                        // Field 5 names both the org image and IDNo, and field 6 becomes WebURL.
                        var imageUrl = "https://cityportal.example/images/org/" + fields[5].Trim() + ".jpg";
                        travelList.Add(new SlideTravelModel { IDNo = fields[5], TravelName = fields[0], Address = fields[1], ImagePath = imageUrl, WebURL =fields[6]});
                    }
                    catch (Exception err)
                    {

                    }
                }
                // If the body fails to parse before the loop, this line is never reached and the
                // carousel keeps no items.
                TravelCarousel.ItemsSource = travelList;

            }
            catch (Exception err)
            {

            }
        }
        /// <summary>
        /// Passes the tapped image's ClassId to Organization; unlike the hotel and travel handlers,
        /// any exception here is not caught.
        /// </summary>
        private async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            // Wrapping the page in a NavigationPage gives the modal page its own navigation bar.
            NavigationPage page = new NavigationPage(new Organization(((Image)sender).ClassId));
            await Navigation.PushModalAsync(page);
        }

        /// <summary>
        /// Opens MobilePage for the tapped hotel image, using its ClassId as the identifier;
        /// failures are swallowed.
        /// </summary>
        private async void HotelTapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            try
            {
                NavigationPage page = new NavigationPage(new MobilePage(((Image)sender).ClassId));
                await Navigation.PushModalAsync(page);
            }
            catch (Exception err)
            {

            }
        }
        private async void TravelTapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            try
            {
                // Same target page as the hotel tap, but this modal bar is orange with black text.
                NavigationPage page = new NavigationPage(new MobilePage(((Image)sender).ClassId))
                {
                    BarBackgroundColor = Color.FromHex("#FFA500"),
                    BarTextColor = Color.Black
                };
                await Navigation.PushModalAsync(page);
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Builds one tappable frame per festival record and appends it to EventLayout in server
        /// order.
        /// </summary>
        private async void GetEventList()
        {
            var url = "https://api.appservice.example/api/MarketPlace/FestivalsList/Cylenex";
            // Created outside the try, so only the request and parsing steps below are covered by
            // the catch.
            var httpClient = new HttpClient
            {
                BaseAddress = new Uri(url),
                MaxResponseContentBufferSize = 256000
            };
            try
            {


                HttpResponseMessage response = await httpClient.GetAsync(url);
                response.EnsureSuccessStatusCode();
                var buffer = response.Content.ReadAsByteArrayAsync().Result;
                var contents = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                contents = contents.Substring(1);
                // Same trimming as the list loads: one character off the front and five off the
                // end.
                contents = contents.Substring(0, contents.Length - 5);

                string[] records = contents.Split(new[] { "+##+" }, StringSplitOptions.None);
                for (int i = 0; i < records.Length; i++)
                {
                    // There is no try per record, so a record with fewer than three fields throws
                    // and stops the loop; frames already added stay and later records are skipped.
                    string[] fields = records[i].Split(new[] { "-!!-" }, StringSplitOptions.None);
                    // Field 2, trimmed, names the image; field 0 is the festival name and field 1
                    // the date.
                    var imageUrl = "https://festivals.example/images/festivals/" + fields[2].Trim() + ".jpg";
                    Image image = new Image
                    {
                        Source = imageUrl,
                        HeightRequest = 130,
                        WidthRequest = 360,
                        Aspect = Aspect.AspectFill,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                    };

                    Label lblFestName = new Label
                    {
                        Text = fields[0],
                        FontSize = 20,
                        TextColor = Color.Black,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center
                    };

                    Label lblEventDate = new Label
                    {
                        Text = fields[1],
                        FontSize = 20,
                        TextColor = Color.Black,
                        FontAttributes = FontAttributes.Bold,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalTextAlignment = TextAlignment.Center
                    };

                    // The children are added in a fixed order (image, name, date), and
                    // OnFrameTapped reads them back by that position.
                    var stackLayout = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };
                    stackLayout.Children.Add(image);
                    stackLayout.Children.Add(lblFestName);
                    stackLayout.Children.Add(lblEventDate);

                    var frame = new Frame
                    {
                        Content = stackLayout,
                        BackgroundColor = Color.Transparent,
                        HorizontalOptions = LayoutOptions.Center,
                        VerticalOptions = LayoutOptions.Center,

                    };
                    // Each frame gets its own recognizer, so OnFrameTapped receives the tapped
                    // frame as sender.
                    TapGestureRecognizer tgr = new TapGestureRecognizer();
                    tgr.Tapped += OnFrameTapped;
                    frame.GestureRecognizers.Add(tgr);
                    EventLayout.Children.Add(frame);


                }
            }
            catch (Exception err)
            {

            }
        }
        /// <summary>
        /// Reads the label texts of a tapped event frame by their child position into local
        /// variables.
        /// </summary>
        void OnFrameTapped(object sender, EventArgs args)
        {
            try
            {
                Frame boundView = (Frame)sender;

                string headerString = string.Empty;
                string urlString = string.Empty;
                string classIdString = string.Empty;

                View view = boundView.Content;
                // Compares exact runtime types, so a subclass of StackLayout or Label would not
                // match.
                if (view.GetType() == typeof(StackLayout))
                {
                    IList<View> children = ((StackLayout)view).Children;
                    // Index 1 is the name label and index 2 the date label, matching the order
                    // used in GetEventList.
                    var view2 = children[1];
                    if (view2.GetType() == typeof(Label))
                    {
                        string text;
                        text = ((Label)view2).Text;
                    }
                    var view3 = children[2];
                    if (view3.GetType() == typeof(Label))
                    {
                        string text;

                        text = ((Label)view3).Text;

                    }
                    var view4 = children[3];
                    if (view4.GetType() == typeof(Label))
                    {
                        string text;
                        text = ((Label)view4).Text;

                    }
                }
            }
            catch (Exception err)
            {

            }
        }
        /// <summary>
        /// Opens PageDetails for the tapped image; the returned task is not awaited, so this
        /// handler returns before the push finishes.
        /// </summary>
        void OnImageNameTapped(object sender, EventArgs args)
        {
            Image boundView = (Image)sender;
            Navigation.PushModalAsync(new PageDetails(boundView.ClassId));
        }

        /// <summary>
        /// Maps the button's ClassId to a fixed title and link, then opens the share sheet.
        /// </summary>
        private async void BtnShare_Clicked(object sender, EventArgs e)
        {
            var id = ((Button)sender).ClassId;
            var Title = "";
            var UrlString = "";
            // A null ClassId throws a NullReferenceException here; an id that matches no branch
            // leaves Title and UrlString empty.
            if (id.Equals("PuriShare1"))
            {
                Title = "Lord Jagannath, Puri, Odisha";
                UrlString = "https://cityportal.example/lordjagannath.aspx";
            }
            else if (id.Equals("PuriShare2"))
            {
                Title = "Shri Jagannath Temple, Puri";
                UrlString = "https://cityportal.example/ShriJagannathTemple.aspx";
            }
            else if (id.Equals("PuriShare3"))
            {
                Title = "Puri Sea Beach";
                UrlString = "https://cityportal.example/SeaBeach.aspx";
            }
            else if (id.Equals("PuriShare4"))
            {
                Title = "Gundicha Temple";
                UrlString = "https://cityportal.example/GundichaTemple.aspx";
            }
            else if (id.Equals("PuriShare5"))
            {
                Title = "Shri Bimala Shaktipeetha";
                UrlString = "https://cityportal.example/ShriBimalaShaktipeetha.aspx";

            }
            else if (id.Equals("PuriShare6"))
            {
                Title = "Puri Swargadwar";
                UrlString = "https://cityportal.example/PuriSwargadwar.aspx";
            }
            else if (id.Equals("PuriShare7"))
            {
                Title = "Sudarsan Crafts Museum";
                UrlString = "https://cityportal.example/SudarsanCraftsMuseum.aspx";
            }
            else if (id.Equals("PuriShare8"))
            {
                Title = "Narendra Pokhari";
                UrlString = "https://cityportal.example/NarendraPokhari.aspx";
            }
            else if (id.Equals("PuriShare9"))
            {
                Title = "Bedi Hanuman Temple";
                UrlString = "https://cityportal.example/BediHanumanTemple.aspx";
            }
            else if (id.Equals("PuriShare10"))
            {
                Title = "Lokanath Temple";
                UrlString = "https://cityportal.example/LokanathTemple.aspx";
            }
            else if (id.Equals("PuriShare11"))
            {
                Title = "Mausi Maa Temple Puri";
                UrlString = "https://cityportal.example/MausiMaaTemplePuri.aspx";
            }
            else if (id.Equals("PuriShare12"))
            {
                Title = "Govardhan Peetham Sankaracharya Mutt";
                UrlString = "https://cityportal.example/GovardhanPeethamSankaracharyaMutt.aspx";
            }
            else if (id.Equals("PuriShare13"))
            {
                Title = "Sakhi Gopal Temple";
                UrlString = "https://cityportal.example/SakhiGopalTemple.aspx";
            }
            else if (id.Equals("PuriShare14"))
            {
                Title = "Atharanala Bridge";
                UrlString = "https://cityportal.example/AtharanalaBridge.aspx";
            }
            else if (id.Equals("PuriShare15"))
            {
                Title = "Gurudwara Arati Sahib";
                UrlString = "https://cityportal.example/GurudwaraAratiSahib.aspx";
            }
            else if (id.Equals("PuriShare16"))
            {
                Title = "Mahatma Gandhi Park";
                UrlString = "https://cityportal.example/MahatmaGandhiPark.aspx";
            }
            else if (id.Equals("PuriShare17"))
            {
                Title = "Light House Beach";
                UrlString = "https://cityportal.example/LightHouseBeach.aspx";
            }
            else if (id.Equals("PuriShare18"))
            {
                Title = "Siruli Mohavir Temple";
                UrlString = "https://cityportal.example/SiruliMohavirTemple.aspx";
            }
            else if (id.Equals("PuriShare19"))
            {
                Title = "Harachandi Temple";
                UrlString = "https://cityportal.example/HarachandiTemple.aspx";
            }
            else if (id.Equals("PuriShare20"))
            {
                Title = "Markendeya Tank";
                UrlString = "https://cityportal.example/MarkendeyaTank.aspx";
            }
            else if (id.Equals("PuriShare21"))
            {
                Title = "Tota Gopinath Temple";
                UrlString = "https://cityportal.example/TotaGopinathTemple.aspx";
            }
            else if (id.Equals("PuriShare22"))
            {
                Title = "Swetaganga Tank";
                UrlString = "https://cityportal.example/SwetagangaTank.aspx";
            }
            // Runs even when no id matched, sharing empty strings in that case.
            await ShareUri(Title,UrlString);
        }
        /// <summary>
        /// Passes the button's ClassId to LocationPage; the push is not awaited.
        /// </summary>
        private void BtnLocation_Clicked(object sender, EventArgs e)
        {
            var id = ((Button)sender).ClassId;
            Navigation.PushModalAsync(new LocationPage(id));
        }
        /// <summary>
        /// Like the location button, but opens PageDetails with the button's ClassId.
        /// </summary>
        private void BtnDetails_Clicked(object sender, EventArgs e)
        {
            var id = ((Button)sender).ClassId;
            Navigation.PushModalAsync(new PageDetails(id));
        }
        /// <summary>
        /// Opens NearbyPlaces with no identifier, so it does not depend on which button was
        /// pressed.
        /// </summary>
        private void BtnNearByPlaces_Clicked(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new NearbyPlaces());
        }
        /// <summary>
        /// Opens the platform share sheet from Xamarin.Essentials with the link and title; the task
        /// completes when the request returns.
        /// </summary>
        public async Task ShareUri( string header, string uri)
        {
            await Share.RequestAsync(new ShareTextRequest
            {
                Uri = uri,
                Title = header
            });
        }
        /// <summary>
        /// Opens a WhatsApp chat with a fixed number and prefilled text through Chat.Open.
        /// </summary>
        private void OnChatImageTapped(object sender, EventArgs args)
        {

            try
            {
                Chat.Open("+910000000000", "My Cylenex: ");
            }
            catch (Exception ex)
            {
                // Any exception from Chat.Open is reported as WhatsApp not being installed; the
                // alert is not awaited.
                DisplayAlert("Not Installed", "Whatsapp Not Installed", "ok");
            }
        }
    }
}

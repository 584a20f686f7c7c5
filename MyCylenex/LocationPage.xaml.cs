/*
 * Shows one place, chosen by an identifier passed to the constructor. The identifier is compared
 * with a fixed set of names to pick a heading for the label. It is then appended to a fixed query
 * string so that the web view loads that place's page. Both steps run in one try block, so any
 * exception skips the remaining steps and is discarded, and the page still opens.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationPage : ContentPage
    {
        /// <summary>
        /// ClassId is matched against PuriLocation1 to PuriLocation22 and is also sent to the
        /// server as the sldeno value.
        /// </summary>
        public LocationPage(string ClassId)
        {
            // Must run first, because lblHeader and webview are created from the XAML here and are
            // null before it.
            InitializeComponent();
           
            try
            {
                // Starts empty, so an unmatched identifier such as PuriLocation23 leaves the label
                // blank while the web view still loads.
                string headername = "";
                // string.Equals is ordinal and case-sensitive, so an exact match is needed and
                // PuriLocation1 never matches PuriLocation10 to PuriLocation19. A null ClassId
                // throws here, and the catch leaves both the label and the web view unset.
                if (ClassId.Equals("PuriLocation1"))
                {
                    headername = "Lord Jagannath, Puri, Odisha";
                }
                else if (ClassId.Equals("PuriLocation2"))
                {
                    headername = "Shri Jagannath Temple, Puri";
                }
                else if (ClassId.Equals("PuriLocation3"))
                {
                    headername = "Puri Sea Beach";
                }
                else if (ClassId.Equals("PuriLocation4"))
                {
                    headername = "Gundicha Temple";
                }
                else if (ClassId.Equals("PuriLocation5"))
                {
                    headername = "Shri Bimala Shaktipeetha";
                }
                else if (ClassId.Equals("PuriLocation6"))
                {
                    headername = "Puri Swargadwar";
                }
                else if (ClassId.Equals("PuriLocation7"))
                {
                    headername = "Sudarsan Crafts Museum";
                }
                else if (ClassId.Equals("PuriLocation8"))
                {
                    headername = "Narendra Pokhari";
                }
                else if (ClassId.Equals("PuriLocation9"))
                {
                    headername = "Bedi Hanuman Temple";
                }
                else if (ClassId.Equals("PuriLocation10"))
                {
                    headername = "Lokanath Temple";
                }
                else if (ClassId.Equals("PuriLocation11"))
                {
                    headername = "Mausi Maa Temple Puri";
                }
                else if (ClassId.Equals("PuriLocation12"))
                {
                    headername = "Govardhan Peetham Sankaracharya Mutt";
                }
                else if (ClassId.Equals("PuriLocation13"))
                {
                    headername = "Sakhi Gopal Temple";
                }
                else if (ClassId.Equals("PuriLocation14"))
                {
                    headername = "Atharanala Bridge";
                }
                else if (ClassId.Equals("PuriLocation15"))
                {
                    headername = "Gurudwara Arati Sahib";
                }
                else if (ClassId.Equals("PuriLocation16"))
                {
                    headername = "Mahatma Gandhi Park";
                }
                else if (ClassId.Equals("PuriLocation17"))
                {
                    headername = "Light House Beach";
                }
                else if (ClassId.Equals("PuriLocation18"))
                {
                    headername = "Siruli Mohavir Temple";
                }
                else if (ClassId.Equals("PuriLocation19"))
                {
                    headername = "Harachandi Temple";
                }
                else if (ClassId.Equals("PuriLocation20"))
                {
                    headername = "Markendeya Tank";
                }
                else if (ClassId.Equals("PuriLocation21"))
                {
                    headername = "Tota Gopinath Temple";
                }
                else if (ClassId.Equals("PuriLocation22"))
                {
                    headername = "Swetaganga Tank";
                }
                // Assigned once after the chain, so every branch and the no-match case share this
                // one line.
                lblHeader.Text = headername;

                // The identifier goes in as given and is sent even when no heading matched; for
                // example, PuriLocation3 gives a query ending in sldeno=PuriLocation3.
                var url = "https://tourmaps.example/locationview/Default.aspx?sldeno=" + ClassId;
                webview.Source = url;
            }
            catch (Exception)
            {
            }
        }
    }
}

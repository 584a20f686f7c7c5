/*
 * Builds a details page for one place from a string key. The constructor runs the key through a
 * chain of exact string comparisons to pick a heading, then writes that heading to lblHeader. It
 * then points webview at a fixed URL whose query value is the same key. Both controls come from
 * the XAML, so InitializeComponent has to run first. Any exception in the mapping or loading is
 * caught and discarded.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageDetails : ContentPage
    {
        /// <summary>
        /// ClassId is the only input and is not stored. It chooses both the heading text and the
        /// web content.
        /// </summary>
        public PageDetails(String ClassId)
        {
            // This call creates lblHeader and webview, so it must run before the try block uses
            // them. Before it runs, those fields are null.
            InitializeComponent();
            try
            {
                // SldeHeader starts empty. A key that matches no branch, such as "PuriDetails23",
                // leaves the label blank, but the web view still loads for that key.
                String SldeHeader = "";
                // Equals here is ordinal and case-sensitive, so "puridetails1" matches nothing. A
                // null ClassId throws at this first comparison and goes to the catch, which leaves
                // both controls unset.
                if (ClassId.Equals("PuriDetails1"))
                {
                    SldeHeader = "Lord Jagannath, Puri, Odisha";
                }
                else if (ClassId.Equals("PuriDetails2"))
                {
                    SldeHeader = "Shri Jagannath Temple, Puri";
                }
                else if (ClassId.Equals("PuriDetails3"))
                {
                    SldeHeader = "Puri Sea Beach";
                }
                else if (ClassId.Equals("PuriDetails4"))
                {
                    SldeHeader = "Gundicha Temple";
                }
                else if (ClassId.Equals("PuriDetails5"))
                {
                    SldeHeader = "Shri Bimala Shaktipeetha";
                }
                else if (ClassId.Equals("PuriDetails6"))
                {
                    SldeHeader = "Puri Swargadwar";
                }
                else if (ClassId.Equals("PuriDetails7"))
                {
                    SldeHeader = "Sudarsan Crafts Museum";
                }
                else if (ClassId.Equals("PuriDetails8"))
                {
                    SldeHeader = "Narendra Pokhari";
                }

                else if (ClassId.Equals("PuriDetails9"))
                {
                    SldeHeader = "Bedi Hanuman Temple";
                }
                else if (ClassId.Equals("PuriDetails10"))
                {
                    // Because each comparison is exact equality, "PuriDetails10" is never caught
                    // by the earlier "PuriDetails1" branch. The order of the branches therefore
                    // does not change the result.
                    SldeHeader = "Lokanath Temple";
                }

                else if (ClassId.Equals("PuriDetails11"))
                {
                    SldeHeader = "Mausi Maa Temple Puri";
                }
                else if (ClassId.Equals("PuriDetails12"))
                {
                    SldeHeader = "Govardhan Peetham Sankaracharya Mutt";
                }
                else if (ClassId.Equals("PuriDetails13"))
                {
                    SldeHeader = "Sakhi Gopal Temple";
                }

                else if (ClassId.Equals("PuriDetails14"))
                {
                    SldeHeader = "Atharanala Bridge";
                }

                else if (ClassId.Equals("PuriDetails15"))
                {
                    SldeHeader = "Gurudwara Arati Sahib";
                }
                else if (ClassId.Equals("PuriDetails16"))
                {
                    SldeHeader = "Mahatma Gandhi Park";
                }
                else if (ClassId.Equals("PuriDetails17"))
                {
                    SldeHeader = "Light House Beach";
                }
                else if (ClassId.Equals("PuriDetails18"))
                {
                    SldeHeader = "Siruli Mohavir Temple";
                }
                else if (ClassId.Equals("PuriDetails19"))
                {
                    SldeHeader = "Harachandi Temple";
                }
                else if (ClassId.Equals("PuriDetails20"))
                {
                    SldeHeader = "Markendeya Tank";
                }

                else if (ClassId.Equals("PuriDetails21"))
                {
                    SldeHeader = "Tota Gopinath Temple";
                }


                else if (ClassId.Equals("PuriDetails22"))
                {
                    SldeHeader = "Swetaganga Tank";
                }

                else if (ClassId.Equals("BhubaneswarShare1"))
                {
                    // Keys with this second prefix start again at 1. The same number maps to a
                    // different heading depending on the prefix, so "PuriDetails1" and
                    // "BhubaneswarShare1" give different headings.
                    SldeHeader = "Nandankanan Zoological Park";
                }
                else if (ClassId.Equals("BhubaneswarShare2"))
                {
                    SldeHeader = "Dhauli Giri Hills";
                }
                else if (ClassId.Equals("BhubaneswarShare3"))
                {
                    SldeHeader = "Museum of Tribal Arts and Artifacts";
                }
                else if (ClassId.Equals("BhubaneswarShare4"))
                {
                    SldeHeader = "Lingaraja Temple";
                }
                else if (ClassId.Equals("BhubaneswarShare5"))
                {
                    SldeHeader = "Khandagiri Caves";
                }
                else if (ClassId.Equals("BhubaneswarShare6"))
                {
                    SldeHeader = "Ram Mandir";
                }
                else if (ClassId.Equals("BhubaneswarShare7"))
                {
                    SldeHeader = "Mukteswara Temple";
                }
                else if (ClassId.Equals("BhubaneswarShare8"))
                {
                    SldeHeader = "Rajarani Temple";
                }
                else if (ClassId.Equals("BhubaneswarShare9"))
                {
                    SldeHeader = "Odisha State Museum";
                }
                else if (ClassId.Equals("BhubaneswarShare10"))
                {
                    SldeHeader = "ISKCON Temple";
                }
                else if (ClassId.Equals("BhubaneswarShare11"))
                {
                    SldeHeader = "Kalinga Stadium";
                }
                else if (ClassId.Equals("BhubaneswarShare12"))
                {
                    SldeHeader = "Parasurameswara Temple";
                }
                // This runs after the chain whether or not a key matched. When nothing matched,
                // the label is overwritten with an empty string.
                lblHeader.Text = SldeHeader;
                // ClassId is appended as is, so the page receives the key exactly as given. For
                // example, "PuriDetails3" becomes the final query value.
                String url = "https://markets.example/webview/Default.aspx?sldeno=" + ClassId;
                // The string converts implicitly to a URL web view source, and this assignment is
                // what starts the page loading.
                webview.Source = url;
            }
            catch (Exception ex) { }

        }
    }
}

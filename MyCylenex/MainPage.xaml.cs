/*
 * Lets the user pick a top-level category and fills a second picker with that category's
 * subcategories. The constructor attaches a handler to the first picker's selection event. On each
 * change the handler empties the second picker, compares the chosen item's text with a fixed chain
 * of names, and adds the matching name's entries in array order. Matching is by display text, so
 * an item whose text matches no name leaves the second picker empty.
 */
using System;
using Xamarin.Forms;

namespace MyCylenex
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
            // Attached after InitializeComponent because SearchPicker exists only once the XAML
            // has loaded; each page instance attaches it once.
            SearchPicker.SelectedIndexChanged += OnPickerSelectedIndexChanged;
        }
        /// <summary>
        /// Casts the sender to Picker, so it only works as a handler for Picker events.
        /// </summary>
        void OnPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            // Cleared first and unconditionally, so old and new subcategories never mix. It stays
            // empty when nothing is selected or when the chosen name adds nothing.
            SubMenuPicker.Items.Clear();
            var picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            // SelectedIndex is -1 when no item is selected, and using -1 to index Items would
            // throw.
            if (selectedIndex != -1)
            {
                // The display text picks the branch, and Equals compares it ordinally and
                // case-sensitively, so the text must match a name exactly.
                string menuname = picker.Items[selectedIndex];
                if (menuname.Equals("Latest In Cylenex"))
                {
                    // Entries are added in array order, so New Opening becomes index 0 of the
                    // second picker.
                    string[] LatestInCylenex = { "New Opening", "Offers & Discounts", "Upcoming & Current Events" };
                    for (int i = 0; i < LatestInCylenex.Length; i++)
                    {
                        SubMenuPicker.Items.Add(LatestInCylenex[i]);
                    }
                }
                else if (menuname.Equals("Places To Visit"))
                {

                }
                else if (menuname.Equals("Hotels"))
                {
                    string[] Hotels = { "Top Ten Hotels", "Budget Hotels" };
                    for (int i = 0; i < Hotels.Length; i++)
                    {
                        SubMenuPicker.Items.Add(Hotels[i]);
                    }
                }
                else if (menuname.Equals("Resturants"))
                {
                    string[] Resturents = { "Top Ten Resturants", "Pure Veg Resturants" };
                    for (int i = 0; i < Resturents.Length; i++)
                    {
                        SubMenuPicker.Items.Add(Resturents[i]);
                    }
                }
                else if (menuname.Equals("Fast Food Resturants"))
                {
                    // A one-entry array still goes through the loop and gives the second picker a
                    // single item at index 0.
                    string[] Resturents = { "Best Fast Food Resturants" };
                    for (int i = 0; i < Resturents.Length; i++)
                    {
                        SubMenuPicker.Items.Add(Resturents[i]);
                    }
                }
                else if (menuname.Equals("Tour & Travels"))
                {

                }
                else if (menuname.Equals("Schools"))
                {
                    string[] Schools = { "CBSE Schools", "ICSE Schools", "Odia Medium Schools" };
                    for (int i = 0; i < Schools.Length; i++)
                    {
                        SubMenuPicker.Items.Add(Schools[i]);
                    }
                }
                else if (menuname.Equals("Higher Secondary Schools"))
                {
                    string[] Hschools = { "CBSE Medium", "Odia Medium" };
                    for (int i = 0; i < Hschools.Length; i++)
                    {
                        SubMenuPicker.Items.Add(Hschools[i]);
                    }
                }
                else if (menuname.Equals("Colleges"))
                {
                    // Ten entries, so for this choice the second picker holds indexes 0 to 9, from
                    // Engineering Courses to B.Ed. & M.Ed.
                    string[] Colleges = { "Engineering Courses", "Medical Courses", "Alternative Medicine Courses", "Law"
                                            , "Management Courses", "Bachelor of Science (B.Sc.)", "BCA & MCA"
                                            , "Bachelor of Arts (B.A.)", "Bachelor of Commerce (B.Com.)", "B.Ed. & M.Ed."};
                    for (int i = 0; i < Colleges.Length; i++)
                    {
                        SubMenuPicker.Items.Add(Colleges[i]);
                    }
                }
                else if (menuname.Equals("Training Institutes"))
                {
                    string[] Training = { "Spoken English", "Coaching Centers" };
                    for (int i = 0; i < Training.Length; i++)
                    {
                        SubMenuPicker.Items.Add(Training[i]);
                    }
                }
                else if (menuname.Equals("Hospitals"))
                {

                }
                else if (menuname.Equals("Nursing Homes"))
                {

                }
                else if (menuname.Equals("Clinics"))
                {
                    // As with the fast food branch, this adds one item, so Physiotherapy Clinics
                    // is the second picker's only entry.
                    string[] Clinics = { "Physiotherapy Clinics" };
                    for (int i = 0; i < Clinics.Length; i++)
                    {
                        SubMenuPicker.Items.Add(Clinics[i]);
                    }
                }
                else if (menuname.Equals("Shops"))
                {

                }
                else if (menuname.Equals("Department Stores"))
                {

                }
                else if (menuname.Equals("Manufacturers"))
                {

                }
                else if (menuname.Equals("Services"))
                {
                }
                else if (menuname.Equals("NGOs"))
                {
                }
            }
        }
    }
}

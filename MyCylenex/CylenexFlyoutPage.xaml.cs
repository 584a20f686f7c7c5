/*
 * Hosts a flyout menu whose picked entry is turned into a new page by reflection, shown inside
 * navigation as the detail area, after which the menu closes.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MyCylenex;

namespace MyCylenex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CylenexFlyoutPage : FlyoutPage
    {
        public CylenexFlyoutPage()
        {
            InitializeComponent();
            FlyoutPage.ListView.ItemSelected += ListView_ItemSelected;
        }

        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as CylenexFlyoutPageFlyoutMenuItem;
            if (item == null)
                return;

            // The entry's TargetType needs a parameterless constructor and must derive from Page,
            // or this line throws.
            var page = (Page)Activator.CreateInstance(item.TargetType);
            page.Title = item.Title;

            Detail = new NavigationPage(page);
            IsPresented = false;

            // Clearing the selection lets tapping the same entry raise ItemSelected again.
            FlyoutPage.ListView.SelectedItem = null;
        }
    }
}

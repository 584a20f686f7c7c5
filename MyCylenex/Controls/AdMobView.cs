/*
 * Declares a view with a bindable string property AdUnitId that defaults to empty, so XAML,
 * bindings and styles can set it.
 */
using Xamarin.Forms;

namespace MyCylenex.Controls
{
    public class AdMobView : View
    {
        public static readonly BindableProperty AdUnitIdProperty = BindableProperty.Create(
            "AdUnitId",
            typeof(string),
            typeof(AdMobView),
            string.Empty);

        public string AdUnitId
        {
            get { return (string)GetValue(AdUnitIdProperty); }
            set { SetValue(AdUnitIdProperty, value); }
        }
    }
}

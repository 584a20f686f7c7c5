using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace MyCylenex.Controls
{
    /// <summary>
    /// A card that scrolls within itself; StackImage is the card's picture.
    /// </summary>
    public class StackButton : ScrollView
    {
        public Image StackImage => ((Layout<View>)Content).Children.OfType<Image>().First();

        public Task ScrollTo(Element element, bool animated) => ScrollToAsync(element, ScrollToPosition.MakeVisible, animated);

        public Task ScrollTo(double x, double y, bool animated) => ScrollToAsync(x, y, animated);
    }
}

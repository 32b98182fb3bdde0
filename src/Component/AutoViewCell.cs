using Xamarin.Forms;

namespace VallaRel.Component
{
    /// <summary>
    /// A ViewCell for lists with uneven rows: each time it appears, its row is resized to its
    /// content.
    /// </summary>
    public class AutoViewCell : ViewCell
    {
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ForceUpdateSize();
        }
    }
}

using Xamarin.Forms;

namespace VallaRel.Component
{
    /// <summary>
    /// A label in the Font Awesome font, so its text is one of the FontAwesomeIcons glyphs.
    /// </summary>
    public class FontAwesomeLabel : Label
    {
        public FontAwesomeLabel()
        {
            FontFamily = "FontAwesome";
        }
    }
}

using System;

namespace VallaRel.View.MenuItem
{
    /// <summary>
    /// One entry of the drawer menu: selecting it shows a new page of TargetType as the detail.
    /// </summary>
    public class MasterPageItem
    {
        public string Title { get; set; }

        /// <summary>
        /// A Font Awesome glyph from FontAwesomeIcons, shown by a FontAwesomeLabel.
        /// </summary>
        public string Icon { get; set; }

        public Type TargetType { get; set; }
    }
}

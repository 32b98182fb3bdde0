namespace VallaRel.Utilities
{
    /// <summary>
    /// Font Awesome glyphs of the drawer menu, shown in a FontAwesomeLabel.
    /// </summary>
    public static class FontAwesomeIcons
    {
        public const string ICON_NEWS = "\uf1ea";
        public const string ICON_EVENTS = "\uf073";
        public const string ICON_TEAMS = "\uf0c0";
        public const string ICON_COMMUNITY = "\uf091";
        public const string ICON_TICKER = "\uf086";
        public const string ICON_SETTINGS = "\uf013";
        public const string ICON_QUESTION = "\uf128";
    }
}

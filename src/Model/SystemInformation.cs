namespace VallaRel.Model
{
    /// <summary>
    /// One row of the information page: what is shown and its value.
    /// </summary>
    public class SystemInformation
    {
        #region Properties
        public string SettingLabel { get; set; }

        public string SettingValue { get; set; }
        #endregion
    }
}

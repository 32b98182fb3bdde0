/*
 * Shows a page of app and device details as label/value rows. The constructor binds the list to an
 * observable collection, and an async method fills it once the App Center install ID has been
 * fetched.
 */
using System;
using System.Collections.ObjectModel;
using VallaRel.DependencyServiceInterface;
using VallaRel.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter;
using Plugin.DeviceInfo;
using VallaRel.Utilities;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace VallaRel.View.Page
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppInformationPage : ContentPage
    {
        /// <summary>
        /// Set as the list's item source, so rows added later still show up because the collection
        /// raises change notifications.
        /// </summary>
        ObservableCollection<SystemInformation> observableCollection = new ObservableCollection<SystemInformation>();
        public AppInformationPage()
        {
            InitializeComponent();
            // Returns at its first await, so ItemsSource is set before any row is added. The rows
            // then arrive afterwards, in the order they are added.
            GetSupportInformation();

            SystemInformationList.ItemsSource = observableCollection;
        }
        private async void GetSupportInformation()
        {

            Guid? installId = await AppCenter.GetInstallIdAsync();
            DependencyService.Get<IAppVersionProvider>();

            // If the install ID has no value, the nullable's ToString gives an empty string
            // instead of throwing.
            observableCollection.Add(new SystemInformation() { SettingLabel = "AppCenter ID", SettingValue = installId.ToString() });
            observableCollection.Add(new SystemInformation() { SettingLabel = "App Build", SettingValue = CrossDeviceInfo.Current.AppBuild });
            observableCollection.Add(new SystemInformation() { SettingLabel = "App Version", SettingValue = CrossDeviceInfo.Current.AppVersion });
            observableCollection.Add(new SystemInformation() { SettingLabel = "Device Name", SettingValue = CrossDeviceInfo.Current.DeviceName });
            // Enum values such as the idiom and platform are shown by their names through
            // ToString.
            observableCollection.Add(new SystemInformation() { SettingLabel = "Idiom", SettingValue = CrossDeviceInfo.Current.Idiom.ToString() });
            observableCollection.Add(new SystemInformation() { SettingLabel = "Manufacturer", SettingValue = CrossDeviceInfo.Current.Manufacturer });
            observableCollection.Add(new SystemInformation() { SettingLabel = "Model", SettingValue = CrossDeviceInfo.Current.Model });
            observableCollection.Add(new SystemInformation() { SettingLabel = "Platform", SettingValue = CrossDeviceInfo.Current.Platform.ToString() });
            observableCollection.Add(new SystemInformation() { SettingLabel = "Version", SettingValue = CrossDeviceInfo.Current.Version });
        }
    }
}

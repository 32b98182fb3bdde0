// Stand-in for Microsoft.AppCenter.Crashes (not served here): only the service type that the app
// hands to AppCenter.Start.
namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
    }
}

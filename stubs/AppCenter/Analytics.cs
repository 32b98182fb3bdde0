// Stand-in for Microsoft.AppCenter.Analytics (not served here): only the service type that the app
// hands to AppCenter.Start.
namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}

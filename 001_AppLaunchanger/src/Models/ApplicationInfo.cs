/*
 * An immutable record of one launchable application: its icon image, display name and file path,
 * set once by the constructor and exposed through read-only properties.
 */
using System.Windows.Media.Imaging;

namespace AppLaunchanger.Models
{
    public class ApplicationInfo
    {
        public BitmapSource ApplicationImage { get; }
        public string ApplicationName { get; }
        public string ApplicationPath { get; }

        public ApplicationInfo(BitmapSource applicationImage, string applicationName, string applicationPath)
        {
            ApplicationImage = applicationImage;
            ApplicationName = applicationName;
            ApplicationPath = applicationPath;
        }
    }
}

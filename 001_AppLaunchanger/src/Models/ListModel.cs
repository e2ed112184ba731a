/*
 * Builds one list row from an ApplicationInfo by copying its image, name and path, and adds
 * display state: an integer border value, a normal-mode flag, a sub key name and an edit-mode
 * visibility. All properties stay settable afterwards, and a null appInfo makes the constructor
 * throw a NullReferenceException.
 */
using AppLaunchanger.Interfaces;
using System.Windows;
using System.Windows.Media.Imaging;

namespace AppLaunchanger.Models
{
    public sealed class ListModel : IListModel
    {
        public ListModel(ApplicationInfo appInfo, int borderEditable, bool isNormalMode, string subKeyName, Visibility visibilityEditMode)
        {
            ApplicationImage = appInfo.ApplicationImage;
            ApplicationName = appInfo.ApplicationName;
            ApplicationPath = appInfo.ApplicationPath;
            BorderEditable = borderEditable;
            IsNormalMode = isNormalMode;
            SubKeyName = subKeyName;
            VisibilityEditMode = visibilityEditMode;
        }

        public BitmapSource ApplicationImage { get; set; }
        public string ApplicationName { get; set; }
        public string ApplicationPath { get; set; }
        public int BorderEditable { get; set; }
        public bool IsNormalMode { get; set; }
        public string SubKeyName { get; set; }
        public Visibility VisibilityEditMode { get; set; }
    }
}

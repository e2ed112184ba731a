using System.Windows;
using System.Windows.Media.Imaging;

namespace AppLaunchanger.Interfaces
{
    /// <summary>
    /// Bindable state of one list item. BorderEditable, IsNormalMode and VisibilityEditMode carry
    /// the display mode.
    /// </summary>
    public interface IListModel
    {
        BitmapSource ApplicationImage { get; set; }
        string ApplicationName { get; set; }
        string ApplicationPath { get; set; }
        int BorderEditable { get; set; }
        bool IsNormalMode { get; set; }
        string SubKeyName { get; set; }
        Visibility VisibilityEditMode { get; set; }
    }
}

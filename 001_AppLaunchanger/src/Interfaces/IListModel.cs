using System.Windows;
using System.Windows.Media.Imaging;

namespace AppLaunchanger.Interfaces
{
    // インターフェース
    /// <summary>
    /// Bindable state of one list item. BorderEditable, IsNormalMode and VisibilityEditMode carry
    /// the display mode.
    /// Per-tile display state; the view models forward their properties to these members.
    /// </summary>
    public interface IListModel
    {
        int BorderEditable { get; set; }
        bool IsNormalMode { get; set; }
        string SubKeyName { get; set; }
        Visibility VisibilityEditMode { get; set; }

        BitmapSource ApplicationImage { get; set; }
        string ApplicationName { get; set; }
        string ApplicationPath { get; set; }
    }
}

using System.Windows;
using System.Windows.Media.Imaging;

namespace AppLaunchanger.Interfaces
{
    // インターフェース
    public interface IListModel
    {
        /// <summary>
        /// Per-tile display state; the view models forward their properties to these members.
        /// </summary>
        int BorderEditable { get; set; }
        bool IsNormalMode { get; set; }
        string SubKeyName { get; set; }
        Visibility VisibilityEditMode { get; set; }

        BitmapSource ApplicationImage { get; set; }
        string ApplicationName { get; set; }
        string ApplicationPath { get; set; }
    }
}

/*
 * Lets the user move the main window by dragging it with the left mouse button.
 */
namespace BuzzerControl;

using System.Windows.Input;

public partial class MainWindow
{
    public MainWindow()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// ウィンドウ移動を可能にする
    /// </summary>
    private void Window_MouseLeftButtonDown(
        object sender,
        MouseButtonEventArgs e)
    {
        // DragMove requires the left button to be down, so the press state is checked first.
        if (e.ButtonState == MouseButtonState.Pressed)
        {
            DragMove();
        }
    }
}

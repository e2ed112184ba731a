/*
 * Lets the window be dragged by pressing the left button anywhere on it, and, when the view model
 * is in maximini mode, turns a restore from minimized into maximized.
 */
using System;
using System.Windows;
using System.Windows.Input;

using AppLaunchanger.ViewModels;

namespace AppLaunchanger
{
    public partial class MainWindow : Window
    {
        private WindowState _lastState;
        MainWindowViewModel viewModel;

        public MainWindow()
        {
            InitializeComponent();

            this.StateChanged += new EventHandler(MainWindow_StateChanged);
            // The view model comes from the DataContext set before this line runs; if it is not a
            // MainWindowViewModel this is null and the state handler does nothing special.
            viewModel = this.DataContext as MainWindowViewModel;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing focus first makes a focused text box lose focus when the window background
            // is pressed.
            Keyboard.ClearFocus();

            // DragMove throws unless the left button is down, so it is only called while the
            // button is pressed.
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            if (viewModel != null && viewModel.IsMaximiniMode &&
                _lastState == WindowState.Minimized && WindowState == WindowState.Normal)
            {
                this.WindowState = WindowState.Maximized;
            }

            // The state is stored after every change so that the next change can tell it came from
            // Minimized.
            _lastState = this.WindowState;
        }
    }

}

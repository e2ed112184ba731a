namespace BuzzerControl;

using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;

public partial class App : Application
{
    /// <summary>
    /// 現在のウィンドウ位置を引き継いでアプリケーションを再起動する
    /// </summary>
    public static void RestartApplication()
    {
        // Any exception while restarting is swallowed, and the current instance keeps running.
        try
        {
            var proc = Process.GetCurrentProcess();
            var psi = new ProcessStartInfo
            {
                FileName = proc.MainModule.FileName,
                Arguments = string.Join(" ", Environment.GetCommandLineArgs().Skip(1)),
                UseShellExecute = false
            };

            var window = Application.Current.MainWindow;
            var left = window.Left;
            var top = window.Top;
            // This replaces the forwarded arguments, so the new process receives only the two
            // window coordinates. Application_Startup reads them back only when there are exactly
            // two.
            psi.Arguments = $" {left} {top}";

            // The single-instance mutex is released first, or the new process would find it still
            // owned and shut itself down.
            var app = (App)Application.Current;
            app.mutex.ReleaseMutex();
            app.mutex.Close();
            app.mutex = null;

            Process.Start(psi);

            // The new process is started before this one shuts down.
            Application.Current.Shutdown();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// アプリケーション終了時にMutexを解放する
    /// </summary>
    private void Application_Exit(
        object sender,
        ExitEventArgs e)
    {
        // Mutex is null in an instance that lost the single-instance check, because it never owned
        // the mutex, and in one that released it to restart.
        if (mutex != null)
        {
            mutex.ReleaseMutex();
            mutex.Close();
        }
    }

    /// <summary>
    /// アプリケーション起動時にMutexを取得する
    /// </summary>
    private void Application_Startup(
        object sender,
        StartupEventArgs e)
    {
        // 同時起動防止
        if (!mutex.WaitOne(0, false))
        {
            // The mutex is closed and set to null here so that Application_Exit does not release a
            // mutex this instance never acquired.
            mutex.Close();
            mutex = null;

            this.Shutdown();
            return;
        }

        var mainWindow = new MainWindow();

        if (e.Args.Length == 2)
        {
            // If either value fails to parse, the window keeps its default startup position.
            if (double.TryParse(e.Args[0], out var left) && double.TryParse(e.Args[1], out var top))
            {
                // Left and Top only take effect when the startup location is Manual.
                mainWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                mainWindow.Left = left;
                mainWindow.Top = top;
            }
        }

        mainWindow.Show();
    }
}

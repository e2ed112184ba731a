/*
 * Main builds the App, wires its startup and exit handlers, then runs it. The named mutex exists
 * from construction, before the startup check uses it.
 */
namespace BuzzerControl;

using System;
using System.Threading;
using System.Windows;

public partial class App : Application, IDisposable
{
    /// <summary>
    /// 同時起動防止用
    /// </summary>
    private Mutex mutex = new Mutex(false, "BuzzerControlMutex");

    [STAThread]
    public static void Main()
    {
        App app = new App();
        app.InitializeComponent();
        app.Run();
    }

    public void InitializeComponent()
    {
        this.Startup += new System.Windows.StartupEventHandler(this.Application_Startup);
        this.Exit += new System.Windows.ExitEventHandler(this.Application_Exit);
    }
}

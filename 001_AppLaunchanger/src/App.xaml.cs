/*
 * Keeps one running instance through a named system mutex: startup takes it without waiting unless
 * "-multirun" is passed, a later instance wakes the earlier one and shuts down, and Dispose
 * releases it on exit.
 */
using AppLaunchanger.Services;
using System;
using System.Windows;

namespace AppLaunchanger
{
    public partial class App : Application, IDisposable
    {
        private bool disposed = false;
        private System.Threading.Mutex mutex = new System.Threading.Mutex(false,"APPLAUNCHANGER_MUTEX");
        private CheckDuplicateProcess checkDuplicateProcess = new CheckDuplicateProcess();
        private bool isMultiRun = false;
        
        public void Dispose()
        {
            Dispose(disposing: true);
            System.GC.SuppressFinalize(this);
        }
        private void ApplicationExit(object sender, System.Windows.ExitEventArgs e)
        {
            Dispose(true);
        }
        
        private void ApplicationStart(object sender, System.Windows.StartupEventArgs e)
        {
            foreach(string arg in System.Environment.GetCommandLineArgs())
            {
                if (arg == "-multirun")
                {
                    isMultiRun = true;
                }
            }

            if (!isMultiRun)
            {
                // A zero timeout makes this a non-blocking test; false means another process holds
                // the mutex.
                if (!mutex.WaitOne(0, false))
                {
                    CheckDuplicateProcess.WakeupPreviouseProcess();
                    mutex.Close();
                    // Nulling the field stops Dispose from releasing a mutex this instance never
                    // owned.
                    mutex = null;
                    this.Shutdown();
                }
            }

        }
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (mutex != null && disposing)
            {
                // With -multirun the mutex was never acquired, so ReleaseMutex would throw; it is
                // only closed.
                if (!isMultiRun)
                {
                    mutex.ReleaseMutex();
                }
                mutex.Close();
            }

            disposed = true;
        }
    }
}

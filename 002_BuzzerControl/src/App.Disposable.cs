/*
 * Releases the single-instance mutex through the standard dispose pattern. The disposedValue flag
 * makes repeated Dispose calls do nothing.
 */
namespace BuzzerControl;

public partial class App
{
    private bool disposedValue;

    public void Dispose()
    {
        Dispose(disposing: true);
        System.GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!this.disposedValue)
        {
            if (disposing)
            {
                this.mutex.Dispose();
            }

            this.disposedValue = true;
        }
    }
}

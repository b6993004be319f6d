using System;

namespace SelviBex.Services
{
    /// <summary>
    /// Shows what the start-up tasks (SelviBex.Download.Initializer) report; they call it from
    /// their own thread.
    /// </summary>
    public interface IAsyncTaskContainer
    {
        void SetMessage(string message);

        void SetException(Exception exception);
    }
}

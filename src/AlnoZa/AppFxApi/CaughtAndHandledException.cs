using System;

namespace AlnoZa.AppFxApi
{
    /// <summary>
    /// Thrown for a failure that has already been reported to the user, so the launcher shows no
    /// error dialog of its own.
    /// </summary>
    public class CaughtAndHandledException : Exception
    {
    }
}

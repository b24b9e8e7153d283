using System;

/// <summary>
/// Carries only a message about a SQLite failure.
/// </summary>
public class SqliteException : Exception
{
    public SqliteException(string message)
        : base(message)
    {
    }
}// End of class SqliteException

// Stand-in for the runtime library's BaseClasses.Data.ValidationException and DataException.
using System;

namespace BaseClasses.Data
{
    // Bad input for a column (e.g. text that is not a number).
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message)
        {
        }
    }

    // A data operation that was refused (missing record, changed by another user, bad connection).
    public class DataException : Exception
    {
        public DataException(string message) : base(message)
        {
        }
    }
}

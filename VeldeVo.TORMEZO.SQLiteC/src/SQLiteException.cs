/*
 * Exception carrying an SQLite Result code with its message; outside code creates it through New,
 * since the constructor is protected.
 */
using System;
using VeldeVo.TORMEZO.SQLiteC.Interop;

namespace VeldeVo.TORMEZO.SQLiteC
{
    public class SQLiteException : Exception
    {
        protected SQLiteException(Result r, string message)
            : base(message)
        {
            Result = r;
        }

        public Result Result { get; private set; }

        public static SQLiteException New(Result r, String message)
        {
            return new SQLiteException(r, message);
        }
    }
}

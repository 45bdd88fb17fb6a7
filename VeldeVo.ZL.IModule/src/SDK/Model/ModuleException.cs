/*
 * Exception type for module errors with the three usual constructors: none, a message, or a
 * message plus an inner exception.
 */
using System;

namespace VeldeVo.ZL.IModule.SDK.Model
{
    public class ModuleException : Exception
    {
        public ModuleException()
        {
        }

        public ModuleException(string message) : base(message)
        {
        }

        public ModuleException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

using System;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.CloudService.Common
{
    /// <summary>
    /// Wraps sync failures. The (message, inner) constructor keeps the underlying cause available
    /// through InnerException.
    /// </summary>
    [Serializable]
    internal class SyncException : ApplicationException
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SyncException()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SyncException(string message)
            : base(message)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SyncException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}

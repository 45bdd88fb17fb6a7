/*
 * Disposable parameter type whose cleanup hooks are all empty here.
 */
using System;

namespace VeldeVo.Common.BmCalParm
{
	public class CBmSerializeParm : IDisposable
	{
		public CBmSerializeParm()
		{
		}

		private void ReleaseManaged()
		{
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			// Tells the runtime no finalizer run is needed once Dispose has completed.
			GC.SuppressFinalize(this);
		}
	}
}

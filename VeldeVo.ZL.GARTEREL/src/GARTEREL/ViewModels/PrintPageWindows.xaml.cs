/*
 * Event data holding a print outcome in Result; the parameterless constructor sets it to true.
 */
using System;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
	/// <summary>
	/// 打印完成的事件参数
	/// </summary>
	public class PrintFinishEventArgs : EventArgs
	{
		public PrintFinishEventArgs() : this(true) { }

		public PrintFinishEventArgs(bool result)
		{
			Result = result;
		}

		/// <summary>
		/// 打印结果
		/// </summary>
		public bool Result { get; private set; }
	}
}

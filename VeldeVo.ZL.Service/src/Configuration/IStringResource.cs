namespace VeldeVo.ZL.Service.Configuration
{
	/// <summary>
	/// 字符串资源相关
	/// </summary>
	public interface IStringResource
	{
		/// <summary>
		/// 无许可警告
		/// </summary>
		string WarningNoLock { get; }

		/// <summary>
		/// Purchase hint text, read-only like the other string resources.
		/// </summary>
		string BuyHint { get; }

		/// <summary>
		/// 创建单元格权限提示
		/// </summary>
		string CreateCellAuthorityHint { get; }
	}
}

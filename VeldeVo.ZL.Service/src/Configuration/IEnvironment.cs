namespace VeldeVo.ZL.Service.Configuration
{
	/// <summary>
	/// 运行环境相关
	/// </summary>
	public interface IEnvironment
	{
		/// <summary>
		/// 加密dll文件
		/// </summary>
		string LockeyDllFile { get; }

		/// <summary>
		/// 加密ini文件
		/// </summary>
		string LockeyIniFile { get; }

		/// <summary>
		/// Folder holding the lock files; it has only a getter, so callers can read it but never
		/// set it.
		/// </summary>
		string LockeyFolder { get; }
	}
}

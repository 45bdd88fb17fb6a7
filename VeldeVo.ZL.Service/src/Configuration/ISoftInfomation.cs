namespace VeldeVo.ZL.Service.Configuration
{
	/// <summary>
	/// 程序运行期的动态数据
	/// </summary>
	public interface ISoftInfomation
	{
        /// <summary>
        /// 软件名称
        /// </summary>
        string SoftName { get; set; }

        /// <summary>
        /// 软件标识
        /// </summary>
        string SoftId { get; set; }

        /// <summary>
        /// 软件版本
        /// </summary>
        string SoftVersion { get; set; }

		/// <summary>
		/// 软件版权
		/// </summary>
		string CopyRights { get; set; }

		/// <summary>
		/// 许可警告
		/// </summary>
		string LicenseWarning { get; set; }

		/// <summary>
		/// 咨询热线
		/// </summary>
		string Telephone { get; set; }

		/// <summary>
		/// 地址
		/// </summary>
		string Address { get; set; }

		/// <summary>
		/// 主页地址
		/// </summary>
		string HomePage { get; set; }

		/// <summary>
		/// 公司名称
		/// </summary>
		string CompanyName { get; set; }

		/// <summary>
		/// 支持网站
		/// </summary>
		string SupportUrl { get; set; }

		/// <summary>
		/// 使用教程地址
		/// </summary>
		string StudyVideoUrl { get; set; }

		/// <summary>
		/// 地区标识
		/// </summary>
		string AreaId { get; set; }

		/// <summary>
		/// 密钥连接
		/// </summary>
		string SecretUrl { get; set; }

		/// <summary>
		/// 云连接
		/// </summary>
		string CloudUrl { get; set; }

		/// <summary>
		/// Group name used together with CloudUrl; both are plain strings, so any value, empty or
		/// null, can be stored.
		/// </summary>
		string CloudApiGroup { get; set; }

		/// <summary>
		/// 与云服务加解密报文所用的AES偏移向量（16个字符）
		/// </summary>
		string CloudAesIv { get; set; }

		/// <summary>
		/// 启动界面配置
		/// </summary>
		string SoftStartUrl { get; set; }

		/// <summary>
		/// 质量晴雨表配置文件
		/// </summary>
		string BarometerUrl { get; set; }

		/// <summary>
		/// News address kept with the other service addresses; setters allow changes while the
		/// program runs.
		/// </summary>
		string ShowNewsUrl { get; set; }
	}
}

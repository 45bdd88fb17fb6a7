namespace VeldeVo.ZL.Service.Configuration
{
	/// <summary>
	/// 配置文件功能
	/// </summary>
	public interface IConfigInfomation
	{
		/// <summary>
		/// 自动填充日期
		/// </summary>
		bool AutoFillDate { get; set; }

		/// <summary>
		/// 自动填充报表分部
		/// </summary>
		bool AutoFillPart { get; set; }

		/// <summary>
		/// When true, auto-filled numbers are placed in a number box; the interface fixes no
		/// default.
		/// </summary>
		bool IsNumberBoxWhenAutoFillNumber { get; set; }

		/// <summary>
		/// When true, clicking a template cell shows an input box; implementers decide the default.
		/// </summary>
		bool IsShowInputBoxWhenClickTemplateCell { get; set; }

        /// <summary>
        /// 联动关联报表
        /// </summary>
        bool AutoRelativeReport { get; set; }

        /// <summary>
        /// 原始记录填充结果单样式
        /// </summary>
        int OriginalRecordDataType { get; set; }
    }
}

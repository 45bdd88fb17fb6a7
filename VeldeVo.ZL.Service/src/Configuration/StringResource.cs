/*
 * Supplies fixed Chinese user messages through a lazily created shared instance, reached via
 * ConfigurationManager.StringResource; only BuyHint depends on other state.
 */
namespace VeldeVo.ZL.Service.Configuration
{
    /// <summary>
    /// <para>字符串资源</para>
    /// <para>String resources</para>
    /// </summary>
    class StringResource : IStringResource
    {
        private static StringResource _instance;
        private static readonly object Lock = new object();
        
        /// <inheritdoc />
        /// <summary>
        /// <para>未锁警告</para>
        /// <para>No lock warning</para>
        /// </summary>
        public string WarningNoLock
        {
            get { return "未锁警告:这个文件还没有使用锁定保护。 此文件不应发送给建行电子标书制作系统。 你想现在保存它吗?"; }
        }

        /// <summary>
        /// Rebuilt on every read from the Telephone setting, so reading it can trigger the first
        /// database load of DbConfiguration; an empty telephone leaves a gap in the sentence.
        /// </summary>
        public string BuyHint
        {
            get { return string.Format("请联系{0}购买授权证书(exe)，拷贝到软件钥文件夹(temp)内，重启软件即可。", ConfigurationManager.SoftInfomation.Telephone); }
        }
        public string CreateCellAuthorityHint
        {
            get { return "请联系工程造价专管人员开启单元格制作权限"; }
        }

        /// <summary>
        /// <para>资源实例</para>
        /// <para>Instance resources</para>
        /// </summary>
        public static StringResource Instance
        {
            get
            {
                // Uses the same double-checked creation as DbConfiguration: an unlocked fast path,
                // then a second test under Lock.
                if (_instance == null)
                {
                    lock (Lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new StringResource();
                        }
                    }
                }
                return _instance;
            }
        }
    }
}

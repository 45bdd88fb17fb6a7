namespace VeldeVo.ZL.Bussiness.Message
{
    /// <summary>
    /// 项目备份消息
    /// </summary>
    public class BackUpProjectMessage
    {
        /// <summary>
        /// 系统自动备份
        /// </summary>
        private bool _IsSystemAutoBackup;
        /// <summary>
        /// 系统自动备份
        /// </summary>
        public bool IsSystemAutoBackup
        {
            get { return _IsSystemAutoBackup; }
            set { _IsSystemAutoBackup = value; }
        }
    }
}

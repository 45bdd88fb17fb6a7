/*
 * Shares one cancellation source across the sync so a running task can be stopped from elsewhere.
 * Reset must run before Token, Check or Cancel, because until then the source is null. Cancel
 * makes later Check calls throw OperationCanceledException.
 */
using System.Threading;

namespace VeldeVo.ZL.CloudService.Services
{
    
    internal class TaskStatus
    {
        private static TaskStatus _instance;

        private CancellationTokenSource _tokenSource;

        public CancellationToken Token
        {
            // Each Reset creates a new source, so a token read before a Reset is not cancelled by
            // a Cancel that comes after it.
            get { return _tokenSource.Token; }
        }

        /// <summary>
        ///     单例模式 获取类实例
        /// </summary>
        public static TaskStatus Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TaskStatus();
                }
                return _instance;
            }
        }

        /// <summary>
        ///     默认构造方法
        /// </summary>
        protected TaskStatus()
        {
        }

        /// <summary>
        ///     重置状态
        /// </summary>
        public void Reset()
        {
            _tokenSource = new CancellationTokenSource();
        }

        /// <summary>
        ///     判断任务状态
        /// </summary>
        public void Check()
        {
            // Throws OperationCanceledException once Cancel has been called on the current source.
            _tokenSource.Token.ThrowIfCancellationRequested();
        }

        /// <summary>
        ///     取消任务
        /// </summary>
        public void Cancel()
        {
            _tokenSource.Cancel();
        }
    }
}

/*
 * Keeps one shared, lazily created registry of DownloadFileClient instances, one per template pack
 * id, so a pack being downloaded is handled by a single client. AddDownLoadClient either reuses
 * the client already registered for temp.packId or creates and registers a new one wired to the
 * given callback. RemoveDownLoadClient drops it again by the same id. Callers reach the registry
 * through Current, which builds the instance on first access.
 */
using VeldeVo.ZL.Entity.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Bussiness.CloudTemplate
{
    /// <summary>
    /// 云模板下载处理类
    /// </summary>
    public class CloudTempDownloadFileOper
    {

        private List<DownloadFileClient> _downLoadClientManager;
        public List<DownloadFileClient> DownLoadClientManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _downLoadClientManager; }
        }

        private static CloudTempDownloadFileOper _instance;
        public static CloudTempDownloadFileOper Current
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_instance == null)
                {
                    _instance = new CloudTempDownloadFileOper();
                }
                return _instance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CloudTempDownloadFileOper()
        {
            _downLoadClientManager = new List<DownloadFileClient>();
        }

        /// <summary>
        /// 添加一个下载客户端
        /// </summary>
        /// <param name="temp"></param>
        /// <param name="asyncCallback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DownloadFileClient AddDownLoadClient(TemplateDownLoadInfo temp, AsyncCallback asyncCallback)
        {
            // A pack whose progress already reached its maximum needs no download, so no client is
            // made and the caller gets null; e.g. CurProgress 100 with MaxProgress 100 returns
            // null.
            if (temp.CurProgress >= temp.MaxProgress)
            {
                return null;
            }

            // Matching on pack id means a second request for the same pack returns the client
            // already running, which keeps its original callback rather than the one passed now.
            var curClient = _downLoadClientManager.FirstOrDefault(t => t.CurDownloadFileId == temp.packId);
            if (curClient != null)
            {
                return curClient;
            }
            else
            {
                curClient = new DownloadFileClient(temp, asyncCallback);
                _downLoadClientManager.Add(curClient);
                return curClient;
            }
        }

        /// <summary>
        /// 移除下载的客户端实例
        /// </summary>
        /// <param name="temp"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveDownLoadClient(TemplateDownLoadInfo temp)
        {
            // Unknown pack ids are ignored; only the first client with the id is removed, and
            // AddDownLoadClient does not register two clients for one id.
            var curClient = _downLoadClientManager.FirstOrDefault(t => t.CurDownloadFileId == temp.packId);
            if (curClient != null)
            {
                _downLoadClientManager.Remove(curClient);
            }
        }
    }
}

/*
 * Event data holding one SyncCommond, set in the constructor and read-only afterwards.
 */
using System;

namespace VeldeVo.Common.CloudLink.CloudSync
{
    public class SyncEventArgs : EventArgs
    {
        private SyncCommond _cmd;

        public SyncEventArgs(SyncCommond cmd)
        {
            this._cmd = cmd;
        }

        /// <summary>
        /// 当前命令
        /// </summary>
        [System.ComponentModel.Description("当前程序命令")]
        public SyncCommond Command
        {
            get { return _cmd; }
        }
    }
}

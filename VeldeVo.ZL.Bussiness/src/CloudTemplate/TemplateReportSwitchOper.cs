/*
 * Caches the list of per-template report switch records loaded from a user file, and writes the
 * file back when a record is saved. The instance is built on first access to Current, and its
 * constructor loads the list. GetReportSwitchInfoList re-reads the file only while the cache is
 * null or empty. SaveTemplateReportSwitchInfo updates or adds the record matching PackGuid, then
 * writes the whole list through Functions.AsynSaveFile and refreshes the cache.
 */
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Entity.Models.UserConfig;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.Bussiness.CloudTemplate
{
    /// <summary>
    /// 模板报表对应开关处理类
    /// 2017.12.17
    /// </summary>
    public class TemplateReportSwitchOper
    {
        private static TemplateReportSwitchOper _instance;

        public static TemplateReportSwitchOper Current
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_instance == null)
                {
                    _instance = new TemplateReportSwitchOper();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 模板报表对应开关处理文件路径
        /// </summary>
        public string TemplateReportSwitchFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Variable.UserTempReportSwithFilePath; }
        }

        private List<TemplateReportSwitchInfo> _templateReportSwitchInfos;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TemplateReportSwitchOper()
        {
            if (this._templateReportSwitchInfos == null)
            {
                this._templateReportSwitchInfos = this.GetReportSwitchInfoList();
            }
        }

        /// <summary>
        /// 获取模板报表开关信息列表
        /// 2017.12.19
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TemplateReportSwitchInfo> GetReportSwitchInfoList()
        {
            // A non-empty cache is returned as is, so later changes to the file are not picked up.
            // When the read yields null, the caller gets a fresh empty list that is not stored in
            // the cache.
            if (this._templateReportSwitchInfos == null || this._templateReportSwitchInfos.Count == 0)
            {
                this._templateReportSwitchInfos = this.ReadFile<List<TemplateReportSwitchInfo>>(this.TemplateReportSwitchFilePath);
            }

            return this._templateReportSwitchInfos ?? new List<TemplateReportSwitchInfo>();
        }

        /// <summary>
        /// 保存模板的开关信息
        /// 2017.12.19
        /// </summary>
        /// <param name="reportSwitchInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveTemplateReportSwitchInfo(TemplateReportSwitchInfo reportSwitchInfo)
        {
            if (reportSwitchInfo == null)
            {
                return;
            }

            // Records are keyed by PackGuid. For an existing record only ReportId and ReportName
            // are replaced, and its other fields keep their stored values.
            var data = this._templateReportSwitchInfos.FirstOrDefault(i => i.PackGuid == reportSwitchInfo.PackGuid);
            if (data == null)
            {
                this._templateReportSwitchInfos.Add(reportSwitchInfo);
            }
            else
            {
                data.ReportId = reportSwitchInfo.ReportId;
                data.ReportName = reportSwitchInfo.ReportName;
            }

            // The whole list, not just the changed record, is written on every save.
            this.AsynSaveFile(this._templateReportSwitchInfos, this.TemplateReportSwitchFilePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AsynSaveFile(object obj, string filePath)
        {
            Functions.AsynSaveFile(obj, filePath);
            // The cache is non-empty after a save, so this normally returns the same in-memory
            // list without reading the file again.
            this._templateReportSwitchInfos = this.GetReportSwitchInfoList();
        }

        #region 文件操作

        /// <summary>
        /// 读取文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private T ReadFile<T>(string filePath) where T : new()
        {
            return Functions.ReadFile<T>(filePath);
        }
        #endregion
    }
}

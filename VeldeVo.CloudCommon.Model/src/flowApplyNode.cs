/*
 * Data holder for one step of a flow application: the operation and its description, creator,
 * reason, creation time, TaskFile attachments, materialInfo extensions, flow type and member
 * picture.
 */
using System.Collections.Generic;

namespace VeldeVo.CloudCommon.Model
{
    public class flowApplyNode
    {
        public flowApplyOperation operation { get; set; }
        public string operDesc { get; set; }
        public string createId { get; set; }
        public string createName { get; set; }
        public string reason { get; set; }
        public long? gmtCreate { get; set; }
        public int? applyDetialId { get; set; }
        /// <summary>
        /// 文件附件
        /// </summary>
        public List<TaskFile> files { get; set; }
        /// <summary>
        /// Reuses materialInfo, so each extension item carries quantities, a unit and a budget; the
        /// list stays null until assigned.
        /// </summary>
        public List<materialInfo> flowNodeExtend { get; set; }
        public int? flowType { get; set; }

        public string memberPic { get; set; }
    }
}

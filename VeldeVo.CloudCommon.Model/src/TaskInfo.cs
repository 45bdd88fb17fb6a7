using Newtonsoft.Json;
using System.Collections.Generic;

namespace VeldeVo.CloudCommon.Model
{
  /// <summary>
  /// Wire model for a task and its approval flow. Every value-type field is nullable so that a
  /// field left out of the JSON stays null rather than becoming zero.
  /// </summary>
  public  class TaskInfo
    {
        /// <summary>
        /// 任务ID
        /// </summary>
        public int? taskId { get; set; }
        /// <summary>
        /// 任务标题
        /// </summary>
        public string taskTitle { get; set; }
        /// <summary>
        /// 发送短信，0=不发送，1=发送
        /// </summary>
        public byte? isSms { get; set; }
        /// <summary>
        /// 任务创建时间
        /// </summary>
        public long? gmtCreate { get; set; }
        /// <summary>
        /// 任务开始时间
        /// </summary>
        public long? beginDate { get; set; }
        /// <summary>
        /// 任务开始时间(只展示年月日)
        /// </summary>
        public string bDate { get; set; }
        /// <summary>
        /// 任务截至时间
        /// </summary>
        public long? endDate { get; set; }
        /// <summary>
        /// 任务截至时间(只展示年月日)
        /// </summary>
        public string eDate { get; set; }
        /// <summary>
        /// 任务删除时间
        /// </summary>
        public long? deleteTime { get; set; }

        /// <summary>
        /// 可见类型  0：所有人 1：仅自己
        /// </summary>
        public byte? visibleType { get; set; }
        /// <summary>
        /// 任务内容
        /// </summary>        
        public string taskContent { get; set; }
        /// <summary>
        /// 任务创建人ID
        /// </summary>
        public string createId { get; set; }
        /// <summary>
        /// 创建人名
        /// </summary>
        public string createName { get; set; }
        /// <summary>
        /// 知会人
        /// </summary>        
        public string notifyIds { get; set; }
        /// <summary>
        /// 任务审批人
        /// </summary>
        public string approverIds { get; set; }
        /// <summary>
        /// 任务接收人
        /// </summary>
        public string memberId { get; set; }
        /// <summary>
        /// 任务审批人
        /// </summary>
        public string approverId { get; set; }
        /// <summary>
        /// 审批人名称
        /// </summary>
        public string approverName { get; set; }
        /// <summary>
        /// 附件Url（逗号分隔）
        /// </summary>
        public string fileUrl { get; set; }
        /// <summary>
        /// 修改人ID
        /// </summary>
        public string modifyId { get; set; }

        /// <summary>
        /// 关联项目ID
        /// </summary>
        public string pjId { get; set; }
        /// <summary>
        /// 企业Id
        /// </summary>
        public int? companyId { get; set; }
        /// <summary>
        /// 任务来源类型 1、PM轻平台任务来源 2、质量管理 3、安全管理 4、路线计划 5、进程计划 6、进度编审 7 流程汇报 8 体系建设 9 收发文 10 资源管理,11--pm5D会议任务
        /// </summary>
        byte? sourceTyoe { get; set; }
        /// <summary>
        /// These members carry no access modifier, so they are private. Json.NET skips private
        /// properties by default, so sourceTyoe, tfId and voiceFileId are neither written nor read.
        /// </summary>
        int? tfId { get; set; }
        /// <summary>
        /// isTop and isVoice are bytes, in the same style as isSms, where 0 means off and 1 means
        /// on.
        /// </summary>
        public byte? isTop { get; set; }
        public byte? isVoice { get; set; }
         /// <summary>
         /// voiceFileId is private like tfId, so a value sent in JSON for it is dropped on
         /// deserialization.
         /// </summary>
         int? voiceFileId { get; set; }
        /// <summary>
        /// port holds the pin object itself and portId holds its key. Nothing here keeps the two in
        /// step.
        /// </summary>
        public ModelPinVo port { get; set; }
        public int? portId { get; set; }
        /// <summary>
        /// portPhoto is a plain string and is passed through unchanged.
        /// </summary>
        public string portPhoto { get; set; }
        /// <summary>
        /// 任务关联BIM的构件数据唯一标识
        /// </summary>
        public string nodeId { get; set; }
        /// <summary>
        /// 任务关联BIM数据的版本ID
        /// </summary>
        public string versionId { get; set; }

        /// <summary>
        /// 任务提前提醒时间
        /// </summary>
        public int? remind { get; set; }

        /// <summary>
        /// 流程实例ID
        /// </summary>
        public int? flowApplyId { get; set; }
        /// <summary>
        /// 节点处理状态(0:待办，1:已办 2,已传阅，3， 草稿)
        /// </summary>
        public int? state { get; set; }
        /// <summary>
        /// 节点处理状态描述(备注)
        /// </summary>
        public string stateDesc { get; set; }
        /// <summary>
        /// 流程定义ID
        /// </summary>
        public int? flowId { get; set; }
        /// <summary>
        /// 表单数据
        /// </summary>
        public string formJson { get; set; }

        /// <summary>
        /// 任务类型 0 常规任务，1 工作汇报 ，2 会议纪要
        /// </summary>
        public byte? taskType { get; set; }
        /// <summary>
        /// 任务当前节点ID
        /// </summary>
        public string approveNodeID { get; set; }
        /// <summary>
        /// 流程类型 0 系统默认 ，1工作汇报, 2
        /// </summary>
        public int? flowType { get; set; }

        /// <summary>
        /// 任务资料类型
        /// </summary>
        public int? materialType { get; set; }

        /// <summary>
        /// 工作汇报类型的表单数据
        /// </summary>
        public List<FlowFormFieldVo> fieldList { get; set; }
        /// <summary>
        /// 任务附件
        /// </summary>
        public List<TaskFile> files { get; set; }

        /// <summary>
        /// 资料标记
        /// </summary>
        public string manageState { get; set; }

        /// <summary>
        /// 资料分类ID
        /// </summary>
        public int? classifyId { get; set; }
        /// <summary>
        /// 兄弟 任务民iD
        /// </summary>
        public int? relationTaskId { get; set; }

        /// <summary>
        /// 流程节点扩展信息类
        /// </summary>
        public List<materialInfo> flowNodeExtend { get; set; }
        /// <summary>
        /// 流程节点扩展信息字符串
        /// </summary>
        public string extendVoStr => JsonConvert.SerializeObject(flowNodeExtend);

    }

    /// <summary>
    /// One form field of a work-report task. initOption names the control and fieldVal holds its
    /// value as a string, whatever the control type.
    /// </summary>
    public class FlowFormFieldVo
    {
        /// <summary>
        /// 控件类型
        /// </summary>
        public string initOption { get; set; }
        /// <summary>
        /// 控件值
        /// </summary>
        public string fieldVal { get; set; }
    }

}

/*
 * Data holder that links a member (id, name and picture) to a flow application and flow node, with
 * orderNum as a nullable ordering number.
 */
namespace VeldeVo.CloudCommon.Model
{
    public class flowNode
    {
        public int? flowApplyId { get; set; }
        public int? flowNodeId { get; set; }
        public string memberId { get; set; }
        public string memberName { get; set; }
        public string memberPic { get; set; }
        public int? orderNum { get; set; }
    }
}

/*
 * Data holder for a project member's profile: picture, ids, name, contact details, pinyin,
 * modification time and status. The value-type members are nullable.
 */
namespace VeldeVo.CloudCommon.Model
{
    public class ProjectMember
    {
        public string mPic { get; set; }
        public int? wid { get; set; }
        public string mid { get; set; }
        public string name { get; set; }
        public string weqiaNo { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string pinyin { get; set; }
        public long? gmtModify { get; set; }
        public byte? status { get; set; }
    }
}

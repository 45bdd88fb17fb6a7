/*
 * Holds one organization a user belongs to, which can be built by copying fields from a
 * ZZCompanyInfo.
 */
namespace VeldeVo.CloudCommon.Model
{
    public class mUserCompany:ZZResultMode
    {
        /// <summary>
        /// 组织主键
        /// </summary>
        public string coid { get; set; }
        /// <summary>
        /// 组织编号
        /// </summary>
        public string cono { get; set; }
        /// <summary>
        /// 组织简称
        /// </summary>
        public string coname { get; set; }
        /// <summary>
        /// 组织全称
        /// </summary>
        public string fullname { get; set; }
        /// <summary>
        /// 组织logo
        /// </summary>
        public string cologo { get; set; }
        /// <summary>
        /// 创建人Id
        /// </summary>
        public string createid { get; set; }
        /// <summary>
        /// 创建人姓名
        /// </summary>
        public string createname { get; set; }
        /// <summary>
        /// 角色Id
        /// </summary>
        public UserCompanyPosition roleid { get; set; }
        /// <summary>
        /// Leaves this class's string properties null and roleid at Unkown (0).
        /// </summary>
        public mUserCompany()
        {

        }
        /// <summary>
        /// Reads company's fields directly, so company must not be null.
        /// </summary>
        public mUserCompany(ZZCompanyInfo company)
        {
            coid = company.coid;
            cono = company.cono;
            coname = company.coname;
            fullname = company.fullname;
            // The logo comes from logoUrl; every other field copies from a property of the same
            // name.
            cologo = company.logoUrl;
            createid = company.createid;
            createname = company.createname;
            roleid = company.roleid;
        }
    }







}

/*
 * Company record from a login result that converts implicitly to mUserCompany.
 */
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.Model
{
    public class Company
    {
        public int CoId { get; set; }

        public string CoNo { get; set; }

        public string CoName { get; set; }

        /// <summary>
        /// Copies the three fields and turns the integer CoId into its decimal string; a null
        /// Company throws NullReferenceException.
        /// </summary>
        public static implicit operator mUserCompany(Company obj)
        {
           return new mUserCompany
                {
                    coid = obj.CoId.ToString(),
                    coname = obj.CoName,
                    cono = obj.CoNo
                };
        }
    }
}

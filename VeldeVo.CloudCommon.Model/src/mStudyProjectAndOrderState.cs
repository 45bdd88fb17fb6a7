/*
 * Three flags telling whether a study project exists and whether user or company sale orders
 * exist.
 */
namespace VeldeVo.CloudCommon.Model
{
    public class mStudyProjectAndOrderState
    {
        public bool IsStudyProjectCreated { get; set; }
        
        public bool HasUserSaleOrders { get; set; }

        public bool HasCompanySaleOrders { get; set; }
    }
}

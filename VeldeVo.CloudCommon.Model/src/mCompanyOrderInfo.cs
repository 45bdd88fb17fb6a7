/*
 * Pairs one mUserCompany with its list of mOrderExt sale entries.
 */
using System.Collections.Generic;

namespace VeldeVo.CloudCommon.Model
{
    public class mCompanyOrderInfo
    {
        public mUserCompany Company { get; set; }

        public List<mOrderExt> SaleInfos { get; set; }
    }
}

using System;

namespace VeldeVo.CloudCommon.Model {
    /// <summary>
    /// ，客户订单
    /// 数据模型:mOrder
    /// </summary>
    [Serializable]
    public class mOrderExt : mOrder { 
    }
}

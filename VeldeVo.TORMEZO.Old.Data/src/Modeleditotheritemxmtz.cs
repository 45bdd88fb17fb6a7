using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 其他项目工料机项目特征
    /// </summary>
    [Serializable]
    public class Modeleditotheritemxmtz
    {
        /// <summary>
        ///id
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 项目特征
        /// </summary>
        public string xmtz { get; set; }

    }
}

namespace VeldeVo.TORMEZO.CloudSynchronous.DataResolve
{
    public static class ModelDal
    {
        /// <summary>
        /// 数据变更类型（与触发器记录的类型一致）
        /// </summary>
        public enum OperType
        {
            Insert = 1,
            Update = 2,
            Delete = 4
        }
    }
}

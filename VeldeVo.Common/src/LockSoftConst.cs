namespace VeldeVo.Common
{
    /// <summary>
    /// Every soft id here is distinct, but the numbers overlap the module ids: 128 and 129 appear
    /// in both classes. A soft id and a module id are therefore not interchangeable. These are
    /// const values, so callers must be rebuilt after any change.
    /// </summary>
    public class LockSoftConst
    {
        /// <summary>
        /// cad天正施工助手
        /// </summary>
        public const int SoftIdCadTjsl = 3;

        /// <summary>
        /// cad客户端版施工助手（天正6/4四天议标）
        /// </summary>
        public const int SoftIdCadAzsl = 115;

        //revit9时代的
        /// <summary>
        /// Revit客户端版施工助手
        /// </summary>
        public const int SoftIdRevitAzsl = 122;
        /// <summary>
        /// Revit5D模型编辑版施工方
        /// </summary>
        public const int SoftIdBim5DEditSg = 123;
        /// <summary>
        /// Revit5D模型编辑版咨询方
        /// </summary>
        public const int SoftIdBim5DEditZx = 128;
        /// <summary>
        /// Revit5D模型浏览版
        /// </summary>
        public const int SoftIdBim5DBrowse = 129;
        //Revit8时代的 240~260
        /// <summary>
        /// 本地施工助手
        /// </summary>
        private const int SoftIdSgBase = 240;

        /// <summary>
        /// 模型评审
        /// </summary>
        public const int SoftIdBimMb = 294;

        /// <summary>
        /// 算量
        /// </summary>
        public const int SoftIdBimJsj = 295;

        /// <summary>
        /// 施工策划
        /// </summary>
        public const int SoftIdBimSgCh = 299;

        /// <summary>
        /// 算量防伪
        /// </summary>
        public const int SoftIdBimJMFP = 332;

        /// <summary>
        /// 云客户端
        /// </summary>
        public const int SoftIdCloudClient = 230;
    }

}

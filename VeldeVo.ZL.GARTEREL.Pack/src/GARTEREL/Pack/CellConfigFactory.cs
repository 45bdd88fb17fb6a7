/*
 * Hands out a new CellConfig as ICellConfig; it holds no database until Open is called.
 */
namespace VeldeVo.ZL.GARTEREL.Pack
{
    static class CellConfigFactory
    {
        /// <summary>
        /// 创建单元格配置信息对象
        /// </summary>
        public static ICellConfig Create()
        {
            return new CellConfig();
        }
    }
}

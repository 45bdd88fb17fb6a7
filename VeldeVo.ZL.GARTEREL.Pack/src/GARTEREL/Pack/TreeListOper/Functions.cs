using System.Windows.Media;

namespace VeldeVo.ZL.GARTEREL.Pack.TreeListOper
{
    public static class Functions
    {
        /// <summary>
        /// 通过节点ID获取对应的图片
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public static ImageSource GetNodeImgeByTypeId(int typeId)
        {
            return NodeImageManager.Instance.GetNodeImageSource(typeId);
        }
    }
}

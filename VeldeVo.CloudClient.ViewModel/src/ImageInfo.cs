namespace VeldeVo.CloudClient.ViewModel
{
    /// <summary>
    /// 界面加载的图片：地址、所属对象Id、所属模块（eImageMoudule）
    /// </summary>
    public class ImageInfo
    {
        public string ImageUrl { get; set; }
        public string OprId { get; set; }
        public int Module { get; set; }
    }
}

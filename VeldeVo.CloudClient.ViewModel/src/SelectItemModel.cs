namespace VeldeVo.CloudClient.ViewModel
{
    /// <summary>
    /// 可勾选的工程权限项
    /// </summary>
    public class SelectItemModel
    {
    }
}

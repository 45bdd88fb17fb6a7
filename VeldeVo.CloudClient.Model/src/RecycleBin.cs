using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.Model
{
    /// <summary>
    /// 回收站条目（含查询分页条件和列表图标）
    /// </summary>
    public class RecycleBin : mRecyclebinExt
    {
        public string Icon { get; set; }
    }
}

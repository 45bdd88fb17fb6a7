using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.ViewModel.BaseModel
{
    /// <summary>
    /// 列表节点类型（前四个同NodeTypeEnum的次序），以及子工程下按文件类型取的文件
    /// </summary>
    public enum NodeType
    {
        OrdinaryDictionary = 0,
        EngDictionary = 1,
        SubProject = 2,
        SubSubProject = 3,
        /// <summary>
        /// 图纸（模型）文件，文件类型Id同OrdinaryDictionary取子工程文件用的101
        /// </summary>
        SheetFile = (int)eFileType.ModelFile,
        /// <summary>
        /// IFC（工程模型）文件，文件类型Id 111
        /// </summary>
        IFCFile = (int)eFileType.ProjectModelFile
    }
}

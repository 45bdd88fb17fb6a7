/*
 * Four tree node kinds with implicit values: OrdinaryDictionary is 0, SubEng is 3.
 */
namespace VeldeVo.CloudClient.ViewModel
{
    public enum NodeTypeEnum
    {
        OrdinaryDictionary,  // 普通的字典节点（可增加下一级）
        EngDictionary,   // 工程文件的字典节点（可增加下一级）
        Eng,             // 工程文件节点（可增加下一级）
        SubEng,  //子工程节点(不可增加下一级)
    }
}

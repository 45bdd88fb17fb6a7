/*
 * Names two file editions; V60 and CorcetTestEdition are aliases sharing values 0 and 1.
 */
namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 文件类型：0施工版  1咨询版
    /// </summary>
    public enum e5DFileType
    {
        ConstructionEdition= 0,
        ConsultingEdition = 1,
        V60 = ConstructionEdition,
        CorcetTestEdition = ConsultingEdition
    }
}

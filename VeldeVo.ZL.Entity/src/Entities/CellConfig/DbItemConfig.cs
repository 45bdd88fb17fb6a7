/*
 * Each row of the ItemConfig table describes one detection item. A row holds a DataId, a sort
 * position, a name and a CellSigns text, each behind a get/set pair that only reads or assigns its
 * field. DataId, ItemSort and ItemName each carry their own named index.
 */
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.CellConfig;

/// <summary>
/// The Table attribute maps the class to the ItemConfig table rather than a name taken from
/// DbItemConfig.
/// </summary>
[Table("ItemConfig")]
public class DbItemConfig : EntityBase<int>
{
    /// <summary>
    /// 采集配置ID
    /// </summary>
    private string dataId;

    /// <summary>
    /// IX_ItemConfig_DataId indexes DataId on its own, with no uniqueness declared, so many items
    /// may share one DataId.
    /// </summary>
    [Index("IX_ItemConfig_DataId")]
    public string DataId
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return dataId;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            dataId = value;
        }
    }

    /// <summary>
    /// 检测项排序
    /// </summary>
    private int itemSort;

    /// <summary>
    /// ItemSort has a separate index. It is not combined with DataId, so ordering items within one
    /// DataId may still need a sort step.
    /// </summary>
    [Index("IX_ItemConfig_ItemSort")]
    public int ItemSort
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return itemSort;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            itemSort = value;
        }
    }

    /// <summary>
    /// 检测项名称
    /// </summary>
    private string itemName;

    /// <summary>
    /// ItemName is indexed, but it has no StringLength here, unlike ItemName in DbPreConfig.
    /// </summary>
    [Index("IX_ItemConfig_ItemName")]
    public string ItemName
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return itemName;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            itemName = value;
        }
    }

    /// <summary>
    /// This field is touched only by CellSigns' getter and setter. It is null until assigned.
    /// </summary>
    private string cellSigns;

    /// <summary>
    /// 子单位工程描述
    /// </summary>
    public string CellSigns
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return cellSigns;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            cellSigns = value;
        }
    }
}

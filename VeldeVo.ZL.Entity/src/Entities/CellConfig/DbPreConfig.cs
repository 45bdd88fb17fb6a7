/*
 * Each row of the PreConfig table holds one prerequisite item. It has the same DataId, ItemSort,
 * ItemName and CellSigns columns as ItemConfig, plus a CellDatas text column. Every property only
 * reads or assigns its private field. DataId, ItemSort and ItemName are each indexed, and ItemName
 * is also limited to 255 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.CellConfig;

/// <summary>
/// The Table attribute maps the class to the PreConfig table rather than a name derived from
/// DbPreConfig.
/// </summary>
[Table("PreConfig")]
public class DbPreConfig : EntityBase<int>
{
    /// <summary>
    /// 采集配置ID
    /// </summary>
    private string dataId;

    /// <summary>
    /// IX_PreConfig_DataId is a separate index on DataId with no uniqueness declared, so several
    /// prerequisite rows can share one DataId.
    /// </summary>
    [Index("IX_PreConfig_DataId")]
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
    /// 前置项排序
    /// </summary>
    private int itemSort;

    /// <summary>
    /// ItemSort is an int, so ordering by it is numeric, and its index IX_PreConfig_ItemSort covers
    /// this column alone.
    /// </summary>
    [Index("IX_PreConfig_ItemSort")]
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
    /// 前置项名称
    /// </summary>
    private string itemName;

    /// <summary>
    /// StringLength(255) bounds ItemName to 255 characters. The mapped column is sized to that
    /// limit, and a 256-character name fails DataAnnotations validation.
    /// </summary>
    [Index("IX_PreConfig_ItemName")]
    [StringLength(255)]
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
    /// 子单位工程描述
    /// </summary>
    private string cellSigns;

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

    /// <summary>
    /// 后置项ID
    /// </summary>
    private string cellDatas;

    /// <summary>
    /// CellDatas is unbounded text stored as assigned. Nothing here parses it or checks it against
    /// other rows.
    /// </summary>
    public string CellDatas
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return cellDatas;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            cellDatas = value;
        }
    }
}

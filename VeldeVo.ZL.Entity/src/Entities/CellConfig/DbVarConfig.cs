/*
 * Each row of the VarConfig table stores one named variable. A row holds a DataId, a name of at
 * most 50 characters, a value of at most 255 characters, a CellSigns text and an explanation, each
 * behind a get/set pair that only reads or assigns its field. Only DataId is indexed, so lookups
 * by VarName alone are not index-backed by anything declared here.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.CellConfig;

/// <summary>
/// The Table attribute maps the class to the VarConfig table rather than a name taken from
/// DbVarConfig.
/// </summary>
[Table("VarConfig")]
public class DbVarConfig : EntityBase<int>
{
    /// <summary>
    /// 采集配置ID
    /// </summary>
    private string dataId;

    /// <summary>
    /// IX_VarConfig_DataId indexes DataId with no uniqueness declared, so many variables can share
    /// one DataId.
    /// </summary>
    [Index("IX_VarConfig_DataId")]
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
    /// 变量名称
    /// </summary>
    private string varName;

    /// <summary>
    /// StringLength(50) limits VarName, so a 60-character name is reported invalid by
    /// DataAnnotations validation. No uniqueness of names is declared.
    /// </summary>
    [StringLength(50)]
    public string VarName
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return varName;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            varName = value;
        }
    }

    /// <summary>
    /// 变量值
    /// </summary>
    private string varValue;

    /// <summary>
    /// VarValue is text of at most 255 characters, so numeric values are stored in string form and
    /// must be parsed by readers.
    /// </summary>
    [StringLength(255)]
    public string VarValue
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return varValue;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            varValue = value;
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
    /// 释义
    /// </summary>
    private string varExplain;

    /// <summary>
    /// VarExplain has no length limit and is stored exactly as the setter receives it.
    /// </summary>
    public string VarExplain
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return varExplain;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            varExplain = value;
        }
    }
}

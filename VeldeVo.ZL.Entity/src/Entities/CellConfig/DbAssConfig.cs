/*
 * Each row of the AssConfig table holds one detail item's scoring configuration and carries a
 * DataId column, a column name the other configuration tables below also use. Every column is a
 * private field behind a get/set property that only reads or assigns it, so the class computes
 * nothing and checks nothing beyond the StringLength limit on GBGoodRate. Most values that look
 * numeric, such as point counts, rates, weights and scores, are kept as strings, so callers parse
 * and format them. Only AssSort and ProjectType are ints.
 */
using System.ComponentModel.DataAnnotations.Schema;
using VeldeVo.ZL.Entity.EntityFrameworkBase.Entity;

namespace VeldeVo.ZL.Entity.Entities.CellConfig;

/// <summary>
/// The Table attribute fixes the table name to AssConfig rather than a name derived from the class
/// name DbAssConfig.
/// </summary>
[Table("AssConfig")]
public class DbAssConfig : EntityBase<int>
{
    /// <summary>
    /// 细节项ID
    /// </summary>
    private string dataId;

    /// <summary>
    /// The named index IX_AssConfig_DataId serves lookups by DataId. No uniqueness is declared
    /// here, so several rows may share one DataId.
    /// </summary>
    [Index("IX_AssConfig_DataId")]
    public string DataId
    {
        // NoInlining stops the JIT from folding this getter into its callers, so each read stays a
        // real method call. The same attribute is on every getter and setter in these four
        // classes.
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            // Returns null until something assigns the property, because no initializer or
            // constructor in this class sets the field.
            return dataId;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            dataId = value;
        }
    }

    /// <summary>
    /// 细节项
    /// </summary>
    private string assDatas;

    /// <summary>
    /// There is no StringLength here, unlike GBGoodRate, so the width of this column is left to the
    /// provider's default for strings.
    /// </summary>
    public string AssDatas
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return assDatas;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            assDatas = value;
        }
    }

    /// <summary>
    /// 评分对象
    /// </summary>
    private string assObject;

    /// <summary>
    /// The setter stores the value verbatim with no trimming, so null and an empty string stay
    /// distinct in the row.
    /// </summary>
    public string AssObject
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return assObject;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            assObject = value;
        }
    }

    /// <summary>
    /// 细节项排序
    /// </summary>
    private int assSort;

    /// <summary>
    /// Because AssSort is an int, ordering by it is numeric, so 2 sorts before 10. A new instance
    /// holds 0, so rows never given an order all tie at 0.
    /// </summary>
    public int AssSort
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return assSort;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            assSort = value;
        }
    }

    /// <summary>
    /// Name:细节项判分配置
    /// </summary>
    private string gbAssSet;

    /// <summary>
    /// GBAssSet and QBAssSet are independent text columns. Nothing in this class keeps them
    /// consistent with each other.
    /// </summary>
    public string GBAssSet
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return gbAssSet;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            gbAssSet = value;
        }
    }

    /// <summary>
    /// 细节项判分配置项
    /// </summary>
    private string qbAssSet;

    public string QBAssSet
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return qbAssSet;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            qbAssSet = value;
        }
    }

    /// <summary>
    /// 赋分模式 不可动/不动根据质量/动根据质量/可变要求
    /// </summary>
    private string gbGoodRate;

    /// <summary>
    /// StringLength(50) caps GBGoodRate at 50 characters. The mapped column is sized to that limit,
    /// and DataAnnotations validation reports a 51-character value as invalid.
    /// </summary>
    [global::System.ComponentModel.DataAnnotations.StringLength(50)]
    public string GBGoodRate
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return gbGoodRate;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            gbGoodRate = value;
        }
    }

    /// <summary>
    /// 工程类型  
    /// </summary>
    private int projectType;

    /// <summary>
    /// ProjectType is a plain int that no enum or lookup here gives names to. A new instance holds
    /// 0.
    /// </summary>
    public int ProjectType
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return projectType;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            projectType = value;
        }
    }

    /// <summary>
    /// This field is touched only by AssStandard's getter and setter, so any extra handling for the
    /// value belongs in those two accessors.
    /// </summary>
    private string assStandard;

    /// <summary>
    /// 细节项标准
    /// </summary>
    public string AssStandard
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return assStandard;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            assStandard = value;
        }
    }

    /// <summary>
    /// 应测点数
    /// </summary>
    private string shouldTestDot;

    /// <summary>
    /// Point counts are strings, so text comparison misorders them: "10" sorts before "9". Parse
    /// them before comparing or doing arithmetic.
    /// </summary>
    public string ShouldTestDot
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return shouldTestDot;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            shouldTestDot = value;
        }
    }

    /// <summary>
    /// 实测点数
    /// </summary>
    private string realTestDot;

    /// <summary>
    /// No relation among ShouldTestDot, RealTestDot and GoodDot is enforced here. Whatever writes
    /// the row decides whether they agree.
    /// </summary>
    public string RealTestDot
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return realTestDot;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            realTestDot = value;
        }
    }

    /// <summary>
    /// 合格点数
    /// </summary>
    private string goodDot;

    /// <summary>
    /// GoodDot is kept as text like the other point counts, and nothing here checks it against
    /// RealTestDot.
    /// </summary>
    public string GoodDot
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return goodDot;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            goodDot = value;
        }
    }

    /// <summary>
    /// 质量百分比
    /// </summary>
    private string goodRate;

    /// <summary>
    /// GoodRate is not derived from GoodDot and RealTestDot. For 18 good points out of 20 measured,
    /// the writer must compute 18 / 20 = 0.9 itself and store it in whatever text form the readers
    /// expect.
    /// </summary>
    public string GoodRate
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return goodRate;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            goodRate = value;
        }
    }

    /// <summary>
    /// 表达式
    /// </summary>
    private string assWordage;

    /// <summary>
    /// The setter stores this text without parsing it, and nothing in the class evaluates it.
    /// </summary>
    public string AssWordage
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return assWordage;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            assWordage = value;
        }
    }

    /// <summary>
    /// 表示值
    /// </summary>
    private string agvRepreValue;

    /// <summary>
    /// AgvRepreValue is a string whose format is set by the code that fills and reads the row, as
    /// with the other value columns.
    /// </summary>
    public string AgvRepreValue
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return agvRepreValue;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            agvRepreValue = value;
        }
    }

    /// <summary>
    /// 权重值
    /// </summary>
    private string weightValue;

    /// <summary>
    /// WeightValue is text, so a weighted calculation has to parse it first. A null or empty value
    /// is accepted here without complaint.
    /// </summary>
    public string WeightValue
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return weightValue;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            weightValue = value;
        }
    }

    /// <summary>
    /// 得分值
    /// </summary>
    private string scoreValue;

    /// <summary>
    /// ScoreValue is stored as given, and nothing in the class relates it to WeightValue or
    /// AssGrade.
    /// </summary>
    public string ScoreValue
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return scoreValue;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            scoreValue = value;
        }
    }

    /// <summary>
    /// 细节项评分值
    /// </summary>
    private string assGrade;

    /// <summary>
    /// AssGrade is held as text independent of the score columns, so setting it changes no other
    /// value.
    /// </summary>
    public string AssGrade
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return assGrade;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            assGrade = value;
        }
    }

    /// <summary>
    /// 应得分数
    /// </summary>
    private string shouldScore;

    /// <summary>
    /// ShouldScore, DeductScore and RealScore are independent columns. With 10 should and 2
    /// deducted, the 8 in RealScore must be written explicitly, because nothing here subtracts.
    /// </summary>
    public string ShouldScore
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return shouldScore;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            shouldScore = value;
        }
    }

    /// <summary>
    /// 应扣分数
    /// </summary>
    private string deductScore;

    /// <summary>
    /// DeductScore is a string, so a deduction such as "2" must be parsed before it is subtracted
    /// from ShouldScore.
    /// </summary>
    public string DeductScore
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return deductScore;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            deductScore = value;
        }
    }

    /// <summary>
    /// 实得分数
    /// </summary>
    private string realScore;

    /// <summary>
    /// RealScore is whatever value was last assigned. It is not recomputed when ShouldScore or
    /// DeductScore change.
    /// </summary>
    public string RealScore
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return realScore;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            realScore = value;
        }
    }

    /// <summary>
    /// 验收对象
    /// </summary>
    private string acceptObject;

    /// <summary>
    /// AcceptObject is text with no length limit, stored as assigned.
    /// </summary>
    public string AcceptObject
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return acceptObject;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            acceptObject = value;
        }
    }

    /// <summary>
    /// 判定规则
    /// </summary>
    private string criterion;

    /// <summary>
    /// Criterion is held as text and is not interpreted by this entity.
    /// </summary>
    public string Criterion
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return criterion;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            criterion = value;
        }
    }

    /// <summary>
    /// 被评分构件数量表达式
    /// </summary>
    private string capacityExp;

    /// <summary>
    /// The property is spelled CapacityEXP while its field is capacityExp. Callers and mappings see
    /// the property name.
    /// </summary>
    public string CapacityEXP
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return capacityExp;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            capacityExp = value;
        }
    }

    /// <summary>
    /// Name:计量单位
    /// </summary>
    private string assDescription;

    /// <summary>
    /// AssDescription is free text with no length cap.
    /// </summary>
    public string AssDescription
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return assDescription;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            assDescription = value;
        }
    }

    /// <summary>
    /// This field is touched only by AssScheduleDatas' getter and setter. Unlike most fields here,
    /// its doc comment sits on the property instead.
    /// </summary>
    private string assScheduleDatas;

    /// <summary>
    /// 释义
    /// </summary>
    public string AssScheduleDatas
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return assScheduleDatas;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            assScheduleDatas = value;
        }
    }

    /// <summary>
    /// 允许偏差类型
    /// </summary>
    private string allowDeviationObject;

    /// <summary>
    /// AllowDeviationObject is the last column of the row. Like the others, it is text stored
    /// verbatim.
    /// </summary>
    public string AllowDeviationObject
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get
        {
            return allowDeviationObject;
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set
        {
            allowDeviationObject = value;
        }
    }
}

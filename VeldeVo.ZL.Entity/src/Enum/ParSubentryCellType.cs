namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Three cell kinds, 1 to 3, each with one shorter alias: Audit 1, Sg 2, ParSub 3. No member is
    /// 0.
    /// </summary>
    public enum ParSubentryCellType
    {
        ParSubentrirs = 3,
        ParSubentrirsAudit = 1,
        ParSubentrirsSg = 2,
        Audit = ParSubentrirsAudit,
        Sg = ParSubentrirsSg,
        ParSub = ParSubentrirs,
    }
}

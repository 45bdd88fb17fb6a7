/*
 * Actions on a flow application, numbered 1 to 5, each with matching Description text.
 */
using System.ComponentModel;

namespace VeldeVo.CloudCommon.Model
{
    public enum flowApplyOperation
    {
        [Description("提交")]
        提交 = 1,
        [Description("通过")]
        通过 = 2,
        [Description("驳回")]
        驳回 = 3,
        [Description("知会")]
        知会 = 4,
        [Description("进展")]
        进展 = 5,
    }
}

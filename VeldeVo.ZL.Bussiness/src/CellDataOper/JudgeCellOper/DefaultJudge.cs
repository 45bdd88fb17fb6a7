/*
 * A cell judge that stores a cell pack through a plain property, does nothing when asked to create
 * learning data, and answers every judge call with a QueryNull result.
 */
using VeldeVo.ZL.Objects.ProtoObject;using VeldeVo.ZL.Bussiness.Message;using System.Runtime.CompilerServices;
namespace VeldeVo.ZL.Bussiness.CellDataOper.JudgeCellOper
{
public class DefaultJudge:IJudgeCell
{
 private VeldeVo.ZL.GARTEREL.Pack.CellPack _cellPackValue;
 public VeldeVo.ZL.GARTEREL.Pack.CellPack _cellPack
 {
 [MethodImpl(MethodImplOptions.NoInlining)]
 get
 {
return _cellPackValue;
 }
 [MethodImpl(MethodImplOptions.NoInlining)]
 set
 {
 _cellPackValue = value;
 }
 }

#region 生成学习数据
/// <summary>
/// Returns without reading msg, so even a null msg raises no error.
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public void CreateLearnData(JudgeCellMessage msg)
{
}
#endregion


/// <summary>
/// 判断测试结果
/// </summary>
/// <param name="isJudge">判断是否具有产品信息</param>
[MethodImpl(MethodImplOptions.NoInlining)]
public VeldeVo.ZL.Objects.ProtoObject.OperationResult JudgeCell(JudgeCellMessage message ,bool isJudge)
{
// Neither message nor isJudge is read, so every call yields QueryNull, even with a null message.
return new OperationResult(OperationResultType.QueryNull);
}

[MethodImpl(MethodImplOptions.NoInlining)]
public DefaultJudge()
{
}

}
}

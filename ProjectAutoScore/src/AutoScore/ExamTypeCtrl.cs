namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// 考试等级
    /// </summary>
    class ExamTypeCtrl
    {
        public enum ExamType
        {
            ePrimary_Struct,            //初级：结构
            eIntermediate_StructSteel,  //中级：结构与钢筋
        }
    }
}

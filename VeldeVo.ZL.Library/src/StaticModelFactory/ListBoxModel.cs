namespace VeldeVo.ZL.Library.StaticModelFactory
{
    /// <summary>
    /// 下拉/列表框的选项
    /// </summary>
    public class ListBoxModel
    {
        public ListBoxModel(int id, string info)
        {
            Id = id;
            Info = info;
        }

        /// <summary>
        /// 选项值
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 显示文本
        /// </summary>
        public string Info { get; set; }

        public override string ToString()
        {
            return Info;
        }
    }
}

namespace VeldeVo.ZL.Library.Sensors
{
    /// <summary>
    /// 统计事件的一个参数（名称、值），以JSON列表传给统计组件
    /// </summary>
    public class TemplateCommandParameter
    {
        public string name { get; set; }

        public string value { get; set; }
    }
}

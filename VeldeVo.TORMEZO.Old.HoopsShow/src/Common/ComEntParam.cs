/*
 * Carries one component parameter as four strings: a display name, an internal name, a value and a
 * message for an invalid value. Each property simply stores and returns its field.
 */
namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    /// <summary>
    /// 构件参数类
    /// </summary>
    public class ComEntParam
    {
        private string parmDispalyName;
        private string parmName;
        private string parmValue;
        private string invalidMsg;

        public string ParmDispalyName
        {
            get { return parmDispalyName; }
            set { parmDispalyName = value; }
        }
        public string ParmName
        {
            get { return parmName; }
            set { parmName = value; }
        }
        public string ParmValue
        {
            get { return parmValue; }
            set { parmValue = value; }
        }
        /// <summary>
        /// InvalidMsg behaves like the other properties and keeps whatever is assigned, including
        /// null.
        /// </summary>
        public string InvalidMsg { get => invalidMsg; set => invalidMsg = value; }
    }
}

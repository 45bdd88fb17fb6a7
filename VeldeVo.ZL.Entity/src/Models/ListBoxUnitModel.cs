/*
 * Pairs an integer id with a unit text. The properties raise no change notifications, so a bound
 * view does not pick up changes made after binding.
 */
namespace VeldeVo.ZL.Entity.Models
{
    public class ListBoxUnitModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        private int _id;
        /// <summary>
        /// 单位
        /// </summary>
        private string _info;

        public int Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        public string Info
        {
            get
            {
                return _info;
            }

            set
            {
                _info = value;
            }
        }
    }
}

/*
 * Offers the fixed set of print background choices, each an integer TypeId paired with a display
 * name.
 */
using System.Collections.Generic;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 打印背景图类型
    /// </summary>
    public class PrintBackgroundImgModel
    {
        /// <summary>
        /// 类型Id
        /// </summary>
        public int TypeId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 获取选择列表
        /// </summary>
        public static List<PrintBackgroundImgModel> GetSelectList()
        {
            // Returns a fresh two-entry list on each call, TypeId 0 then 1, so an entry's index
            // equals its TypeId and callers can change their copy freely.
            return new List<PrintBackgroundImgModel>()
            {
                new PrintBackgroundImgModel(){ TypeId=0,Name="方格网背景图" },
                new PrintBackgroundImgModel(){ TypeId=1,Name="定位点附近草图" }
            };
        }
    }
}

/*
 * Date-picking window. The constructor that takes a style code sets the DateEdit mask from that
 * code and starts the value at the current time.
 */
using System.Windows;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Controls;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// DateSetView.xaml 的交互逻辑
    /// </summary>
    public partial class DateSetView : BaseWindow
    {
        public DateSetView()
        {
            InitializeComponent();

        }

        public DateSetView(int datestyle):this()
        {
            //重新定义Mask,重新加载对象的时候没有加载这个
            if (datestyle == 13)
            {
                DateEdit.Mask = "yyyy-MM";
            }
            else
            {
                DateEdit.Mask = "yyyy-MM-dd";
            }
            DateEdit.DateTime = System.DateTime.Now;
        }
    }

}

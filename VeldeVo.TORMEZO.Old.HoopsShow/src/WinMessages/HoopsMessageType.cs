/*
 * Defines types for window-message exchange with the HOOPS side: CopyData has the field layout of
 * the Win32 COPYDATASTRUCT, ProtocelId numbers the message kinds, and MenuType and ShowModeType
 * name menu commands and display scope.
 */
using VeldeVo.TORMEZO.Old.Data;

namespace VeldeVo.TORMEZO.Old.HoopsShow.WinMessages
{
    public struct CopyData
    {
        //windows消息传递结构
        public  System.IntPtr hwnd;//发送消息窗体的handle，默认为消息的target hwnd
        /// <summary>
        /// Must equal the size in bytes of the block that lpData points to.
        /// </summary>
        public  int cbData;
        public  System.IntPtr lpData;
    };




    /// <summary>
    /// Stored as 16-bit values; eHoops_MSG_RET_BASE sits at 8000, apart from the message IDs
    /// numbered from 0 upward.
    /// </summary>
    public enum ProtocelId : short
    {
        eHoops_MSG_RET_BASE = 8000,

        eHoops_MSG_ID_SHAKE_HAND = 0,   //HOOPS和MASTER握手消息

        eHoops_MSG_ID_COMTYPEINFO = 1, //工程信息
        eHoops_MSG_ID_ENTINFO = 2,         //选中构件的userdata或者handle
        eHoops_MSG_ID_COMMAND = 3,      //命令控制
        eHoops_MSG_ID_LAYERSHOW = 4,     //某个楼层是否显示
        eHoops_MSG_ID_OUTPUTPIC = 5,         //输出图片
        eHoops_MSG_ID_AXISDRAW = 6,         //绘制轴线
        eHoops_MSG_ID_DIMENSION = 7,            //尺寸标注

        eHoops_MSG_ID_DIMENSION_DRAW = 8,     //绘制尺寸标注

        eHoops_MSG_ID_OBJ_IMPORT = 9,            //导入轻量化obj文件

        eHoops_MSG_ID_BUILDINGENTINFO = 10,   //构建包围框信息

        eHoops_MSG_ID_VEGETATION_DRAW = 11, //绘制绿植

        eHoops_MSG_ID_CAMERAWALK = 12,    //摄像机行走

        eHoops_MSG_ID_ADDEXTENT = 13,      //加入全景范围

        eHoops_MSG_ID_BIM5DENT=14,         //HOOPSSHOW的构件信息，发给pm5d

        eHoops_MSG_ID_HOOPSINTERSECTRET=15,  //相交构件结果

        eHoops_MSG_ID_TERRAIN = 16,//地形绘制
        eHoops_MGS_ID_BASEMENTINFO=17,      //绘制地下室前消息
        eHoops_MGS_ID_CALBASEMENT=18,      //相应mastedview计算地下室分析结果
        eHoops_MGS_ID_PROGRESSINFO=19,      //更新进度条信息
        eHoops_MGS_ID_CALBASEMENTRESULT=20,      //发送客户端计算地下室分析结果

        eHoops_MGS_ID_BIM5DCAMERACATURE = 21,   //PMSU摄像机拍屏消息
        eHoops_MGS_ID_BIM5DCREATELABEL = 22,   //PMSU发送构件label信息
        eHoops_MGS_ID_BIM5DCUTBASEMENT = 23,        //PMSU发送剖面开挖的数据
        eHoops_MGS_ID_BIM5DBEFORECAL = 24,        //PMSU确定计算之前的消息(这个不是标签，但是需要susshow来处理)
       

    }

    /// <summary>
    /// 菜单类型
    /// </summary>
    public enum MenuType
    {
        ShowComAttribute,       //显示构件属性
        ShowComDatum,           //显示构件资料
        ShowComCost             //查看构件费用
    }

    /// <summary>
    /// Values are explicit, ShowOnDate 0 and ShowAll 1, so casts to and from int keep these numbers
    /// whatever the member order.
    /// </summary>
    public enum ShowModeType
    {
        ShowAll=1,
        ShowOnDate=0
    }

   
}

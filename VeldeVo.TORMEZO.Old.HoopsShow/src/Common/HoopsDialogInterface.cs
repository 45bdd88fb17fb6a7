/*
 * Declares the contracts for selecting, highlighting, cost and label display, label setup,
 * animation playback and showing or closing the HOOPS window. Each interface holds one to three
 * methods, so a class can take on only the roles it needs.
 */
using System;
using System.Collections.Generic;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Common
{
    /// <summary>
    /// hoops窗口的选定构件功能,包含对话框处理信息，放样线和构件的定位和选中
    /// </summary>
    public interface IHoopsSelCommpents
    {

        bool ProcessCommpents(List<string> ObjIDs);

    }

    public interface IHoopsSetComHighLight
    {
        /// <summary>
        /// Two overloads: one scoped by a floor ID plus object strings, the other taking handles
        /// alone.
        /// </summary>
        void SetComEntHighLight(int floorid, List<string> Objs);
        void SetComEntHighLight(List<string> handles);
    }



    public interface IHoopsSelectComEnts
    {
        void ProcessSelectComEnts(List<string> ObjIDs, List<Tuple<int,List<string>>> worksegments, int ShowMode);
    }



    public interface IHoopsShowCostInfo
    {        
        void ShowComEntCost(int objID, int supProjectSeq,IntPtr hoopsWndHandle);
    }

    /// <summary>
    /// 显示标签
    /// </summary>
    public interface IHoopsShowLabelInfo
    {
        void ShowLabelInfo(int objID,int curProjectSeq, IntPtr hoopsWndHandle);
    }

    public interface IHoopsSetLabels
    {
        List<string> SetLabels(DateTime? date, int FloorMask);
    }

    public interface IAnmPlay
    {
        void StartPlay();
        void SetPlayDate(int state,DateTime? date);
        void OverPlay(DateTime? date);
    }
    /// <summary>
    /// 显示隐藏 hoops插件窗口
    /// </summary>
    public interface IHoopsView
    {
        void ShowHoops(bool hidden);
        void Close();
    }

}

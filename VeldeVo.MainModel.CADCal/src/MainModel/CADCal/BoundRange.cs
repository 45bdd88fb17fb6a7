/*
 * Defines data passed through drawing import. It covers a rectangular bound, a file's conversion
 * range, symbol type patterns, point and line reference entities, level table rows and wall centre
 * lines. It also holds the nested beam structure, which runs from name groups to beams to spans.
 * Every class holds only plain fields, the Dispose methods release nothing, and lists exist only
 * where a constructor creates them.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common.CADBase;
namespace VeldeVo.MainModel.CADCal
{

    public class BoundRange
    {
        public double MinX;
        public double MinY;
        public double MaxX;
        public double MaxY;
        public BoundRange()
        {
            MinX = 0;
            MinY = 0;
            MaxX = 0;
            MaxY = 0;
        }
        /// <summary>
        /// Adds width and height, each with its sign, and accepts the range when the total exceeds
        /// 0.1. For example, MinX 0, MaxX 0.05, MinY 0 and MaxY 0.06 give 0.11, which is valid,
        /// while a fresh all-zero range gives 0, which is invalid. A range whose Max lies below its
        /// Min lowers the sum, and a flat range of width 1 and height 0 still counts as valid.
        /// </summary>
        public bool IsValid()
        {
            if ((MaxY - MinY) + (MaxX - MinX) > 0.1)
            {
                return true;
            }
            return false;
        }
    };



    public class FileRange
    {
        public int DwgElementId;


        public string DWGFile;
        public string BackDWGFile;

        public bool HasOffSet;
        public double OffSetX;

        public double OffSetY;


        public bool IsUsedRange;
        public BoundRange Range;

        public bool IsUsedFreeRange;

        public List<CPoint3d> RangePoints;
        /// <summary>
        /// Starts with no offset and with neither range mode in use; Range, RangePoints and both
        /// file names stay null until they are set.
        /// </summary>
        public FileRange()
        {
            DwgElementId = 0;
            HasOffSet = false;
            OffSetX = 0;
            OffSetY = 0;
            IsUsedRange = false;
            IsUsedFreeRange = false;
        }
    };


    public class RefSymbolTypeParam
    {
        public int Type;    //enum  CCBLK{}
        public int SubType; //subtype
        public string Name;  //网线类型名
        public string Regex;  //模式
        public string FullRegex;  //全名模式
    };



    public class NetTwoLayerTransParam : IDisposable
    {
        public FileRange TransRange;
        public List<string> SymbolLayers; //网线绘图层列表
        public List<string> LineLayers;   //网线绘线层列表
        public NetTwoLayerTransParam()
        {

        }

        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    };


    public class NetTwoLayerSblTypesParam : NetTwoLayerTransParam
    {
        public List<RefSymbolTypeParam> SblTypPtrArr;        //与名称相同的网线绘块类型列表   
        public RefSymbolTypeParam DefalutTypePtr;            //默认类型 基于默认的DefaultNetName

        /// <summary>
        /// Passes straight to the base Dispose, which does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    };


    /// <summary>
    /// There is no constructor, so Id starts at 0 and Position and Section start null.
    /// </summary>
    public class RefPointEnt
    {
        public int Id;                  //实体ID
        public CPoint3d Position;           //位置
        public CPolyline Section;
    };


    public class RefLineEnt
    {
        public double Width; //线宽
        public CBorder CentLine; //中心线如果多段线弯曲点划线俩边各有两条线
    };


    public class RefLevelTableData
    {
        public int LevelId;
        public string LevelName;
        public double Elevation;
        public double LevelHeight;
    };


    public class WallStructData
    {
        public double Width;//线宽无用
        public CBorder CentLine; //中心线如果多段线弯曲点划线俩边各有两条线
    };


    public class BeamKuaData
    {
        public bool IsChangedSection;//是否修改了截面,仅初次导入的煤层梁跨有效
        public int SectionWidth;//截面宽
        public int SectionHeight;//截面高
        public int DistanceWidth;//相对位移
        public bool IsChangedBg;//是否修改了标高(相对,绝对无此属性),仅初次导入的煤层梁跨有效
        public double BgHeight;//实际标高
        public int BgTextType;//标注类型:0自动,1原位注写
        public int BgValue;//标高值
        public CBorder CentLine;
        public int ErrorType;
        /// <summary>
        /// Every span field starts at zero or false, and CentLine stays null.
        /// </summary>
        public BeamKuaData()
        {
            IsChangedSection = false;
            SectionWidth = 0;
            SectionHeight = 0;
            DistanceWidth = 0;
            IsChangedBg = false;
            BgHeight = 0;
            BgTextType = 0;
            BgValue = 0;
            ErrorType = 0;
        }
    };


    public class OneBeamData
    {
        public bool IsValid;//静不定梁带梯形钢筋可能多段
        public List<BeamKuaData> KuaDatas; //单段
        public int ErrorType;
        /// <summary>
        /// A new beam counts as valid, with no error and an empty span list.
        /// </summary>
        public OneBeamData()
        {
            IsValid = true;
            ErrorType = 0;
            this.KuaDatas = new List<BeamKuaData>() { };
        }
    };


    public class OneNameBeamData
    {
        //构件属性部分
        public string Name;
        public int Width;//截面宽
        public int Height;//截面高
        public BoundRange SblExtents;//名称位置
        public int BeamType;  //梁类型 LlBeamType
        public int SubComType;
        public bool IsBaseBeam;//基础梁
        public bool IsAbsoluteType;//绝对标注
        public bool IsSetBg;//标高类型是否修改过
        public int BgHeight;//标高位置
        public string BgText;//标高文字
        public int BgTextType;//0自动 1原位注写
        public int BgSetValue;//标高值
        public List<OneBeamData> Beams;

        /// <summary>
        /// Numeric fields start at zero and flags start false; Name, SblExtents and BgText stay
        /// null, while Beams starts empty.
        /// </summary>
        public OneNameBeamData()
        {
            Width = 0;
            Height = 0;
            BeamType = 0;
            SubComType = 0;
            IsBaseBeam = false;
            IsAbsoluteType = false;
            IsSetBg = false;
            BgHeight = 0;
            BgTextType = 0;
            BgSetValue = 0;
            Beams = new List<OneBeamData>() { };
        }
    };


    public class BeamRefData : IDisposable
    {
        public List<OneNameBeamData> Datas;  //共享名称的梁组
        /// <summary>
        /// Datas starts as an empty list, so callers can add groups straight away.
        /// </summary>
        public BeamRefData()
        {
            Datas = new List<OneNameBeamData>() { };
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    };


}

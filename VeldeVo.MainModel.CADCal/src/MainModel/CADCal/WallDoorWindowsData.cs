/*
 * Describes wall and door-window import. It holds the settings for which layers, symbols and
 * widths to read. It also holds the result tree: wall types contain centre lines, and each line
 * lists its doors and windows by symbol, insertion point and orientation. Constructors create the
 * lists of the result tree, while the settings class creates none. TableRefData is a separate
 * table of string rows.
 */
using System;
using System.Collections.Generic;
using VeldeVo.Common.CADBase;


namespace VeldeVo.MainModel.CADCal
{
    public class WallTransParam
    {
        public int WallType; // 墙类型
        public int MaxUnitDist;//半柱分割值

        public List<int> WallThicknessArr;

        public int WallWidthType; // 定宽墙宽度的获取方式

        public int WallMinWidth;

        public int WallMaxWidth;

        public string WallSymbol;

        public List<string> WallSblLayerArr;  //墙绘图层名
        public List<string> WallLineLayerArr;  //墙绘线层名

        public string DoorSymbol;           //门绘块名称
        public string WindowsSymbol;        //窗绘块名称
        public List<string> DWSblLayerArr;  //门窗块图层名
        public List<string> DWLineLayerArr;  //门窗块线层名

        public FileRange FileRange;         //文件的转换范围
        public List<CPolyline> ColumnArr;
    };



    public class DoorWindowsSymbol
    {
        public string Name;
        public int Width;
        public int Height;
        public int BottomHeight;

        /// <summary>
        /// Name stays null, and BottomHeight starts at -1 rather than 0.
        /// </summary>
        public DoorWindowsSymbol()
        {
            Width = 0;
            Height = 0;
            BottomHeight = -1;

        }

    };

    public class DoorWindowsData
    {
        public DoorWindowsSymbol Symbol;//对象绘块
        public CPoint3d Position;//插入点
        public CPoint3d FacingOrientation;//朝向性门面（门开启方向）
        public CPoint3d HandOrientation;//设计之手门轴

        /// <summary>
        /// Position always gets a new point, while both orientations start null, so readers must
        /// check them before use.
        /// </summary>
        public DoorWindowsData()
        {
            this.FacingOrientation = null;
            this.HandOrientation = null;
            this.Position = new CPoint3d();
        }
    }


    public class WallLine
    {
        public CBorder CentLine;
        public string Name;
        public List<DoorWindowsData> DoorList;
        public List<DoorWindowsData> WindowsList;

        /// <summary>
        /// CentLine and Name stay null; only the door and window lists are created.
        /// </summary>
        public WallLine()
        {
            this.DoorList = new List<DoorWindowsData>() { };
            this.WindowsList = new List<DoorWindowsData>() { };
        }
    }
    public class WallOneTypeDatas
    {
        public int WallType;
        public int WallThickness;
        public string WallName;
        public List<WallLine> WallCentLineArr;


        public WallOneTypeDatas()
        {
            WallType = 0;   // 墙类型
            WallThickness = 0;

            WallCentLineArr = new List<WallLine>() { };
        }
    };



    public class WallDoorWinRefData : IDisposable
    {
        public List<WallOneTypeDatas> WallDatas; 

        public WallDoorWinRefData()
        {
            WallDatas = new List<WallOneTypeDatas>() { };
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public class TableRefData : IDisposable
    {
        /// <summary>
        /// Each entry is one row of strings. Rows are stored by reference, so later changes to an
        /// added list show through GetAt.
        /// </summary>
        private readonly List<List<string>> m_strTable = new List<List<string>>();

        public int GetCount()
        {
            return this.m_strTable.Count;
        }

        /// <summary>
        /// Returns the stored row itself; an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public List<string> GetAt(int index)
        {
            return this.m_strTable[index];
        }

        public void Add(List<string> netStrArr)
        {
            this.m_strTable.Add(netStrArr);
        }

        /// <summary>
        /// Later rows shift down: removing index 1 of three rows makes the former index 2 the new
        /// index 1.
        /// </summary>
        public void RemoveAt(int index)
        {
            this.m_strTable.RemoveAt(index);
        }

        public void Clear()
        {
            this.m_strTable.Clear();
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

/*
 * Plain data for floor slab import: transfer settings and per-slab reference data. Neither class
 * holds native resources, and the Dispose pair of BoardTransParam releases nothing.
 */
using System;
using System.Collections.Generic;
namespace VeldeVo.MainModel.CADCal
{
    public class BoardTransParam : IDisposable
    {
        public FileRange TransRange;
        public List<string> SymbolLayers;  //绘块层名
        public bool IsTransNoSymbol;    //是否转换非绘块楼板
        public int DefaultHeight;
        public List<RefPointEnt> BoardArr;

        /// <summary>
        /// By default, new settings also convert slabs outside symbol blocks and use a default
        /// height of zero; the range, layer and slab lists start null.
        /// </summary>
        public BoardTransParam()
        {
            IsTransNoSymbol = true;
            DefaultHeight = 0;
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


    public class BoardRefData
    {
        public string Name;            //楼板名称名  

        public int Height;             //高度值   楼板名称的解析值

        public bool IsRelative;      //是否相对标高 设为false 在输入的层表根据层号 转化到绝对位置

        public int LevelValue;       //层标高

        public RefPointEnt BoardGeoPtr;         //楼板点参数

        /// <summary>
        /// A new record is absolute rather than relative, with zero height and level, and with no
        /// name or geometry.
        /// </summary>
        public BoardRefData(){
            Name = null;
            Height = 0;
            IsRelative = false;
            LevelValue = 0;
            BoardGeoPtr = null;
        }

    }

}

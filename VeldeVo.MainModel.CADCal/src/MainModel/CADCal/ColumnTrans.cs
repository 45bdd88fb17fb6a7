/*
 * Holds column data taken from drawings. This covers definition records with names, positions and
 * parameter lists, and converted geometry grouped by component name. Each group lists its placed
 * instances with a mirror flag, rotation, insertion point and section. ColumnRefData wraps the
 * list of groups and releases nothing on Dispose.
 */
using System;
using System.Collections.Generic;
using VeldeVo.ImportExport;
using VeldeVo.Common.CADBase;

namespace VeldeVo.MainModel.CADCal
{
    public class ColumnDefineNetData
    {
        public int ElementId;             //实体ID
        public string ColumnName;            //定义名称
        public CPoint3d Position;                 //定义位置
        public CPolyline Section;
        public int VectorID;              //矢量ID

        public List<double> Params;              //参数
        public List<double> DefParams;
    };

    public class ColumnGeo
    {
        public bool IsMirror;//镜像标志
        public double RotateAng;//构件的旋转角度
        public CPoint3d Postion; //构件的转化点插入点
        public CPolyline Section; //转化后的布局线
    };


    public class OneColumnGeo
    {
        public string Name;           //构件名称


        public int ComId;//用于计算
        public int SourceNameComId;
        public int ComType;               //构件类型

        public int GeoType;               //类型
        public int VectorID;
        public List<double> Params;           //构件参数
        public List<string> ParamNames;       //构件参数名
        public List<CPoint3d> Points;
        public List<double> Bulges;

        public List<ColumnGeo> ColumnDatas;

        /// <summary>
        /// Only the integer fields are set; every list, including ColumnDatas, stays null until it
        /// is assigned.
        /// </summary>
        public OneColumnGeo()
        {
            ComId = 0;
            SourceNameComId = 0;
            ComType = 0;
            GeoType = 0;
            VectorID = 0;
        }
    }
    public class ColumnRefData : IDisposable
    {
        /// <summary>
        /// No constructor creates this list, so it is null until it is assigned.
        /// </summary>
        public List<OneColumnGeo> Datas;

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }



}

/*
 * Converts the parameters of a Revit element into PmGJParm records and writes those records to a
 * CPmArchiveBase stream. Each record is written as an int group code followed by the name and the
 * value, each as a length-prefixed gb2312 string. RevitParams.ToParmList assigns the group codes
 * from a static map, built once, that pairs ParamsGroup members with BuiltInParameterGroup members
 * of the same name. Parameters whose group has no pair are left out.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;

using VeldeVo.Common.RevitClass;
using VeldeVo.Common.MFCDll;

namespace PmOutPutEnt3d.Common
{
    /// <summary>
    /// GJBIM参数结构体
    /// </summary>
    public class PmGJParm
    {
        public int ParmType { get; set; }
        public string ParmName { get; set; }
        public string ParmValue { get; set; }

        #region 把构件参数写入流
        /// <summary>
        /// 从流中读取gb2312编码的字符串
        /// </summary>
        /// <param name="archive"></param>
        /// <param name="content"></param>
        public void GetGb2312Data(CPmArchiveBase archive, ref string content)
        {
            // The caller must pass a non-null string even though its value is replaced.
            if (content == null)
                throw new ArgumentNullException("字符串为空");

            // Reads the byte-count prefix written by SetGb2312Data, then exactly that many bytes,
            // and decodes them as gb2312.
            int len = 0;
            archive.ReadData(ref len);
            byte[] bytes = new byte[len];
            archive.ReadData(bytes, (uint)len);
            System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding("gb2312");
            content = utf8.GetString(bytes);
        }
        public void SetGb2312Data(CPmArchiveBase outArchive, string content)
        {
            // Null and empty strings both write only a zero length with no bytes, so reading them
            // back gives an empty string.
            if (content == null || "" == content)
            {
                outArchive.AddData(0);
                return;
            }

            System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding("gb2312");
            byte[] bytes = utf8.GetBytes(content);
            // The prefix counts bytes, not characters; a Chinese character takes two bytes in
            // gb2312, so "墙" is written as length 2 followed by 2 bytes.
            outArchive.AddData(bytes.Length);
            outArchive.AddData(bytes, bytes.Length);
        }
        public void ToArchive(ref CPmArchiveBase paramArchive)
        {
            // The order is type, name, value; a reader must consume the fields in the same order.
            paramArchive.AddData(ParmType);
            SetGb2312Data(paramArchive, ParmName);
            SetGb2312Data(paramArchive, ParmValue);
        }
        #endregion
    }
   
    public class RevitParams : IDisposable
    {
        Element element;
        public RevitParams( Element ele )
        {
            element = ele;
        }
        public void Dispose()
        {
        }
        #region 属性参数转化为BIM属性
        /// <summary>
        /// 将Revit构件参数转化为gjBim构件参数
        /// </summary>
        static Dictionary<BuiltInParameterGroup, int> enumDic;
        public List<PmGJParm> ToParmList()
        {
            List<PmGJParm> gjparmList = new List<PmGJParm>();
            // The map is static, so it is built on the first call and then shared by every
            // RevitParams instance.
            if (enumDic == null)
            {
                enumDic = new Dictionary<BuiltInParameterGroup, int>();
                Array enums = Enum.GetValues(typeof(ParamsGroup));
                foreach (ParamsGroup group in enums)
                {
                    // SL_PARAM is never mapped. A ParamsGroup name with no matching
                    // BuiltInParameterGroup makes Enum.Parse throw, and that member is skipped.
                    if (ParamsGroup.SL_PARAM == group)
                        continue;
                    try
                    {
                        BuiltInParameterGroup gb = 
                            (BuiltInParameterGroup)Enum.Parse(typeof(BuiltInParameterGroup), Enum.GetName(typeof(ParamsGroup), group));
                        enumDic[gb] = (int)group;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            ParameterSet paramSet = element.Parameters;
            foreach(Parameter p in paramSet)
            {
                try
                {
                    // Prefers the formatted value string and falls back to AsString when that is
                    // null or empty.
                    string text = p.AsValueString();
                    if (string.IsNullOrEmpty(text))
                        text = p.AsString();
                    int grp = 0;
                    // Parameters in unmapped groups are dropped. An exception on one parameter
                    // skips only that parameter, and the loop carries on.
                    if (!enumDic.TryGetValue(p.Definition.ParameterGroup,out grp))
                        continue;                    
                    PmGJParm cpParam = new PmGJParm();
                    cpParam.ParmType = grp;
                    cpParam.ParmName = p.Definition.Name;
                    cpParam.ParmValue = text;
                    gjparmList.Add(cpParam);
                }
                catch (Exception)
                {
                }
            }
            return gjparmList;
        }
        #endregion
    }
}

using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;

namespace FenleVio.Data
{
    /// <summary>
    /// 模型中一个构件的参数（名称与值）
    /// </summary>
    public class CBimComParmInfo
    {
        private readonly Dictionary<string, string> parms = new Dictionary<string, string>();

        public void SetParmValue(string name, string value)
        {
            parms[name] = value;
        }

        /// <summary>
        /// 没有该参数时 value 不变，返回 false
        /// </summary>
        public bool GetParmValue(string name, ref string value)
        {
            string v;
            if (!parms.TryGetValue(name, out v))
            {
                return false;
            }
            value = v;
            return true;
        }
    }

    /// <summary>
    /// 模型中的一个构件
    /// </summary>
    public class CBimComponentInfo
    {
        public CBimComParmInfo BimComParmInfo { get; } = new CBimComParmInfo();
    }

    /// <summary>
    /// 构件实体的明细参数：参数号到值（文字形式；点为毫米 "x,y,z"，点组以 ; 分隔）。同一参数号只能加一次
    /// </summary>
    public class CBim_DetailParmMap
    {
        private readonly SortedDictionary<uint, string> values = new SortedDictionary<uint, string>();

        public IEnumerable<KeyValuePair<uint, string>> Values
        {
            get { return values; }
        }

        private bool Add(uint id, string value)
        {
            if (values.ContainsKey(id))
            {
                return false;
            }
            values[id] = value;
            return true;
        }

        private static string F(double d)
        {
            return d.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string P(XYZ p)
        {
            return F(p.X) + "," + F(p.Y) + "," + F(p.Z);
        }

        public bool AddIntValue(uint id, int value) { return Add(id, value.ToString(CultureInfo.InvariantCulture)); }
        public bool AddDoubleValue(uint id, double value) { return Add(id, F(value)); }
        public bool AddStringValue(uint id, string value) { return Add(id, value ?? ""); }
        public bool AddXYZValue(uint id, XYZ value) { return Add(id, P(value)); }
        public bool AddArrayValue(uint id, XYZ[] value) { return Add(id, string.Join(";", value.Select(P))); }
    }
}

/*
 * Static helpers shared by the scoring code: an enum of component kinds, two lookups between that
 * enum and the Chinese type names used as keys elsewhere, INI read and write wrappers over
 * PMProcessCommLib, and two fixed name strings. The lookups are inverses for every member except
 * eNull, so each of the sixteen listed names maps to one member and back. ProjectInfoKeyName is
 * the key under which GjScoreRatioDataCtrl.AddProjectInfoScore stores its row, so it sits
 * alongside the component type names in the ratio table.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// 一些静态工具;
    /// </summary>
    class ScoreCommonFun
    {
        /// <summary>
        /// 构件类型 与构件类型映射
        /// </summary>
        public enum AutoScoreGJType
        {
            /// <summary>
            /// 结构柱;
            /// </summary>
            ePoleType = 0,
            /// <summary>
            /// 结构框架
            /// </summary>
            eGridType = 1,
            /// <summary>
            /// 楼板
            /// </summary>
            eFloorType = 2,
            /// <summary>
            /// 墙
            /// </summary>
            eWallType = 3,
            /// <summary>
            /// 幕墙嵌板 
            /// </summary>
            eCurtainType = 4,
            /// <summary>
            /// 幕墙竖梃
            /// </summary>
            eCurtainErectionType = 14,
            /// <summary>
            /// 门
            /// </summary>
            eDoorType = 5,
            /// <summary>
            /// 窗
            /// </summary>
            eWindowType = 6,
            /// <summary>
            /// 楼梯
            /// </summary>
            eStairsType = 7,
            /// <summary>
            /// 栏杆扶手
            /// </summary>
            eRailingType = 8,
            /// <summary>
            /// 屋顶
            /// </summary>
            eRoofType = 9,
            /// <summary>
            /// 坡道
            /// </summary>
            eStepsType = 10,
            /// <summary>
            /// 墙饰条
            /// </summary>
            eWallStimType = 11,
            /// <summary>
            /// 体量
            /// </summary>
            eVolumeType = 12,
            /// <summary>
            /// 常规模型
            /// </summary>
            eModelType = 13,
            /// <summary>
            /// 结构钢筋;
            /// </summary>
            eStructSteelType = 15,
            /// <summary>
            /// 空;
            /// </summary>
            eNull = 9999
        }

        /// <summary>
        /// The INI functions of PMProcessCommLib (managed, the same calls as the Win32 profile functions,
        /// which take a backslash as a path separator on every system). GetPrivateProfileString writes
        /// at most buffersize characters into the caller's StringBuilder.
        /// </summary>
        static protected int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder returnvalue, int buffersize, string filepath)
            => (int)PMProcessCommLib.Common.GetPrivateProfileString(section, key, def, returnvalue, buffersize, filepath.Replace('\\', System.IO.Path.DirectorySeparatorChar));

        /// <summary>
        /// Rewrites the path the same way as the read wrapper, turning backslashes into the
        /// platform's directory separator, so "cfg\a.ini" is passed as "cfg/a.ini" where the
        /// separator is '/'. The library's result is returned unchanged.
        /// </summary>
        public static bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName)
            => PMProcessCommLib.Common.WritePrivateProfileString(lpAppName, lpKeyName, lpString, lpFileName.Replace('\\', System.IO.Path.DirectorySeparatorChar));


        /// <summary>
        /// 构建转换成构件类型枚举;
        /// </summary>
        /// <param name="gjType"></param>
        /// <returns></returns>
        public static string GetAutoScoreGJType(AutoScoreGJType gjType)
        {
            // Returns "" for eNull and for any value outside the listed members, such as
            // (AutoScoreGJType)99.
            switch (gjType)
            {
                case AutoScoreGJType.ePoleType:
                    return "结构柱";
                case AutoScoreGJType.eGridType:
                    return "结构框架";
                case AutoScoreGJType.eFloorType:
                    return "楼板";
                case AutoScoreGJType.eWallType:
                    return "墙";
                case AutoScoreGJType.eCurtainType:
                    return "幕墙嵌板";
                case AutoScoreGJType.eDoorType:
                    return "门";
                case AutoScoreGJType.eWindowType:
                    return "窗";
                case AutoScoreGJType.eStairsType:
                    return "楼梯";
                case AutoScoreGJType.eRailingType:
                    return "栏杆扶手";
                case AutoScoreGJType.eRoofType:
                    return "屋顶";
                case AutoScoreGJType.eStepsType:
                    return "坡道";
                case AutoScoreGJType.eWallStimType:
                    return "墙饰条";
                case AutoScoreGJType.eVolumeType:
                    return "体量";
                case AutoScoreGJType.eModelType:
                    return "常规模型";
                // eCurtainErectionType is 14 although it is declared fifth, so the numbers 0 to 15
                // each name exactly one member.
                case AutoScoreGJType.eCurtainErectionType:
                    return "幕墙竖梃";
                case AutoScoreGJType.eStructSteelType:
                    return "结构钢筋";
            }
            return "";
        }

        /// <summary>
        /// 构件转换成构建类型;
        /// </summary>
        /// <param name="strItemName"></param>
        /// <returns></returns>
        public static AutoScoreGJType GetAutoScoreGJType(string strItemName)
        {
            // Exact, case-sensitive match against the same names as the overload above. Any other
            // text, including a null name, falls through to eNull, so callers can test for eNull
            // instead of catching an error.
            switch (strItemName)
            {
                case "结构柱":
                    return AutoScoreGJType.ePoleType;
                    
                case "结构框架":
                    return AutoScoreGJType.eGridType;
                    
                case "楼板":
                    return AutoScoreGJType.eFloorType;
                    
                case "墙":
                    return AutoScoreGJType.eWallType;
                    
                case "幕墙嵌板":
                    return AutoScoreGJType.eCurtainType;
                    
                case "门":
                    return AutoScoreGJType.eDoorType;
                    
                case "窗":
                    return AutoScoreGJType.eWindowType;
                    
                case "楼梯":
                    return AutoScoreGJType.eStairsType;
                    
                case "栏杆扶手":
                    return AutoScoreGJType.eRailingType;
                    
                case "屋顶":
                    return AutoScoreGJType.eRoofType;
                    
                case "坡道":
                    return AutoScoreGJType.eStepsType;
                    
                case "墙饰条":
                    return AutoScoreGJType.eWallStimType;
                    
                case "体量":
                    return AutoScoreGJType.eVolumeType;
                    
                case "常规模型":
                    return AutoScoreGJType.eModelType;
                    
                case "幕墙竖梃":
                    return AutoScoreGJType.eCurtainErectionType;
                    
                case "结构钢筋":
                    return AutoScoreGJType.eStructSteelType;
            }
            return AutoScoreGJType.eNull;
        }


        /// <summary>
        /// 评分项目中非构件类型的名称;
        /// </summary>
        public static string ProjectInfoKeyName = "非构件";

        /// <summary>
        /// Like ProjectInfoKeyName, this is a public static field rather than a const, so its value
        /// can be reassigned at run time.
        /// </summary>
        public static string SysJudegment = "综合判断";
    }

}

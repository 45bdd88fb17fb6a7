/*
 * Static helpers for the business layer: node-type lookups in the system database, template and
 * temporary file paths, file-type and extension mapping, string and number parsing, a screen
 * capture, JSON file saving and loading, and a generator of component position labels. The
 * generator starts at BuildNewComponents. GetCommonComponentInfo normalizes the text through the
 * INI map of ReplaceSpecialString and cuts out a core range such as "1-5/A-D". BuildComponents
 * then dispatches to PointSubsection, LineSubsection and AreaSubsection, which list grid cells or
 * fall back to BuildPoint, BuildLine and BuildArea for random extras. The two letter tables are
 * the only shared state, and every INI-reading call reopens Variable.SpecailCharFile.
 */
namespace VeldeVo.ZL.Bussiness
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Media;
    using VeldeVo.ZL.Entity.Entities.Project;
    using VeldeVo.ZL.CloudService.Common;
    using VeldeVo.ZL.Library.IO;
    using System.Text.RegularExpressions;
    using VeldeVo.ZL.Entity.Constant;
    using VeldeVo.ZL.DBSqlite.DbContexts;
    using VeldeVo.ZL.Entity.Entities.System;
    using VeldeVo.ZL.Service;
    using VeldeVo.ZL.Cell.WinCell.Base;
    using VeldeVo.ZL.Objects.Convert;
    using VeldeVo.ZL.Bussiness.TreeListOper;
    using System.Collections;
    using VeldeVo.ZL.Core.Log;
    using VeldeVo.ZL.Library.Helper;
    using VeldeVo.ZL.Win32;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 常用方法
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Index table for the lowercase ASCII letters: a letter's position here (a = 0 … z = 25)
        /// is its ordinal for GetPreChar, GetNextChar, the random letter pickers and the subsection
        /// grids. IndexOf on this table gives -1 for any string that is not a single lowercase
        /// letter.
        /// </summary>
        private static string[] lowerconstant = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z" };

        /// <summary>
        /// Uppercase counterpart of lowerconstant, with A = 0 … Z = 25. Every helper picks this
        /// table or the lowercase one from the case of the first character it is given, so the two
        /// tables must stay aligned index by index.
        /// </summary>
        private static string[] upperconstant = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

        /// <summary>
        /// 获取节点类型
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public static int GetNodeType(short typeId)
        {
            // Only the type ids 1, 2 and 3 map to themselves. Any other value, including 0 and
            // negatives, falls through and returns 0, so 0 means "none of the three".
            int nodeType = 0;

            if (typeId == 1)  //多方配对
            {
                nodeType = 1;
            }
            else if (typeId == 2)  //多方密度配对
            {
                nodeType = 2;
            }
            else if (typeId == 3)  //多方密度配比
            {
                nodeType = 3;
            }
            return nodeType;
        }

        /// <summary>
        /// 获取登录用户节点类型
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public static int GetCldNodeType(short typeId)
        {
            // Loads every node type row whose ParentTypeId equals the given id. A row whose TypeId
            // equals its own parent, a self-parent, is included here and is filtered out below.
            DbSystemNodeType[] SnodeTypeInfo = SystemDbContextFactory.Instance.NodeTypeMge.Get(p => p.ParentTypeId == typeId);
            // If some child type other than the id itself exists, the first such row, in the order
            // Get returns them, wins. Example: for typeId 5 with rows (TypeId 5, parent 5) and
            // (TypeId 7, parent 5), the result is 7. A type with no children, or with only a
            // self-parent row, maps to itself.
            if (SnodeTypeInfo.Any(x => x.TypeId != typeId))
            {
                return SnodeTypeInfo.First(x => x.TypeId != typeId).TypeId;
            }
            return typeId;
        }

        /// <summary>
        /// 获取登录用户节点父类型
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public static int GetParentTypeId(short typeId)
        {
            var sNodeTypeInfo = SystemDbContextFactory.Instance.NodeTypeMge.Get(p => p.TypeId == typeId);
            // The null-conditional chain covers both a null result from Get and an empty array,
            // and either case leaves parentTypeId null.
            int? parentTypeId = sNodeTypeInfo?.FirstOrDefault()?.ParentTypeId;
            // No matching row, or a row whose ParentTypeId is null, is reported as 0 rather than
            // as an error. Callers cannot tell these apart from a real parent id of 0.
            if (parentTypeId == null)
            {
                return 0;
            }
            return parentTypeId.GetValueOrDefault();
        }

        /// <summary>
        /// 根据节点类型获取节点信息
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        public static DbSystemNodeType GetNodeTypeModel(short typeId)
        {
            // Returns the first row with this TypeId, or null when the database has none, so
            // callers must check for null.
            return SystemDbContextFactory.Instance.NodeTypeMge.Get(p => p.TypeId == typeId).FirstOrDefault();
        }

        /// <summary>
        /// 删除中间文件
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteTempFile(string path)
        {
            // The existence check makes the delete a quiet no-op for a missing file. File.Exists
            // also returns false for null or malformed paths, so those are ignored too.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// 生成临时Cell格式文件路径
        /// </summary>
        /// <param name="templateFile"></param>
        /// <returns></returns>
        public static string CreateTempCellPath(string templateFile)
        {
            // The temporary folder sits beside the template file and is named by
            // CustomConvert.TempDir. It is created here so that whatever later writes to the
            // returned path finds its directory.
            var tempPath = $@"{Path.GetDirectoryName(templateFile)}\{CustomConvert.TempDir}";
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            // The format receives four values: the template directory, the temporary folder name,
            // a fresh Guid and the Cell file suffix. The new Guid makes each call yield a distinct
            // file name, but no file is created.
            var tempCellFile = String.Format(CustomConvert.TempCellFile, Path.GetDirectoryName(templateFile), CustomConvert.TempDir, Guid.NewGuid(), CustomConvert.CellFileFormatSuffix);
            // Forward slashes that may come from the format or the template path are turned into
            // backslashes, so the result uses one separator style.
            return tempCellFile.Replace("/", @"\");
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            // Depth-first, pre-order search. Each child is tested and then fully searched before
            // its next sibling, so the first match in document order is returned. The starting
            // object itself is never tested, and null means nothing under it matched.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child is T childType)
                    return childType;
                T childOfChild = FindVisualChild<T>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }

        /// <summary>
        /// 移除对象上指定名称的事件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="eventName"></param>
        public static void RemoveEvent<T>(T obj, string eventName)
        {
            // Instance, static, public and non-public events are all searched, so private events
            // can be cleared as well.
            var flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var eventInfos = obj.GetType().GetEvents(flags);
            foreach (var item in eventInfos)
            {
                // The name is compared ordinal and case-insensitively, so "click" finds an event
                // named "Click".
                if (string.Compare(item.Name, eventName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // A field-like C# event is stored in a delegate field of the same name on its
                    // declaring type. Setting that field to null drops every handler at once.
                    // Events with custom add and remove accessors have no such field, so fieldInfo
                    // is null and they are left unchanged.
                    var fieldInfo = item.DeclaringType?.GetField(item.Name, flags);
                    if (fieldInfo != null)
                        fieldInfo.SetValue(obj, null);
                    // The method stops at the first event whose name matches, whether or not a
                    // backing field was found.
                    return;
                }
            }
        }
        /// <summary>
        /// 拆分字符串
        /// </summary>
        /// <param name="OrigStr"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static List<string> SplitString(this string OrigStr, string separator = CellConfigHelper.StrSymbol.shuxianyinhao)
        {
            // Extension form of CommonHelper.SplitString. When no separator is given, it uses the
            // shuxianyinhao constant of CellConfigHelper.StrSymbol.
            return CommonHelper.SplitString(OrigStr, separator);
        }

        /// <summary>
        /// 依据结尾数字转换成数据字符串
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static string NumberIntToString(int num)
        {
            // Only the last decimal digit of the absolute value counts. Example: 23 gives 3 ("三")
            // and -17 gives 7 ("七"). Math.Abs throws OverflowException for int.MinValue.
            num = Math.Abs(num) % 10;
            if (num == 1)
            {
                return "一";
            }
            if (num == 2)
            {
                return "二";
            }
            if (num == 3)
            {
                return "三";
            }
            if (num == 4)
            {
                return "四";
            }
            if (num == 5)
            {
                return "五";
            }
            if (num == 6)
            {
                return "六";
            }
            if (num == 7)
            {
                return "七";
            }
            if (num == 8)
            {
                return "八";
            }
            if (num == 9)
            {
                return "九";
            }

            // Reached for a last digit of 0, for example 0, 10 or 250.
            return "零";
        }

        /// <summary> 通过模板所在包名，获取模板数据地址
        /// *****注意：使用时客户端须为模板赋值
        /// </summary>
        /// <param name="packMappe"></param>
        /// <returns></returns>
        public static string GetTemplateDataFolder(DbProjectTemplatePacks packMappe)
        {
            // A null pack yields an empty string, not a path, so callers can test the result with
            // IsNullOrEmpty.
            if (packMappe == null)
            {
                return String.Empty;
            }

            // The folder is the pack name directly under Variable.TemplateFolder.
            return Path.Combine(Variable.TemplateFolder, packMappe.PackName);
        }

        /// <summary>
        ///  通过包文件名获取数据库地址
        /// </summary>
        /// <param name="packName"></param>
        /// <returns></returns>
        public static string GetTemplateDbFilePath(string packName)
        {
            // packName fills two slots of DbFilePathFormat: once for the pack folder and once for
            // the database file name inside it. The other slots get the template root and the file
            // suffix.
            return String.Format(CustomConvert.DbFilePathFormat, Variable.TemplateFolder, packName, packName, CustomConvert.DbFilePathFormatSuffix);
        }

        /// <summary>
        /// 模板库文件在模板目录中的相对路径：{模板包}\{模板包}{后缀}
        /// </summary>
        public static string GetTemplateDbFileRoute(string packName)
        {
            // Uses the same format as GetTemplateDbFilePath with an empty root, which gives the
            // route relative to the template folder. The two results therefore differ only by that
            // root.
            return String.Format(CustomConvert.DbFilePathFormat, String.Empty, packName, packName, CustomConvert.DbFilePathFormatSuffix);
        }

        /// <summary>
        /// 模板包的文件目录：{模板目录}{模板包}
        /// </summary>
        public static string GetTemplateFileDir(string packName)
        {
            // Takes the directory part of the full database path, which is the pack's own folder.
            return Path.GetDirectoryName(GetTemplateDbFilePath(packName));
        }

        /// <summary>
        /// 获取构件信息及其前后缀
        /// </summary>
        /// <param name="position"></param>
        /// <param name="preStr"></param>
        /// <param name="sufStr"></param>
        /// <returns></returns>
        public static string GetCommonComponentInfo(string position, out string preStr, out string sufStr)
        {
            // The text is first passed through the INI character map, so look-alike digits and
            // letters become the plain ASCII forms that the scanner below recognizes. A null
            // position is not caught by the IsNullOrEmpty test that follows, because the mapping
            // runs first.
            position = ReplaceSpecialString(position);
            if (!string.IsNullOrEmpty(position))
            {
                // The character "孔" and the full-width colon both become ':'. The scanner treats
                // ':' as a separator, so text on either side of them falls into different runs.
                position = position.Replace("孔", ":");
                position = position.Replace("：", ":");
                // Extracts the core range. Example: "3轴1-5/A-D梁" yields "1-5/A-D".
                string infoStr = GetCommonComponentInfo(position);
                // Tabs are removed before locating the core, and the scanner never keeps a tab.
                // The prefix and suffix are cut from this tab-free text, so they contain no tabs
                // either.
                string strInfo = position.Replace("\t", "");
                // Looks up the core's first occurrence. In the example, pos is 2, preStr is "3轴"
                // and sufStr is "梁". When the core is empty, IndexOf returns 0, so preStr is empty
                // and sufStr is the whole text.
                int pos = strInfo.IndexOf(infoStr);
                preStr = strInfo.Substring(0, pos);
                sufStr = strInfo.Substring(pos + infoStr.Length);
                return infoStr;
            }
            else
            {
                preStr = string.Empty;
                sufStr = string.Empty;
                return string.Empty;
            }
        }

        /// <summary>
        /// 创建组件数组
        /// </summary>
        /// <param name="positionInfo"></param>
        /// <param name="pointCount"></param>
        /// <param name="lineCount"></param>
        /// <param name="areaCount"></param>
        /// <param name="spacer"></param>
        /// <param name="setCircle"></param>
        /// <returns></returns>
        public static List<string> BuildNewComponents(string positionInfo, int pointCount, int lineCount, int areaCount, string spacer = "～", bool setCircle = true, string prestr = null, string sufstr = null)
        {
            // These receive the prefix and suffix found around the core range. They are used only
            // when the caller passes no prestr or sufstr of its own.
            string preStr = string.Empty;
            string sufStr = string.Empty;
            // Extracts the core range from positionInfo and generates the raw labels for the
            // requested numbers of points, lines and areas.
            List<string> list = BuildComponents(GetCommonComponentInfo(positionInfo, out preStr, out sufStr), pointCount, lineCount, areaCount, spacer);
            List<string> listInfo = new List<string>();

            if (setCircle)
            {
                foreach (var item in list)
                {
                    // A caller-supplied non-null prestr or sufstr replaces the extracted one.
                    // SetCircle maps each label's digits and letters through the INI file before
                    // the prefix and suffix are added. Example: core "1-5/A-D" with prefix "3轴"
                    // and suffix "梁" gives items such as "3轴" + SetCircle("2B") + "梁".
                    listInfo.Add(string.Format("{0}{1}{2}", prestr ?? preStr, SetCircle(item), sufstr ?? sufStr));
                }
            }
            else
            {
                foreach (var item in list)
                {
                    // Same assembly as above, but the label is kept in plain ASCII form.
                    listInfo.Add(string.Format("{0}{1}{2}", prestr ?? preStr, item, sufstr ?? sufStr));
                }
            }
            return listInfo;
        }

        /// <summary>
        /// 公共构件类型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetCommonComponentInfo(string str)
        {
            // Scans the text character by character and keeps the latest run made of ASCII digits,
            // ASCII letters, '-' and '/'. The first completed run that contains '/' is kept
            // instead, and the scan stops there.
            StringBuilder checkValue = new StringBuilder();
            // valflag marks that a separator ended the current run, so the next character starts a
            // new run. regexFlag marks that the last kept character was a letter. numFlag marks
            // that a digit was seen, and only a '-' or '/' clears it.
            bool valflag = false;
            bool regexFlag = false;
            bool numFlag = false;
            foreach (char item in str)
            {
                // A separator seen after some content starts a new run here. Example: "A区3号" first
                // builds "A"; '区' sets valflag; '3' then starts over, so the result is "3".
                if (valflag)
                {
                    checkValue = new StringBuilder();
                }

                // Codes 48 to 57 are the ASCII digits '0' to '9'. A digit that directly follows a
                // letter starts a new run, so "A1" keeps only "1".
                if (Convert.ToInt32(item) >= 48 && Convert.ToInt32(item) <= 57)
                {
                    if (regexFlag)
                    {
                        checkValue = new StringBuilder();
                    }

                    checkValue.Append(item);
                    regexFlag = false;
                    numFlag = true;
                    valflag = false;
                }
                else if (item.Equals('-') || item.Equals('/'))
                {
                    checkValue.Append(item);
                    regexFlag = false;
                    numFlag = false;
                    valflag = false;
                }
                else if (Convert.ToInt32(item) >= 65 && Convert.ToInt32(item) <= 90)
                {
                    if (numFlag)
                    {
                        checkValue = new StringBuilder();
                    }

                    checkValue.Append(item);
                    regexFlag = true;
                    valflag = false;
                }
                else if (Convert.ToInt32(item) >= 97 && Convert.ToInt32(item) <= 122)
                {
                    if (numFlag)
                    {
                        checkValue = new StringBuilder();
                    }

                    checkValue.Append(item);
                    regexFlag = true;
                    valflag = false;
                }
                else
                {
                    // Any other character ends the run. If the run already holds a '/', the scan
                    // stops, so the first range with a slash wins over anything after it.
                    if (checkValue.Length > 0 && (checkValue.ToString().Contains("/")))
                    {
                        break;
                    }
                    else if (checkValue.Length > 0 && item != 36724)
                    {
                        valflag = true;
                    }
                }
            }

            return checkValue.ToString();
        }

        /// <summary>
        /// 构建组件
        /// </summary>
        /// <param name="positionInfo"></param>
        /// <param name="pointCount"></param>
        /// <param name="lineCount"></param>
        /// <param name="areaCount"></param>
        /// <param name="spacer"></param>
        /// <returns></returns>
        public static List<string> BuildComponents(string positionInfo, int pointCount, int lineCount, int areaCount, string spacer = "～")
        {
            List<string> list = new List<string>();
            // When nothing is requested, an empty list is returned without parsing the text at
            // all.
            if (lineCount == 0 && areaCount == 0 && pointCount == 0)
            {
                return list;
            }
            // Any parse or index failure, such as a non-numeric bound, falls to the catch below.
            // The caller then gets whatever labels were added before the failure.
            try
            {
                // Only text containing '/' generates anything. A core without a slash returns the
                // empty list.
                if (positionInfo.Contains("/"))
                {
                    var tempList = positionInfo.Split('/');
                    // Exactly two sides are required. "1-5/A-D/x" has three and yields an empty
                    // list.
                    if (tempList.Length == 2)
                    {
                        // Both sides are ranges, so a full grid exists and points, lines and areas
                        // can all be produced.
                        if (tempList[0].Contains('-'))
                        {
                            if (tempList[1].Contains('-'))
                            {
                                var comList = tempList[0].Split('-');
                                var lineList = tempList[1].Split('-');
                                // Whichever side begins with a number supplies the numbers. For
                                // "1-5/A-D", the numbers run from 1 to 5 and the letters from A to
                                // D, written number-first. For "A-D/1-5", the same ranges are
                                // used, but labels are written letter-first.
                                if (IsNumber(comList[0]))
                                {
                                    list.AddRange(PointSubsection(true, int.Parse(comList[0]), int.Parse(comList[1]), lineList[0], lineList[1], pointCount, spacer));

                                    // Lines are split in two. mid goes to first-section lines,
                                    // which span two numbers at a fixed letter, and the rest go to
                                    // second-section lines, which span two letters at a fixed
                                    // number. Example: lineCount 5 gives 2 first-section and 3
                                    // second-section lines.
                                    int mid = lineCount / 2;
                                    list.AddRange(LineSubsection(true, int.Parse(comList[0]), int.Parse(comList[1]), lineList[0], lineList[1], mid, spacer, true));
                                    list.AddRange(LineSubsection(true, int.Parse(comList[0]), int.Parse(comList[1]), lineList[0], lineList[1], lineCount - mid, spacer));

                                    // Areas span two numbers and two letters. They need ranges on
                                    // both sides, which is why only this branch produces them.
                                    list.AddRange(AreaSubsection(true, int.Parse(comList[0]), int.Parse(comList[1]), lineList[0], lineList[1], areaCount, spacer));
                                }
                                else
                                {
                                    list.AddRange(PointSubsection(false, int.Parse(lineList[0]), int.Parse(lineList[1]), comList[0], comList[1], pointCount, spacer));
                                    // Mirror of the number-first branch with the sides swapped.
                                    // The right side supplies the numbers and the left side the
                                    // letters, and labels are written letter-first.
                                    int mid = lineCount / 2;
                                    list.AddRange(LineSubsection(false, int.Parse(lineList[0]), int.Parse(lineList[1]), comList[0], comList[1], mid, spacer, true));
                                    list.AddRange(LineSubsection(false, int.Parse(lineList[0]), int.Parse(lineList[1]), comList[0], comList[1], lineCount - mid, spacer));

                                    list.AddRange(AreaSubsection(false, int.Parse(lineList[0]), int.Parse(lineList[1]), comList[0], comList[1], areaCount, spacer));
                                }
                            }
                            else
                            {
                                // With only one side a range, areas cannot be formed, so the
                                // requested areas are redistributed. A random share goes to points
                                // and the rest to lines. pAreaCount lies in 0..areaCount
                                // inclusive, because the upper bound of GetRandom is exclusive.
                                // Example: areaCount 3 with a draw of 2 adds 2 points and 1 line.
                                if (areaCount > 0)
                                {
                                    int pAreaCount = GetRandom(0, areaCount + 1);
                                    pointCount += pAreaCount;
                                    lineCount += areaCount - pAreaCount;
                                }

                                var comList = tempList[0].Split('-');
                                // The range side must split into exactly two bounds. Anything else
                                // returns the list, which is still empty.
                                if (comList.Length == 2)
                                {
                                    // A single number n on the right means numbers 1..n. Example:
                                    // "A-D/3" gives number-first labels over 1..3 and A..D, such
                                    // as "2B". The lines are first-section lines, such as "1～2～C".
                                    if (IsNumber(tempList[1]))
                                    {
                                        list.AddRange(PointSubsection(true, 1, int.Parse(tempList[1]), comList[0], comList[1], pointCount, spacer));
                                        list.AddRange(LineSubsection(true, 1, int.Parse(tempList[1]), comList[0], comList[1], lineCount, spacer, true));
                                    }
                                    else
                                    {
                                        // A single letter on the right means letters from 'a' or
                                        // 'A' (matching its case) up to that letter. Example:
                                        // "1-5/D" gives letter-first labels over A..D and 1..5,
                                        // such as "B3".
                                        list.AddRange(PointSubsection(false, int.Parse(comList[0]), int.Parse(comList[1]), GetDefaultChar(tempList[1]), tempList[1], pointCount, spacer));
                                        list.AddRange(LineSubsection(false, int.Parse(comList[0]), int.Parse(comList[1]), GetDefaultChar(tempList[1]), tempList[1], lineCount, spacer, true));
                                    }
                                }
                                else
                                {
                                    return list;
                                }
                            }
                        }
                        else
                        {
                            if (tempList[1].Contains('-'))
                            {
                                // Same redistribution of areas into points and lines as in the
                                // mirrored case above.
                                if (areaCount > 0)
                                {
                                    int pAreaCount = GetRandom(0, areaCount + 1);
                                    pointCount += pAreaCount;
                                    lineCount += areaCount - pAreaCount;
                                }

                                var comList = tempList[1].Split('-');
                                if (comList.Length == 2)
                                {
                                    // A single number on the left with a letter range on the
                                    // right. Example: "3/A-D" gives numbers 1..3 and letters A..D,
                                    // number-first. Lines here use the second-section form, such
                                    // as "2A～B", because isFirstSection keeps its default of
                                    // false.
                                    if (IsNumber(tempList[0]))
                                    {
                                        list.AddRange(PointSubsection(true, 1, int.Parse(tempList[0]), comList[0], comList[1], pointCount, spacer));
                                        list.AddRange(LineSubsection(true, 1, int.Parse(tempList[0]), comList[0], comList[1], lineCount, spacer));
                                    }
                                    else
                                    {
                                        // A single letter on the left with a number range on the
                                        // right. Example: "D/1-5" gives numbers 1..5 and letters
                                        // A..D, still written number-first, such as "3C".
                                        list.AddRange(PointSubsection(true, int.Parse(comList[0]), int.Parse(comList[1]), GetDefaultChar(tempList[0]), tempList[0], pointCount, spacer));
                                        list.AddRange(LineSubsection(true, int.Parse(comList[0]), int.Parse(comList[1]), GetDefaultChar(tempList[0]), tempList[0], lineCount, spacer));

                                    }
                                }
                                else
                                {
                                    return list;
                                }
                            }
                            else
                            {
                                // Both sides are single values, so there are no spans to draw.
                                // Every requested line and area becomes a point.
                                pointCount = pointCount + lineCount + areaCount;

                                // Either order gives the same ranges: the number n means 1..n, and
                                // the letter means 'a' or 'A' up to that letter. Example: "3/D"
                                // and "D/3" both draw number-first points from 1..3 × A..D.
                                if (IsNumber(tempList[0]))
                                {
                                    list.AddRange(PointSubsection(true, 1, int.Parse(tempList[0]), GetDefaultChar(tempList[1]), tempList[1], pointCount, spacer));
                                }
                                else
                                {
                                    list.AddRange(PointSubsection(true, 1, int.Parse(tempList[1]), GetDefaultChar(tempList[0]), tempList[0], pointCount, spacer));
                                }
                            }
                        }
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return list;
            }
        }

        /// <summary>
        /// 默认字符
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetDefaultChar(string str)
        {
            // The start letter matches the case of the first character. Uppercase, digits and any
            // other character all give "A". An empty string throws IndexOutOfRangeException.
            if (IsCharacter(str[0]) == 0)
            {
                return "a";
            }
            else
            {
                return "A";
            }
        }

        /// <summary>
        /// 构造区域
        /// </summary>
        /// <param name="isNumFirst"></param>
        /// <param name="count"></param>
        /// <param name="minNum"></param>
        /// <param name="maxNum"></param>
        /// <param name="minChr"></param>
        /// <param name="maxChr"></param>
        /// <returns></returns>
        public static List<string> BuildArea(bool isNumFirst, int count, int minNum, int maxNum, string minChr, string maxChr, string spacer = "～")
        {
            // Each of the count iterations adds one random rectangle, "start～end～letter～letter",
            // and nothing is de-duplicated. The case of minChr decides the letter table. A first
            // character that is not a letter returns an empty list.
            List<string> list = new List<string>();

            if (isNumFirst)
            {
                int ischar = IsCharacter(minChr[0]);
                if (ischar == 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // The start number is drawn from minNum..maxNum-1 and the end from
                        // start+1..maxNum, so the end is always larger. Likewise, the first letter
                        // stops one before maxChr and the second comes after it. Example: 1..5 and
                        // A..D can give "2～4～B～D".
                        int tempInt = GetRandom(minNum, maxNum);
                        string tempChr = GetLowerCharacterRandom(minChr, GetPreChar(maxChr, true));
                        list.Add(string.Format("{0}{1}{2}{1}{3}{4}{5}", tempInt, spacer, GetRandom(tempInt + 1, maxNum + 1), tempChr, spacer, GetLowerCharacterRandom(GetNextChar(tempChr, true), maxChr)));
                    }
                }
                else if (ischar == 1)
                {
                    for (int i = 0; i < count; i++)
                    {
                        int tempInt = GetRandom(minNum, maxNum);
                        string tempChr = GetUpperCharacterRandom(minChr, GetPreChar(maxChr, false));
                        list.Add(string.Format("{0}{1}{2}{1}{3}{4}{5}", tempInt, spacer, GetRandom(tempInt + 1, maxNum + 1), tempChr, spacer, GetUpperCharacterRandom(GetNextChar(tempChr, false), maxChr)));
                    }
                }
                else
                {
                    return list;
                }
            }
            else
            {
                // Same rectangle drawn letter-first, such as "B～D～2～4".
                int ischar = IsCharacter(minChr[0]);
                if (ischar == 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        int tempInt = GetRandom(minNum, maxNum);
                        string tempChr = GetLowerCharacterRandom(minChr, GetPreChar(maxChr, true));
                        list.Add(string.Format("{0}{1}{2}{1}{3}{4}{5}", tempChr, spacer, GetLowerCharacterRandom(GetNextChar(tempChr, true), maxChr), tempInt, spacer, GetRandom(tempInt + 1, maxNum + 1)));
                    }
                }
                else if (ischar == 1)
                {
                    for (int i = 0; i < count; i++)
                    {
                        int tempInt = GetRandom(minNum, maxNum);
                        string tempChr = GetUpperCharacterRandom(minChr, GetPreChar(maxChr, false));
                        list.Add(string.Format("{0}{1}{2}{1}{3}{4}{5}", tempChr, spacer, GetUpperCharacterRandom(GetNextChar(tempChr, false), maxChr), tempInt, spacer, GetRandom(tempInt + 1, maxNum + 1)));
                    }
                }
                else
                {
                    return list;
                }
            }
            return list;
        }

        /// <summary>
        /// 构造线
        /// </summary>
        /// <param name="isNumFirst"></param>
        /// <param name="isFirstSection"></param>
        /// <param name="count"></param>
        /// <param name="minNum"></param>
        /// <param name="maxNum"></param>
        /// <param name="minChr"></param>
        /// <param name="maxChr"></param>
        /// <returns></returns>
        public static List<string> BuildLine(bool isNumFirst, bool isFirstSection, int count, int minNum, int maxNum, string minChr, string maxChr, string spacer = "～")
        {
            // Each of the count iterations adds one random line, with no de-duplication.
            // isNumFirst picks the order of number and letter in the label. isFirstSection picks
            // which axis the line spans.
            List<string> list = new List<string>();
            if (isNumFirst)
            {
                // Number-first, first section: the line spans two numbers at one letter, such as
                // "2～4～B". The end number is always greater than the start.
                if (isFirstSection)
                {
                    int ischar = IsCharacter(minChr[0]);
                    if (ischar == 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            int tempInt = GetRandom(minNum, maxNum);
                            list.Add(string.Format("{0}{1}{2}{1}{3}", tempInt, spacer, GetRandom(tempInt + 1, maxNum + 1), GetLowerCharacterRandom(minChr, maxChr)));
                        }
                    }
                    else if (ischar == 1)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            int tempInt = GetRandom(minNum, maxNum);
                            list.Add(string.Format("{0}{1}{2}{1}{3}", tempInt, spacer, GetRandom(tempInt + 1, maxNum + 1), GetUpperCharacterRandom(minChr, maxChr)));
                        }
                    }
                    else
                    {
                        return list;
                    }
                }
                else
                {
                    // Number-first, second section: the line spans two letters at one number, such
                    // as "3B～D". The second letter is always after the first.
                    int ischar = IsCharacter(minChr[0]);
                    if (ischar == 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            string tempChr = GetLowerCharacterRandom(minChr, GetPreChar(maxChr, true));
                            list.Add(string.Format("{0}{1}{2}{3}", GetRandom(minNum, maxNum + 1), tempChr, spacer, GetLowerCharacterRandom(GetNextChar(tempChr, true), maxChr)));
                        }
                    }
                    else if (ischar == 1)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            string tempChr = GetUpperCharacterRandom(minChr, GetPreChar(maxChr, false));
                            list.Add(string.Format("{0}{1}{2}{3}", GetRandom(minNum, maxNum + 1), tempChr, spacer, GetUpperCharacterRandom(GetNextChar(tempChr, false), maxChr)));
                        }
                    }
                    else
                    {
                        return list;
                    }
                }
            }
            else
            {
                // Letter-first, first section: the line spans two letters at one number, such as
                // "B～D～3".
                if (isFirstSection)
                {
                    int ischar = IsCharacter(minChr[0]);
                    if (ischar == 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            string tempChr = GetLowerCharacterRandom(minChr, GetPreChar(maxChr, true));
                            list.Add(string.Format("{0}{1}{2}{1}{3}", tempChr, spacer, GetLowerCharacterRandom(GetNextChar(tempChr, true), maxChr), GetRandom(minNum, maxNum + 1)));
                        }
                    }
                    else if (ischar == 1)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            string tempChr = GetUpperCharacterRandom(minChr, GetPreChar(maxChr, false));
                            list.Add(string.Format("{0}{1}{2}{1}{3}", tempChr, spacer, GetUpperCharacterRandom(GetNextChar(tempChr, false), maxChr), GetRandom(minNum, maxNum + 1)));
                        }
                    }
                    else
                    {
                        return list;
                    }
                }
                else
                {
                    // Letter-first, second section: the line spans two numbers at one letter, such
                    // as "B2～4".
                    int ischar = IsCharacter(minChr[0]);
                    if (ischar == 0)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            int tempInt = GetRandom(minNum, maxNum);
                            list.Add(string.Format("{0}{1}{2}{3}", GetLowerCharacterRandom(minChr, maxChr), tempInt, spacer, GetRandom(tempInt + 1, maxNum + 1)));
                        }
                    }
                    else if (ischar == 1)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            int tempInt = GetRandom(minNum, maxNum);
                            list.Add(string.Format("{0}{1}{2}{3}", GetUpperCharacterRandom(minChr, maxChr), tempInt, spacer, GetRandom(tempInt + 1, maxNum + 1)));
                        }
                    }
                    else
                    {
                        return list;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 构造点
        /// </summary>
        /// <param name="isNumFirst"></param>
        /// <param name="count"></param>
        /// <param name="minNum"></param>
        /// <param name="maxNum"></param>
        /// <param name="minChr"></param>
        /// <param name="maxChr"></param>
        /// <returns></returns>
        public static List<string> BuildPoint(bool isNumFirst, int count, int minNum, int maxNum, string minChr, string maxChr)
        {
            // Each of the count iterations adds one random cell, such as "3B" or "B3". Both bounds
            // are inclusive: numbers through maxNum + 1, because GetRandom's upper bound is
            // exclusive, and letters through GetLowerCharacterRandom or GetUpperCharacterRandom.
            // Duplicates are possible. A first character that is not a letter returns an empty
            // list.
            List<string> list = new List<string>();
            if (isNumFirst)
            {
                int ischar = IsCharacter(minChr[0]);
                if (ischar == 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        list.Add(string.Format("{0}{1}", GetRandom(minNum, maxNum + 1), GetLowerCharacterRandom(minChr, maxChr)));
                    }
                }
                else if (ischar == 1)
                {
                    for (int i = 0; i < count; i++)
                    {
                        list.Add(string.Format("{0}{1}", GetRandom(minNum, maxNum + 1), GetUpperCharacterRandom(minChr, maxChr)));
                    }
                }
                else
                {
                    return list;
                }
            }
            else
            {
                int ischar = IsCharacter(minChr[0]);
                if (ischar == 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        list.Add(string.Format("{0}{1}", GetLowerCharacterRandom(minChr.ToString(), maxChr.ToString()), GetRandom(minNum, maxNum + 1)));
                    }
                }
                else if (ischar == 1)
                {
                    for (int i = 0; i < count; i++)
                    {
                        list.Add(string.Format("{0}{1}", GetUpperCharacterRandom(minChr.ToString(), maxChr.ToString()), GetRandom(minNum, maxNum + 1)));
                    }
                }
                else
                {
                    return list;
                }
            }

            return list;
        }

        /// <summary>
        /// 构件各种类型构成数量
        /// </summary>
        /// <param name="list"></param>
        /// <param name="pointCount"></param>
        /// <param name="lineCount"></param>
        /// <param name="areaCount"></param>
        public static void GetComponentsInfo(List<string> list, out int pointCount, out int lineCount, out int areaCount)
        {
            // Sorts each label by the number of ASCII '-' in its extracted core: none is a point,
            // one is a line, two or more are an area. Example: core "1-3" counts as a line and
            // "1-3/A-C" as an area. Only '-' is counted, not the "～" spacer, and the "孔" and
            // full-width-colon normalization mirrors GetCommonComponentInfo.
            pointCount = lineCount = areaCount = 0;
            foreach (var item in list)
            { 
                int conLine = GetCommonComponentInfo(item.Replace("孔", ":").Replace("：", ":")).Where(m => m.Equals('-')).Count();
                if (conLine == 0)
                {
                    pointCount++;
                }
                else if (conLine == 1)
                {
                    lineCount++;
                }
                else
                {
                    areaCount++;
                }
            }
        }

        /// <summary>
        /// 判断是否为大于等于0的整数
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNumber(string str)
        {
            // Delegates to CommonHelper.IsNumber. GetStrNumber calls it on single characters to
            // test for digits.
            return CommonHelper.IsNumber(str);
        }

        /// <summary>
        /// 得到字符中数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static List<string> GetStrNumber(string str)
        {
            // Splits the text into maximal runs of characters that IsNumber accepts. Example:
            // "A12-3b" gives ["12", "3"].
            List<string> listNumber = new List<string>();
            StringBuilder sb = new StringBuilder();
            foreach (var item in str)
            {
                if (IsNumber(item.ToString()))
                {
                    sb.Append(item.ToString());
                }
                else
                {
                    if (sb.Length > 0)
                    {
                        listNumber.Add(sb.ToString());
                        sb = new StringBuilder();
                    }
                }
            }

            // The last run is flushed here, because no separator follows it inside the loop.
            if (sb.Length > 0)
            {
                listNumber.Add(sb.ToString());
            }
            return listNumber;
        }

        /// <summary>
        /// 得到字符中大小写字母
        /// </summary>
        /// <param name="str"></param>
        public static void GetCharacter(string str, out List<string> listSmall, out List<string> listLarge)
        {
            // Collects the distinct ASCII letters in first-seen order, lowercase and uppercase
            // apart, and ignores everything else. Example: "aBab" gives listSmall [a, b] and
            // listLarge [B].
            listSmall = new List<string>();
            listLarge = new List<string>();

            foreach (var item in str)
            {
                int type = IsCharacter(item);
                if (type == 0)
                {
                    if (!listSmall.Contains(item.ToString()))
                    {
                        listSmall.Add(item.ToString());
                    }
                }
                else if (type == 1)
                {
                    if (!listLarge.Contains(item.ToString()))
                    {
                        listLarge.Add(item.ToString());
                    }
                }
            }
        }


        /// <summary>
        /// 判断是否字符(为英文字母)
        /// </summary>
        /// <param name="c"></param>
        /// <returns>0表示小写字母，1表示大写字母，-1表示非英文字母</returns>
        public static int IsCharacter(char c)
        {
            // Only ASCII ranges count. Full-width or accented letters return -1, just like digits
            // and punctuation.
            if (c >= 'a' && c <= 'z')
            {
                return 0;
            }
            else if (c >= 'A' && c <= 'Z')
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// 得到指定范围随机数
        /// </summary>
        /// <param name="minNum"></param>
        /// <param name="maxNum"></param>
        /// <returns></returns>
        public static int GetRandom(int minNum, int maxNum)
        {
            // Each call builds a new Random seeded from a fresh Guid's hash, so calls in quick
            // succession do not share a seed. The result lies in [minNum, maxNum), which is why
            // callers pass max + 1 for an inclusive bound. Equal bounds return minNum, and minNum
            // > maxNum makes Next throw ArgumentOutOfRangeException.
            return new Random(Guid.NewGuid().GetHashCode()).Next(minNum, maxNum);
        }

        /// <summary>
        /// 得到上个字符
        /// </summary>
        /// <param name="con"></param>
        /// <param name="islower"></param>
        /// <returns></returns>
        public static string GetPreChar(string con, bool islower)
        {
            if (islower)
            {
                // Finds the letter's ordinal in the table. Example: "d" gives "c". The first
                // letter has no predecessor, so "a" or "A" gives an empty string.
                int minNum = lowerconstant.ToList().IndexOf(con);
                if (minNum == 0)
                {
                    return string.Empty;
                }
                return lowerconstant[minNum - 1];
            }
            else
            {
                int maxNum = upperconstant.ToList().IndexOf(con);
                if (maxNum == 0)
                {
                    return string.Empty;
                }
                return upperconstant[maxNum - 1];
            }
        }

        /// <summary>
        /// 得到下个字符
        /// </summary>
        /// <param name="con"></param>
        /// <param name="islower"></param>
        /// <returns></returns>
        public static string GetNextChar(string con, bool islower)
        {
            if (islower)
            {
                // Returns the following letter, such as "c" to "d". The last letter is clamped, so
                // "z" stays "z". A string not in the table has index -1 and therefore gives "a" or
                // "A".
                int minNum = lowerconstant.ToList().IndexOf(con);
                if (minNum == 25)
                {
                    return lowerconstant[25];
                }
                return lowerconstant[minNum + 1];
            }
            else
            {
                int maxNum = upperconstant.ToList().IndexOf(con);
                if (maxNum == 25)
                {
                    return upperconstant[25];
                }
                return upperconstant[maxNum + 1];
            }
        }

        /// <summary>
        /// 得到两个小写区间随机(包括两个区间)
        /// </summary>
        /// <param name="minCon"></param>
        /// <param name="maxCon"></param>
        /// <returns></returns>
        public static string GetLowerCharacterRandom(string minCon, string maxCon)
        {
            // Converts both bounds to ordinals and draws an inclusive index between them. Example:
            // "b" and "e" give one of b, c, d, e. If maxCon comes before minCon, GetRandom throws.
            var minNum = lowerconstant.ToList().IndexOf(minCon);
            var maxNum = lowerconstant.ToList().IndexOf(maxCon);
            var intnumer = GetRandom(minNum, maxNum + 1);
            return lowerconstant[intnumer];
        }


        /// <summary>
        /// 得到两个大写写区间随机(包括两个区间)
        /// </summary>
        /// <param name="minCon"></param>
        /// <param name="maxCon"></param>
        /// <returns></returns>
        public static string GetUpperCharacterRandom(string minCon, string maxCon)
        {
            // Uppercase counterpart of GetLowerCharacterRandom, inclusive at both ends.
            var minNum = upperconstant.ToList().IndexOf(minCon);
            var maxNum = upperconstant.ToList().IndexOf(maxCon);
            var intnumer = GetRandom(minNum, maxNum + 1);
            return upperconstant[intnumer];
        }

        /// <summary>
        /// 均分点域
        /// </summary>
        /// <param name="isNumFirst"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="mincon"></param>
        /// <param name="maxcon"></param>
        /// <param name="count"></param>
        /// <param name="spacer"></param>
        /// <returns></returns>
        public static List<string> PointSubsection(bool isNumFirst, int min, int max, string mincon, string maxcon, int count, string spacer = "～")
        {
            // A zero or negative count returns an empty list before any parsing.
            if (count <= 0)
            {
                return new List<string>();
            }
            List<string> list = new List<string>();
            // Only a lowercase first character selects the lowercase table. Anything else is
            // looked up in the uppercase table.
            int type = IsCharacter(mincon[0]);
            int minindex = 0, maxindex = 0;
            if (type == 0)
            {
                minindex = lowerconstant.ToList().IndexOf(mincon);
                maxindex = lowerconstant.ToList().IndexOf(maxcon);
            }
            else
            {
                minindex = upperconstant.ToList().IndexOf(mincon);
                maxindex = upperconstant.ToList().IndexOf(maxcon);
            }
            // The grid holds every number min..max against every letter mincon..maxcon, both
            // inclusive. Example: 1..5 and A..D give 5 × 4 = 20 cells.
            var dcount = max - min + 1;
            var chrcount = maxindex - minindex + 1;
            var sumcount = dcount * chrcount;
            var tempArr = new int[dcount, chrcount];
            // When at least every cell is wanted, the whole grid is emitted count / sumcount times
            // and the rest are drawn at random. Example: count 45 over 20 cells gives 2 full
            // passes (40 labels) plus 5 from BuildPoint.
            if (count >= sumcount)
            {
                var num = count / sumcount;
                for (int c = 0; c < num; c++)
                {
                    if (isNumFirst)
                    {
                        if (type == 0)
                        {
                            for (int i = 0; i < dcount; i++)
                            {
                                for (int j = 0; j < chrcount; j++)
                                {
                                    // Numbers form the outer loop and letters the inner one, so a
                                    // pass reads "1A", "1B", … "1D", "2A", ….
                                    string tempStr = string.Format("{0}{1}", i + min, lowerconstant[j + minindex]);
                                    list.Add(tempStr);
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < dcount; i++)
                            {
                                for (int j = 0; j < chrcount; j++)
                                {
                                    string tempStr = string.Format("{0}{1}", i + min, upperconstant[j + minindex]);
                                    list.Add(tempStr);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (type == 0)
                        {
                            for (int i = 0; i < dcount; i++)
                            {
                                for (int j = 0; j < chrcount; j++)
                                {
                                    string tempStr = string.Format("{0}{1}", lowerconstant[j + minindex], i + min);
                                    list.Add(tempStr);
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < dcount; i++)
                            {
                                for (int j = 0; j < chrcount; j++)
                                {
                                    string tempStr = string.Format("{0}{1}", upperconstant[j + minindex], i + min);
                                    list.Add(tempStr);
                                }
                            }
                        }
                    }
                }

                // The leftover count, which is smaller than one full pass, is filled with random
                // cells that may repeat ones already listed.
                var lastnum = count % sumcount;
                if (lastnum > 0)
                {
                    list.AddRange(BuildPoint(isNumFirst, lastnum, min, max, mincon, maxcon));
                }
                return list;
            }
            else
            {
                // With fewer labels wanted than cells, the grid is built once and count distinct
                // cells are drawn from it.
                if (isNumFirst)
                {
                    if (type == 0)
                    {
                        for (int i = 0; i < dcount; i++)
                        {
                            for (int j = 0; j < chrcount; j++)
                            {
                                string tempStr = string.Format("{0}{1}", i + min, lowerconstant[j + minindex]);
                                list.Add(tempStr);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < dcount; i++)
                        {
                            for (int j = 0; j < chrcount; j++)
                            {
                                string tempStr = string.Format("{0}{1}", i + min, upperconstant[j + minindex]);
                                list.Add(tempStr);
                            }
                        }
                    }
                }
                else
                {
                    if (type == 0)
                    {
                        for (int i = 0; i < dcount; i++)
                        {
                            for (int j = 0; j < chrcount; j++)
                            {
                                string tempStr = string.Format("{0}{1}", lowerconstant[j + minindex], i + min);
                                list.Add(tempStr);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < dcount; i++)
                        {
                            for (int j = 0; j < chrcount; j++)
                            {
                                string tempStr = string.Format("{0}{1}", upperconstant[j + minindex], i + min);
                                list.Add(tempStr);
                            }
                        }
                    }
                }

                List<string> plist = new List<string>();
                for (int i = 0; i < count; i++)
                {
                    // Each pick removes the chosen entry, so no cell is returned twice. The grid
                    // entries are unique, so Remove deletes exactly the picked one.
                    var ptempRan = new Random().Next(list.Count);
                    plist.Add(list[ptempRan]);
                    list.Remove(list[ptempRan]);
                }

                return plist;
            }
        }

        /// <summary>
        /// 均分线域
        /// </summary>
        /// <param name="isNumFirst"></param>
        /// <param name="isFirstSection">第一段</param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="mincon"></param>
        /// <param name="maxcon"></param>
        /// <param name="count"></param>
        /// <param name="spacer"></param>
        /// <returns></returns>
        public static List<string> LineSubsection(bool isNumFirst, int min, int max, string mincon, string maxcon, int count, string spacer = "～", bool isFirstSection = false)
        {
            // A zero or negative count returns an empty list before any parsing.
            if (count <= 0)
            {
                return new List<string>();
            }

            List<string> list = new List<string>();
            // Only a lowercase first character selects the lowercase table. Anything else is
            // looked up in the uppercase table.
            int type = IsCharacter(mincon[0]);
            int minindex = 0, maxindex = 0;
            if (type == 0)
            {
                minindex = lowerconstant.ToList().IndexOf(mincon);
                maxindex = lowerconstant.ToList().IndexOf(maxcon);
            }
            else
            {
                minindex = upperconstant.ToList().IndexOf(mincon);
                maxindex = upperconstant.ToList().IndexOf(maxcon);
            }
            // dcount and chrcount start as the number of steps between adjacent values, max - min
            // and maxindex - minindex. The branches below then widen the axis that the line does
            // not span to its full inclusive count.
            var dcount = max - min;
            var chrcount = maxindex - minindex;
            int sumcount = 0;
            // Number-first, first section: the lines span adjacent numbers at each letter, so the
            // letters become inclusive. Example: 1..5 and A..D give 4 steps × 4 letters = 16
            // lines, such as "1～2～A". In every other case the numbers become inclusive instead.
            // Example: number-first second section gives 5 × 3 = 15 lines, such as "1A～B".
            if (isFirstSection)
            {
                if (isNumFirst)
                {
                    chrcount += 1;
                }
                else
                {
                    dcount += 1;
                }
            }
            else if (isNumFirst)
            {
                dcount += 1;
            }
            else
            {
                dcount += 1;
            }

            sumcount = chrcount * dcount;
            var tempArr = new int[dcount, chrcount];
            // A full pass emits every adjacent-pair line once, and count / sumcount passes are
            // made. If the spanned axis has one value, sumcount is 0 and the division throws
            // DivideByZeroException, which BuildComponents catches.
            if (count >= sumcount)
            {
                int num = count / sumcount;
                for (int c = 0; c < num; c++)
                {
                    if (isNumFirst)
                    {
                        if (type == 0)
                        {
                            // The loops start at 1, so i - 1 + min and i + min are adjacent
                            // numbers, and j - 1 + minindex and j + minindex are adjacent letters.
                            // Example: i = 1 with min 1 gives the step "1～2".
                            for (int i = 1; i < dcount + 1; i++)
                            {
                                for (int j = 1; j < chrcount + 1; j++)
                                {
                                    if (isFirstSection)
                                    {
                                        string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                      i - 1 + min, spacer, i + min,
                                      lowerconstant[j - 1 + minindex]);
                                        list.Add(tempStr);
                                    }
                                    else
                                    {
                                        // Second-section form: one number and a step between two
                                        // adjacent letters, such as "1A～B".
                                        string tempStr = string.Format("{0}{1}{2}{3}",
                                             i - 1 + min,
                                             lowerconstant[j - 1 + minindex],
                                             spacer,
                                             lowerconstant[j + minindex]);
                                        list.Add(tempStr);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 1; i < dcount + 1; i++)
                            {
                                for (int j = 1; j < chrcount + 1; j++)
                                {
                                    if (isFirstSection)
                                    {
                                        string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                      i - 1 + min, spacer, i + min,
                                      upperconstant[j - 1 + minindex]);
                                        list.Add(tempStr);
                                    }
                                    else
                                    {
                                        string tempStr = string.Format("{0}{1}{2}{3}",
                                             i - 1 + min,
                                             upperconstant[j - 1 + minindex],
                                             spacer,
                                             upperconstant[j + minindex]);
                                        list.Add(tempStr);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (type == 0)
                        {
                            for (int i = 1; i < dcount + 1; i++)
                            {
                                for (int j = 1; j < chrcount + 1; j++)
                                {
                                    if (isFirstSection)
                                    {
                                        // With letters written first, both sections produce
                                        // "A～B～1". The line is drawn at each number from min to
                                        // max.
                                        string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                       lowerconstant[j - 1 + minindex], spacer, lowerconstant[j + minindex],
                                       i - 1 + min);
                                        list.Add(tempStr);
                                    }
                                    else
                                    {
                                        string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                       lowerconstant[j - 1 + minindex], spacer, lowerconstant[j + minindex],
                                       i - 1 + min);
                                        list.Add(tempStr);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 1; i < dcount + 1; i++)
                            {
                                for (int j = 1; j < chrcount + 1; j++)
                                {
                                    if (isFirstSection)
                                    {
                                        string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                       upperconstant[j - 1 + minindex], spacer, upperconstant[j + minindex],
                                       i - 1 + min);
                                        list.Add(tempStr);
                                    }
                                    else
                                    {
                                        string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                       upperconstant[j - 1 + minindex], spacer, upperconstant[j + minindex],
                                       i - 1 + min);
                                        list.Add(tempStr);
                                    }
                                }
                            }
                        }
                    }
                }

                // The leftover count is filled with random, possibly longer lines from BuildLine,
                // using the same order and section.
                var lastnum = count % sumcount;
                if (lastnum > 0)
                {
                    list.AddRange(BuildLine(isNumFirst, isFirstSection, lastnum, min, max, mincon, maxcon, spacer));
                }

                return list;
            }
            else
            {
                // With fewer lines wanted than available, every adjacent-pair line is built once
                // and count distinct ones are drawn from it.
                if (isNumFirst)
                {
                    if (type == 0)
                    {
                        for (int i = 1; i < dcount + 1; i++)
                        {
                            for (int j = 1; j < chrcount + 1; j++)
                            {
                                if (isFirstSection)
                                {
                                    string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                  i - 1 + min, spacer, i + min,
                                  lowerconstant[j - 1 + minindex]);
                                    list.Add(tempStr);
                                }
                                else
                                {
                                    string tempStr = string.Format("{0}{1}{2}{3}",
                                         i - 1 + min,
                                         lowerconstant[j - 1 + minindex],
                                         spacer,
                                         lowerconstant[j + minindex]);
                                    list.Add(tempStr);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 1; i < dcount + 1; i++)
                        {
                            for (int j = 1; j < chrcount + 1; j++)
                            {
                                if (isFirstSection)
                                {
                                    string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                  i - 1 + min, spacer, i + min,
                                  upperconstant[j - 1 + minindex]);
                                    list.Add(tempStr);
                                }
                                else
                                {
                                    string tempStr = string.Format("{0}{1}{2}{3}",
                                         i - 1 + min,
                                         upperconstant[j - 1 + minindex],
                                         spacer,
                                         upperconstant[j + minindex]);
                                    list.Add(tempStr);
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (type == 0)
                    {
                        for (int i = 1; i < dcount + 1; i++)
                        {
                            for (int j = 1; j < chrcount + 1; j++)
                            {
                                if (isFirstSection)
                                {
                                    string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                   lowerconstant[j - 1 + minindex], spacer, lowerconstant[j + minindex],
                                   i - 1 + min);
                                    list.Add(tempStr);
                                }
                                else
                                {
                                    string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                   lowerconstant[j - 1 + minindex], spacer, lowerconstant[j + minindex],
                                   i - 1 + min);
                                    list.Add(tempStr);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 1; i < dcount + 1; i++)
                        {
                            for (int j = 1; j < chrcount + 1; j++)
                            {
                                if (isFirstSection)
                                {
                                    string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                   upperconstant[j - 1 + minindex], spacer, upperconstant[j + minindex],
                                   i - 1 + min);
                                    list.Add(tempStr);
                                }
                                else
                                {
                                    string tempStr = string.Format("{0}{1}{2}{1}{3}",
                                   upperconstant[j - 1 + minindex], spacer, upperconstant[j + minindex],
                                   i - 1 + min);
                                    list.Add(tempStr);
                                }
                            }
                        }
                    }
                }

                List<string> plist = new List<string>();
                for (int i = 0; i < count; i++)
                {
                    // Each pick removes the chosen line, so the result holds count distinct
                    // entries.
                    var ptempRan = new Random().Next(list.Count);
                    plist.Add(list[ptempRan]);
                    list.Remove(list[ptempRan]);
                }

                return plist;
            }
        }

        /// <summary>
        /// 均分面域
        /// </summary>
        /// <param name="isNumFirst"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="mincon"></param>
        /// <param name="maxcon"></param>
        /// <param name="count"></param>
        /// <param name="spacer"></param>
        /// <returns></returns>
        public static List<string> AreaSubsection(bool isNumFirst, int min, int max, string mincon, string maxcon, int count, string spacer = "～")
        {
            // A zero or negative count returns an empty list before any parsing.
            if (count <= 0)
            {
                return new List<string>();
            }
            List<string> list = new List<string>();

            // Only a lowercase first character selects the lowercase table. Anything else is
            // looked up in the uppercase table.
            int type = IsCharacter(mincon[0]);
            int minindex = 0, maxindex = 0;
            if (type == 0)
            {
                minindex = lowerconstant.ToList().IndexOf(mincon);
                maxindex = lowerconstant.ToList().IndexOf(maxcon);
            }
            else
            {
                minindex = upperconstant.ToList().IndexOf(mincon);
                maxindex = upperconstant.ToList().IndexOf(maxcon);
            }
            // The basic areas are unit squares between adjacent numbers and adjacent letters.
            // Example: 1..5 and A..D give 4 × 3 = 12 squares.
            var dcount = max - min;
            var chrcount = maxindex - minindex;
            var sumcount = dcount * chrcount;
            var tempArr = new int[dcount, chrcount];
            // When at least every square is wanted, all of them are emitted count / sumcount
            // times, such as "1～2～A～B". Any rest comes from BuildArea as random, possibly larger,
            // rectangles.
            if (count >= sumcount)
            {
                var num = count / sumcount;
                for (int c = 0; c < num; c++)
                {
                    if (isNumFirst)
                    {
                        if (type == 0)
                        {
                            for (int i = 1; i < dcount + 1; i++)
                            {
                                for (int j = 1; j < chrcount + 1; j++)
                                {
                                    string tempStr = string.Format("{0}{1}{2}{1}{3}{4}{5}",
                                       i - 1 + min, spacer, i + min,
                                       lowerconstant[j - 1 + minindex], spacer, lowerconstant[j + minindex]);
                                    list.Add(tempStr);
                                }
                            }
                        }
                        else
                        {
                            for (int i = 1; i < dcount + 1; i++)
                            {
                                for (int j = 1; j < chrcount + 1; j++)
                                {
                                    string tempStr = string.Format("{0}{1}{2}{1}{3}{4}{5}",
                                         i - 1 + min, spacer, i + min,
                                         upperconstant[j - 1 + minindex], spacer, upperconstant[j + minindex]);
                                    list.Add(tempStr);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (type == 0)
                        {
                            for (int i = 1; i < dcount + 1; i++)
                            {
                                for (int j = 1; j < chrcount + 1; j++)
                                {
                                    string tempStr = string.Format("{0}{1}{2}{1}{3}{4}{5}",
                                       lowerconstant[j - 1 + minindex], spacer, lowerconstant[j + minindex],
                                       i - 1 + min, spacer, i + min);
                                    list.Add(tempStr);
                                }
                            }
                        }
                        else
                        {
                            for (int i = 1; i < dcount + 1; i++)
                            {
                                for (int j = 1; j < chrcount + 1; j++)
                                {
                                    string tempStr = string.Format("{0}{1}{2}{1}{3}{4}{5}",
                                       upperconstant[j - 1 + minindex], spacer, upperconstant[j + minindex],
                                       i - 1 + min, spacer, i + min);
                                    list.Add(tempStr);
                                }
                            }
                        }
                    }
                }

                var lastnum = count % sumcount;
                if (lastnum > 0)
                {
                    list.AddRange(BuildArea(isNumFirst, lastnum, min, max, mincon, maxcon, spacer));
                }
            }
            else
            {
                // Otherwise the grid is tiled with equal blocks. per is the number of squares per
                // requested area, rounded down. Example: 12 squares and count 5 give per 2.
                var per = sumcount / count;
                int minnum = 0;
                int minchar = 1;
                // GetRandomSection turns min(per, count) into a block of minnum number-steps by
                // minchar letter-steps that fits the grid. Both outputs are at least 1. In the
                // example, the block is either 2 × 1 or 1 × 2.
                GetRandomSection(per < count ? per : count, dcount, chrcount, out minnum, out minchar);
                if (type == 0)
                {
                    // Walks the grid block by block and skips any block that would pass max or
                    // maxcon. Each block yields one random rectangle inside it. Example: 2 × 1
                    // blocks on 1..5 × A..D start at numbers 1 and 3 and at letters A, B and C,
                    // giving 6 areas.
                    for (int j = 0; j < dcount;)
                    {
                        if (j + minnum + min > max)
                        {
                            break;
                        }

                        for (int k = 0; k < chrcount;)
                        {
                            if (k + minchar + minindex > maxindex)
                            {
                                break;
                            }
                            list.AddRange(BuildArea(isNumFirst, 1, j + min, j + minnum + min, lowerconstant[k + minindex], lowerconstant[k + minchar + minindex], spacer));
                            k = k + minchar;
                        }
                        j = j + minnum;
                    }

                    // Too few blocks: each missing area is a random rectangle inside the band left
                    // over by the tiling. When the steps divide evenly, the rectangle is drawn
                    // over the whole range.
                    if (count > list.Count)
                    {
                        var missingCount = count - list.Count;
                        for (int i = 0; i < missingCount; i++)
                        {
                            var numberRemainder = dcount % minnum;
                            var charRemainder = chrcount % minchar;
                            var startCharIndex = charRemainder == 0 ? minindex : maxindex - charRemainder;
                            list.AddRange(BuildArea(isNumFirst, 1, numberRemainder == 0 ? min : max - numberRemainder, max, lowerconstant[startCharIndex], lowerconstant[maxindex], spacer));
                        }
                    }
                    else if (count < list.Count)
                    {
                        // Too many blocks: the surplus is dropped from the front. In the example,
                        // 6 blocks for count 5 lose the first one.
                        var surplusCount = list.Count - count;
                        for (int i = 0; i < surplusCount; i++)
                        {
                            list.RemoveAt(0);
                        }
                    }
                }
                else
                {
                    // Uppercase twin of the tiling above, with the same block walk, filling and
                    // trimming.
                    for (int j = 0; j < dcount;)
                    {
                        if (j + minnum + min > max)
                        {
                            break;
                        }

                        for (int k = 0; k < chrcount;)
                        {
                            if (k + minchar + minindex > maxindex)
                            {
                                break;
                            }
                            list.AddRange(BuildArea(isNumFirst, 1, j + min, j + minnum + min, upperconstant[k + minindex], upperconstant[k + minchar + minindex], spacer));
                            k = k + minchar;
                        }
                        j = j + minnum;
                    }
                    if (count > list.Count)
                    {
                        var missingCount = count - list.Count;
                        for (int i = 0; i < missingCount; i++)
                        {
                            var numberRemainder = dcount % minnum;
                            var charRemainder = chrcount % minchar;
                            var startCharIndex = charRemainder == 0 ? minindex : maxindex - charRemainder;
                            list.AddRange(BuildArea(isNumFirst, 1, numberRemainder == 0 ? min : max - numberRemainder, max, upperconstant[startCharIndex], upperconstant[maxindex], spacer));
                        }
                    }
                    else if (count < list.Count)
                    {
                        var surplusCount = list.Count - count;
                        for (int i = 0; i < surplusCount; i++)
                        {
                            list.RemoveAt(0);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 得到随机区域
        /// </summary>
        /// <param name="count"></param>
        /// <param name="minX"></param>
        /// <param name="minY"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private static void GetRandomSection(int count, int minX, int minY, out int x, out int y)
        {
            // The smaller of the two spans limits which divisors are tried.
            var min = (minX >= minY) ? minY : minX;
            // Both outputs start at 1, so callers get a valid 1 × 1 block when no factor pair
            // fits. That also keeps the modulo steps in AreaSubsection from dividing by zero.
            x = 1;
            y = 1;
            Dictionary<int, int> dic = new Dictionary<int, int>();
            // Keeps every divisor pair (i, count / i) in which both factors fit within both spans.
            // Example: count 2 with spans 4 and 3 keeps (1, 2) and (2, 1).
            for (int i = 1; i <= min; i++)
            {
                if (count % i == 0)
                {
                    var other = count / i;
                    if (other <= minX && other <= minY)
                    {
                        if (!dic.ContainsKey(i))
                        {
                            dic.Add(i, other);
                        }
                    }
                }
            }
            // Draws a 1-based position among the kept pairs and walks the keys to reach it. With
            // no pairs, the loop never matches and the 1 × 1 default stands.
            var tempInt = GetRandom(1, dic.Count + 1);
            int tempIndex = 1;
            foreach (int item in dic.Keys)
            {
                if (tempIndex == tempInt)
                {
                    // The divisor i goes to the axis whose span is the smaller one. Example: spans
                    // 4 and 3 with the pair (1, 2) give x = 2 and y = 1.
                    if (minX == min)
                    {
                        x = item;
                        y = dic[item];
                    }
                    else
                    {
                        x = dic[item];
                        y = item;
                    }
                    break;
                }
                tempIndex++;
            }
        }

        /// <summary>
        /// 集合通过分隔符连接为字符串
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string ExpandAndToString<T>(this IEnumerable<T> collection, string separator = ",")
        {
            // Formats each item with ToString. A null item throws NullReferenceException inside
            // the formatter.
            return collection.ExpandAndToString(t => t.ToString(), separator);
        }

        /// <summary>
        /// 集合通过分隔符连接为字符串
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection"></param>
        /// <param name="separetor"></param>
        /// <returns></returns>
        public static string ExpandAndToString<T>(this IEnumerable<T> collection, Func<T, string> itemFormatFunc, string separetor = ",")
        {
            // A lazy sequence is copied to a list once, so Any, Count and the loop below do not
            // enumerate it three times.
            collection = collection as IList<T> ?? collection.ToList();
            if (!collection.Any())
            {
                return string.Empty;
            }

            var sb = new StringBuilder();
            var i = 0;
            var tc = collection.Count();

            foreach (var item in collection)
            {
                // The separator follows every item except the last. Example: [1, 2, 3] gives
                // "1,2,3", and a single item gives no separator.
                if (i == tc - 1)
                {
                    sb.Append(itemFormatFunc(item));
                }
                else
                {
                    sb.Append(itemFormatFunc(item) + separetor);
                }

                i++;
            }

            return sb.ToString();

        }

        /// <summary>
        /// 获取字符串第一个数字字符
        /// </summary>
        /// <param name="input">输入字符串</param>
        /// <returns>输出字符串</returns>
        public static string GetFirstStringNumber(this string input)
        {
            // Collects the first run of digits and dots, stopping at the first other character
            // after the run starts. Example: "abc12.5kg3" collects "12.5". A '-' is never
            // collected, so "-3" gives "3".
            StringBuilder firstInput = new StringBuilder();

            bool inNumber = false;

            if (!string.IsNullOrEmpty(input))
            {
                foreach (var item in input)
                {
                    if (item.Equals('.'))
                    {
                        firstInput.Append(item);
                        inNumber = true;
                    }
                    else if (Convert.ToInt32(item) >= 48 && Convert.ToInt32(item) <= 57)
                    {
                        firstInput.Append(item);
                        inNumber = true;
                    }
                    else if (inNumber)
                    {
                        break;
                    }
                }

                // The raw run is cleaned up by GetFirstStringNum, which can turn inputs such as
                // "1.2.3" into a single number or an empty string.
                return GetFirstStringNum(firstInput.ToString());
            }

            return string.Empty;

        }

        /// <summary>获取第一个开始的数字
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string GetFirstStringNum(string input)
        {
            // The pattern matches a standalone number token: zero with optional decimals, a
            // leading-dot decimal, or a number without leading zeros and with optional decimals.
            Regex reg = new Regex("(?i)(?<=^|[^.-])\\b(?:0(\\.\\d*)?|0?\\.+\\d+|[1-9]\\d*(\\.\\d*)?)\\b(?=$|[0.-])");

            // Two candidates are tried in turn: the first token the pattern finds, then the input
            // with every such token removed. The first candidate that parses as a double is
            // returned.
            string[] valArr = new string[] { reg.Match(input).Value, reg.Replace(input, "") };
            for (int i = 0; i < valArr.Length; i++)
            {
                if (!string.IsNullOrEmpty(valArr[i]))
                {
                    double result;
                    if (double.TryParse(valArr[i], out result))
                    {
                        // A leading dot gets a zero in front, so ".5" becomes "0.5".
                        if (valArr[i][0] == '.')
                        {
                            valArr[i] = string.Format("0{0}", valArr[i]);
                        }
                        // A trailing dot is removed, so "12." becomes "12".
                        if (valArr[i].Last().Equals('.'))
                        {
                            valArr[i] = valArr[i].Remove(valArr[i].LastIndexOf('.'));
                        }
                        return valArr[i];
                    }
                }
            }
            // Reached when neither candidate is a parseable number, including for empty input.
            return string.Empty;
        }

        /// <summary>
        /// 获取字符串中的双精度数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetStringDoubleNumber(string str)
        {
            // Removes every "x-y" fragment in which x and y contain neither '-' nor '|'. A range
            // such as "1-5" therefore disappears entirely and yields an empty result below.
            str = Regex.Replace(str, @"[^-|]+-[^-|]+", "");
            // Accepts only a whole-string number with an optional sign and an optional decimal
            // part, such as "+7", "3.50" or "12.". It is returned in the format that
            // decimal.ToString gives, so "+7" becomes "7". Overly long digit strings make
            // decimal.Parse throw OverflowException.
            if (Regex.IsMatch(str, @"^[-+]?((\d+\.\d{0,}$)|(\d+$))"))     //用正则表达式检测是否是实数类型
            {
                return decimal.Parse(str).ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 替换文本特殊中/英文标点符号
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ReplaceSpecialString(string str)
        {
            List<string> list = new List<string>();
            // The INI file is opened again on each call, so changes to the file take effect
            // without a restart.
            string filePath = Variable.SpecailCharFile;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            using (var ini = new IniFile(filePath))
            {
                List<string> listNumber = new List<string>();
                List<string> listSmall = new List<string>();
                List<string> listLarge = new List<string>();
                // The section names are read as they stand. The key list of each section feeds the
                // reverse map below.
                listNumber.AddRange(ini.ReadSection("Number"));
                listSmall.AddRange(ini.ReadSection("ZiMuXiao"));
                listLarge.AddRange(ini.ReadSection("ZiMuDa"));

                // Builds a reverse map from each INI value back to its key. When the same value
                // appears more than once, the first entry wins, in the order Number, then
                // ZiMuXiao, then ZiMuDa. This is the inverse of the key-to-value lookup that
                // SetCircle performs.
                foreach (var item in listNumber)
                {
                    var value = ini.ReadString("Number", item, "");
                    if (!dic.Keys.Contains(value))
                    {
                        dic.Add(value, item);
                    }
                }

                foreach (var item in listSmall)
                {
                    var value = ini.ReadString("ZiMuXiao", item, "");
                    if (!dic.Keys.Contains(value))
                    {
                        dic.Add(value, item);
                    }
                }

                foreach (var item in listLarge)
                {
                    var value = ini.ReadString("ZiMuDa", item, "");
                    if (!dic.Keys.Contains(value))
                    {
                        dic.Add(value, item);
                    }
                }
            }
            // The lookup is per single character, so only map entries whose value is one character
            // can ever match.
            foreach (var item in str)
            {
                if (dic.Keys.Contains(item.ToString()))
                {
                    list.Add(item.ToString());
                }
            }

            // Each collected character is replaced everywhere it occurs. A character listed twice
            // is simply replaced again with no effect, because the first pass already changed
            // every occurrence.
            foreach (var item in list)
            {
                str = str.Replace(item, dic[item]);
            }

            return str;
        }

        /// <summary>
        /// 圈桩值处理
        /// </summary>
        /// <param name="strCircle"></param>
        public static string SetCircle(string strCircle)
        {
            StringBuilder sbCircle = new StringBuilder();
            string filePath = Variable.SpecailCharFile;
            using (var ini = new IniFile(filePath))
            {
                // Numbers are replaced longest first, so "12" is mapped as one key before "1"
                // could split it. Example: "12A3" maps "12" first, then "3". A number without an
                // INI entry is replaced with ReadString's empty default.
                foreach (var num in GetStrNumber(strCircle).OrderByDescending(s => s.Length).ToList())
                {
                    var newNum = ini.ReadString("Number", num, "");
                    strCircle = strCircle.Replace(num, newNum);
                }

                List<string> listSmall = new List<string>();
                List<string> listLarge = new List<string>();
                // Letters are collected from the string after the number replacement. Any letters
                // introduced by the number mapping are therefore mapped as well.
                GetCharacter(strCircle, out listSmall, out listLarge);

                foreach (var small in listSmall)
                {
                    // Each distinct lowercase letter is looked up in ZiMuXiao and replaced
                    // everywhere it occurs.
                    var newSmall = ini.ReadString("ZiMuXiao", small, "");
                    strCircle = strCircle.Replace(small, newSmall);
                }

                foreach (var Large in listLarge)
                {
                    // Each distinct uppercase letter is looked up in ZiMuDa and replaced
                    // everywhere it occurs.
                    var newLarge = ini.ReadString("ZiMuDa", Large, "");
                    strCircle = strCircle.Replace(Large, newLarge);
                }
            }

            return strCircle;
        }

        /// <summary>
        /// 获取提示信息
        /// </summary>
        /// <param name="curCount"></param>
        /// <param name="sumCount"></param>
        /// <returns></returns>
        public static string GetCountMessage(int curCount, int sumCount)
        {
            // Builds the progress text from the written count and the total.
            return $"已成功写入{curCount}条记录，共{sumCount}条记录！";
        }

        /// <summary>
        /// 字符串转换为Double
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static double GetStrDouble(string str)
        {
            // Unparseable or null input returns 0, which callers cannot tell apart from a real
            // zero.
            double d = 0;
            if (Double.TryParse(str, out d))
            {
                return d;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取有效的数据更置类型
        /// </summary>
        /// <param name="addDataUpdateTypeList">需要有的更改类型</param>
        /// <param name="curDataUpdateType">当前LogInfo记录的DataUpdateType</param>
        /// <returns></returns>
        public static byte GetEffectiveDataUpdateType(List<DataUpdateType> addDataUpdateTypeList, byte curDataUpdateType)
        {
            // A null list leaves the current value unchanged.
            if (addDataUpdateTypeList != null)
            {
                foreach (var item in addDataUpdateTypeList)
                {
                    var tempByte = (byte)item;
                    // A flag is added only when not all of its bits are already set, so applying
                    // the same list twice changes nothing. Example: current 0b0101 with item
                    // 0b0010 gives 0b0111, while item 0b0100 is skipped.
                    if ((curDataUpdateType & tempByte) != tempByte)
                    {
                        curDataUpdateType += tempByte;
                    }
                }
            }

            return curDataUpdateType;
        }

        /// <summary>
        /// 获取所有的数据更改类型
        /// </summary>
        /// <param name="isParSubentrtAuditCellNode"></param>
        /// <param name="isParSubentryCellNode"></param>
        public static byte GetAllDataUpdateTypes(bool isParSubentrtAuditCellNode = false, bool isParSubentryCellNode = false)
        {
            // Starts from no flags. Four flags are always added and two more depend on the
            // parameters.
            byte dataUpdateType = 0;

            //3@2前缀为AI工程，同时有sj_gydwdm
            dataUpdateType += (byte)DataUpdateType.ProjectSiGcDwdmUpdated;

            //3@3前缀为通用工程，不存在AI工程
            dataUpdateType += (byte)DataUpdateType.Gyndwdm2GyddwdmUpdated;

            //3@4屏蔽所有的单位文档节点，同时有分部_分项单位节点（默认名称为：单位名称）；工程具有Sj_gydwdm属性（读子单位的gydwdm）
            dataUpdateType += (byte)DataUpdateType.ExistsUnitDocNodeUpdated;


            //3@5.1 节点包括：通用子分部检查记录节点，子分部检查记录节点；检查记录节点
            dataUpdateType += (byte)DataUpdateType.BlankChildrenNodeUpdated;

            //3@5.2 模板指定的2层节点包括：通用子分部检查记录节点，子分部检查记录节点；检查记录节点
            if (isParSubentrtAuditCellNode)
            {
                dataUpdateType += (byte)DataUpdateType.ParSubentrtAuditCelllNodeUpdated;
            }

            //3@5.3.2 增加子分项节点，类型为“子分项报表”(115)；同时增加子分项下的文件夹节点，类型为“子分项资料”(108)；同时将报表记录节点收集到文件夹；所有文件夹的名称默认名为：子分项；
            //报表节点上增加一个属性到访问表：Sj_FxCellId（资料文件夹的GUID Id）；当导出数据完成，将构件点集组比较情况写入报表的文件信息表中

            if (isParSubentryCellNode)
            {
                dataUpdateType += (byte)DataUpdateType.ParSubentryCelllNodeUpdated;
            }

            return dataUpdateType;
        }


        /// <summary>
        /// Win32 call that frees a GDI object handle. It is used below on the bitmap handle once a
        /// managed copy exists.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        ///获取屏幕指定区域的位图对象
        /// </summary>
        /// <param name="Rect">矩形区域</param>
        /// <returns>位图对象</returns>
        public static System.Drawing.Bitmap CopyScreenToBitmap(System.Drawing.Rectangle Rect)
        {
            // Opens a device context for the display and a compatible memory context to receive
            // the copy.
            var hscrdc = GDI32.CreateDC("DISPLAY", null, null, IntPtr.Zero);
            var hmemdc = GDI32.CreateCompatibleDC(hscrdc);
            // The screen size used for clamping is the width and height that this display context
            // reports.
            int m_width = GDI32.GetDeviceCaps(hscrdc, DeviceCapsIndex.HORZRES);  //屏幕宽度
            int m_height = GDI32.GetDeviceCaps(hscrdc, DeviceCapsIndex.VERTRES); //屏幕高度

            // Clamps the requested rectangle to the screen. Example: Rect(-10, 20, 100, 50) gives
            // left 0, top 20, right 90 and bottom 70, so the copy is 90 × 50.
            int left = Rect.Left >= 0 ? Rect.Left : 0;
            int top = Rect.Top >= 0 ? Rect.Top : 0;
            int right = Rect.Right <= m_width ? Rect.Right : m_width;
            int bottom = Rect.Bottom <= m_height ? Rect.Bottom : m_height;
            int width = right - left;
            int height = bottom - top;
            // The target bitmap is compatible with the screen context, so BitBlt can copy pixels
            // without format conversion.
            IntPtr hbitmap = GDI32.CreateCompatibleBitmap(hscrdc, width, height);
            // Selecting the bitmap into the memory context makes it the BitBlt destination. The
            // previously selected object is kept so it can be put back.
            IntPtr holdbmp = GDI32.SelectObject(hmemdc, hbitmap);
            // Copies the clamped screen area to the bitmap's origin with a plain source copy.
            GDI32.BitBlt(hmemdc, 0, 0, width, height, hscrdc, left, top, TernaryRasterOperations.SRCCOPY);
            // Selecting the old object back returns the bitmap handle and detaches it from the
            // memory context, which is needed before the bitmap can be wrapped and freed.
            hbitmap = GDI32.SelectObject(hmemdc, holdbmp);
            // Both contexts are released before the copy. The bitmap stays valid because it is no
            // longer selected into either of them.
            GDI32.DeleteDC(hscrdc);
            GDI32.DeleteDC(hmemdc);
            // FromHbitmap creates a managed copy, so the GDI bitmap can be deleted on the next
            // line without affecting the result.
            var bitmap = System.Drawing.Image.FromHbitmap(hbitmap);
            DeleteObject(hbitmap);
            return bitmap;
        }

        /// <summary>
        /// 获取文件类型
        /// </summary>
        /// <param name="ext"></param>
        /// <returns></returns>
        public static int GetFileTypeByExt(string ext)
        {
            // Null, empty and unmatched extensions all return 0.
            int fileType = 0;
            if (!string.IsNullOrEmpty(ext))
            {
                // The input is lowercased before comparison, so mixed-case input matches only
                // constants written in lowercase.
                ext = ext.ToLower();
                if (ext == GlobalConfigVariable.OFFICE_DOC)
                {
                    fileType = NodeType.Doc;
                }
                else if (ext == GlobalConfigVariable.OFFICE_DOCX)
                {
                    fileType = NodeType.Docx;
                }
                else if (ext == GlobalConfigVariable.OFFICE_DWFX)
                {
                    fileType = NodeType.Dwfx;
                }
                else if (ext == GlobalConfigVariable.OFFICE_GIF)
                {
                    fileType = NodeType.Gif;
                }
                else if (ext == GlobalConfigVariable.OFFICE_JPEG)
                {
                    fileType = NodeType.Jpeg;
                }
                else if (ext == GlobalConfigVariable.OFFICE_JPG)
                {
                    fileType = NodeType.Jpg;
                }
                else if (ext == GlobalConfigVariable.OFFICE_PNG)
                {
                    fileType = NodeType.Png;
                }
                else if (ext == GlobalConfigVariable.OFFICE_RAR)
                {
                    fileType = NodeType.Rar;
                }
                else if (ext == GlobalConfigVariable.OFFICE_TXT)
                {
                    fileType = NodeType.Txt;
                }
                else if (ext == GlobalConfigVariable.OFFICE_WPS)
                {
                    fileType = NodeType.Wps;
                }
                else if (ext == GlobalConfigVariable.OFFICE_XLS)
                {
                    fileType = NodeType.Xls;
                }
                else if (ext == GlobalConfigVariable.OFFICE_XLSX)
                {
                    fileType = NodeType.Xlsx;
                }
                else if (ext == GlobalConfigVariable.OFFICE_XML)
                {
                    fileType = NodeType.Xml;
                }
                else if (ext == GlobalConfigVariable.OFFICE_ZIP)
                {
                    fileType = NodeType.Zip;
                }
                else if (ext == GlobalConfigVariable.OFFICE_PDF)
                {
                    fileType = NodeType.Pdf;
                }
                else if (ext == GlobalConfigVariable.OFFICE_PPT)
                {
                    fileType = NodeType.Ppt;
                }
                else if (ext == GlobalConfigVariable.OFFICE_PPTX)
                {
                    fileType = NodeType.Pptx;
                }
                else if (ext == GlobalConfigVariable.OFFICE_BMP)
                {
                    fileType = NodeType.Bmp;
                }
            }

            return fileType;
        }

        /// <summary>
        /// 根据文件类型获取文件扩展名
        /// </summary>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public static string GetFileExtByDataType(int dataType)
        {
            // Inverse of GetFileTypeByExt over the same seventeen types.
            string ext = string.Empty;
            switch (dataType)
            {
                case NodeType.Doc:
                    {
                        ext = GlobalConfigVariable.OFFICE_DOC;
                    }
                    break;
                case NodeType.Docx:
                    {
                        ext = GlobalConfigVariable.OFFICE_DOCX;
                    }
                    break;
                case NodeType.Dwfx:
                    {
                        ext = GlobalConfigVariable.OFFICE_DWFX;
                    }
                    break;
                case NodeType.Gif:
                    {
                        ext = GlobalConfigVariable.OFFICE_GIF;
                    }
                    break;
                case NodeType.Jpeg:
                    {
                        ext = GlobalConfigVariable.OFFICE_JPEG;
                    }
                    break;
                case NodeType.Jpg:
                    {
                        ext = GlobalConfigVariable.OFFICE_JPG;
                    }
                    break;
                case NodeType.Png:
                    {
                        ext = GlobalConfigVariable.OFFICE_PNG;
                    }
                    break;
                case NodeType.Rar:
                    {
                        ext = GlobalConfigVariable.OFFICE_RAR;
                    }
                    break;
                case NodeType.Txt:
                    {
                        ext = GlobalConfigVariable.OFFICE_TXT;
                    }
                    break;
                case NodeType.Wps:
                    {
                        ext = GlobalConfigVariable.OFFICE_WPS;
                    }
                    break;
                case NodeType.Xls:
                    {
                        ext = GlobalConfigVariable.OFFICE_XLS;
                    }
                    break;
                case NodeType.Xlsx:
                    {
                        ext = GlobalConfigVariable.OFFICE_XLSX;
                    }
                    break;
                case NodeType.Xml:
                    {
                        ext = GlobalConfigVariable.OFFICE_XML;
                    }
                    break;
                case NodeType.Zip:
                    {
                        ext = GlobalConfigVariable.OFFICE_ZIP;
                    }
                    break;
                case NodeType.Pdf:
                    {
                        ext = GlobalConfigVariable.OFFICE_PDF;
                    }
                    break;
                case NodeType.Ppt:
                    {
                        ext = GlobalConfigVariable.OFFICE_PPT;
                    }
                    break;
                case NodeType.Pptx:
                    {
                        ext = GlobalConfigVariable.OFFICE_PPTX;
                    }
                    break;
                case NodeType.Bmp:
                    {
                        ext = GlobalConfigVariable.OFFICE_BMP;
                    }
                    break;
                default:
                    // Unknown types get the "*.*" pattern instead of a specific extension.
                    ext = "*.*";
                    break;
            }

            return ext;
        }

        /// <summary>
        /// 判断文件是否合法
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool IsLegalFileName(string filename)
        {
            // The name is legal unless it is null or empty, or contains a character from
            // FILE_INVALID_CHAR.
            bool bSuccess = true;

            if (String.IsNullOrEmpty(filename))
            {
                bSuccess = false;
            }
            else
            {
                string invalidChars = GlobalConfigVariable.FILE_INVALID_CHAR;
                for (int i = 0; i < invalidChars.Length; i++)
                {
                    // Each forbidden character is checked in turn, and the first hit rejects the
                    // name. A name of spaces only passes this check.
                    if (filename.Contains(invalidChars[i].ToString()))
                    {
                        bSuccess = false;
                        break;
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// 得到第一个之前已指定的单元格
        /// </summary>
        /// <param name="cellSigns"></param>
        /// <returns></returns>
        public static CellSign GetFirstPreCellPos(IPMCell pmcell, string cellSigns)
        {
            // Either argument null gives null, without parsing anything.
            if (cellSigns != null && pmcell != null)
            {
                // The JSON text holds a list of cell signs. Only the first entry's CellVar is
                // resolved to a position, and an empty list gives null.
                List<CellSignExt> list = Converter<List<CellSignExt>>.JsonDeserialize(cellSigns);
                if (list.Count > 0)
                {
                    return pmcell.GetCellPos(list[0].CellVar);
                }
            }

            return null;
        }

        /// <summary>
        ///  根据Sj_WZXX属性类获取对应节点id
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="templateId"></param>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public static string GetNodeId(int typeId, string templateId, string projectId)
        {
            string nodeId = string.Empty;
            // Picks one of three id strategies by typeId. Ids in the first group are random and
            // differ on every call. Ids in the second group are derived from the template id and
            // the project id only, so every type in that group gets the same id for a given pair.
            // Ids in the third group also include the typeId. Example: GetNodeId(60, t, p) gives
            // the same id each time, while GetNodeId(1, t, p) does not.
            switch (typeId)
            {
                case 1:
                case 2:
                case 3:
                case 25:
                case 34:
                case 52:
                case 66:
                case 74:
                case 88:
                case 100:
                case 113:
                case 488:
                case 490:
                    nodeId = Guid.NewGuid().ToString();
                    break;
                case 14:
                case 20:
                case 21:
                case 24:
                case 30:
                case 31:
                case 33:
                case 40:
                case 65:
                case 87:
                case 487:
                case 489:
                case 502:
                case 503:
                case 504:
                case 505:
                case 506:
                case 507:
                case 508:
                case 509:
                    // The hash input comes from ProjectTreeListConstValue.GuidMD5HashTemplate, so
                    // this id stays stable across runs for the same template and project.
                    nodeId = VeldeVo.ZL.Library.IO.FileHelper.GetMD5ToGuid(string.Format(ProjectTreeListConstValue.GuidMD5HashTemplate, templateId, projectId));
                    break;
                case 60:
                case 61:
                case 62:
                case 63:
                case 501:
                case 510:
                case 511:
                case 512:
                case 513:
                case 514:
                case 515:
                    // Including typeId in the hash keeps the ids of different types under the same
                    // template and project apart.
                    nodeId = VeldeVo.ZL.Library.IO.FileHelper.GetMD5ToGuid(string.Format("{0},{1},{2}", typeId, templateId, projectId));
                    break;
                default:
                    // Type ids not listed above get a fresh random Guid, the same as the first
                    // group.
                    nodeId = Guid.NewGuid().ToString();
                    break;
            }

            return nodeId;
        }

        /// <summary>
        /// 获取序号字符串，3位序号
        /// </summary>
        /// <param name="num"></param>
        /// <param name="needCount">需要的序号数</param>
        /// <returns></returns>
        public static string GetSequenceNum(int num, int needCount = 3)
        {
            // Only needCount 3 is handled. Any other value returns an empty string.
            string strxh = string.Empty;
            if (needCount == 3)
            {
                // Keeps the last three decimal digits, padded with zeros. Example: 7 gives "007"
                // and 1234 gives "234".
                int ge = num % 10;
                int shi = (num / 10) % 10;
                int bai = (num / 100) % 10;
                strxh = bai.ToString() + shi.ToString() + ge.ToString();
            }

            return strxh;
        }

        /// <summary>
        /// 获取引号中的字符
        /// </summary>
        /// <param name="srcContent">源字符串</param>
        /// <returns></returns>
        public static List<string> MatchesQuotation(string srcContent)
        {
            List<string> list = new List<string>();
            // The lookarounds do not consume the quotes, so the text between consecutive quote
            // characters is matched. Example: a"x" and "y" gives x, " and ", y, and two adjacent
            // quotes give an empty match.
            Regex reg = new Regex(@"(?<=(""))[.\s\S]*?(?=(""))", RegexOptions.None);

            foreach (Match m in reg.Matches(srcContent))
            {
                list.Add(m.Value);
            }

            return list;
        }

        /// <summary>
        /// 获取枚举说明
        /// </summary>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static string GetEnumDescription(Enum enumValue)
        {
            // The field is found by the value's name. A value that is not a single named member,
            // such as a combined flag value or an undefined number, has no such field, so GetField
            // returns null and the next call throws.
            string value = enumValue.ToString();
            object[] objs = enumValue.GetType().GetField(value).GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Members without a DescriptionAttribute fall back to their plain name.
            if (objs == null || objs.Length == 0)
            {
                return value;
            }
            DescriptionAttribute da = (DescriptionAttribute)objs[0];
            return da.Description;
        }

        /// <summary>
        /// Runs pending dispatcher work synchronously on the calling UI thread, like a message
        /// pump.
        /// </summary>
        public static class DispatcherHelper
        {
            /// <summary>
            /// 进行消息处理
            /// </summary>
            public static void DoEvents()
            {
                // A nested frame runs the dispatcher loop until its Continue is set to false.
                DispatcherFrame frame = new DispatcherFrame();

                // The exit callback is queued at Background priority, which is below input and
                // render. All higher-priority work already queued runs before the frame ends.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);

                // PushFrame throws InvalidOperationException when dispatcher processing is
                // suspended or the dispatcher is shutting down. Swallowing it turns the call into
                // a no-op in those states.
                try { Dispatcher.PushFrame(frame); }
                catch (InvalidOperationException) { }
            }

            /// <summary>
            /// Clearing Continue ends the nested loop that PushFrame started.
            /// </summary>
            private static object ExitFrames(object frame)
            {
                ((DispatcherFrame)frame).Continue = false;

                return null;
            }
        }

        /// <summary>
        /// 异步方式保存文件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="filePath"></param>
        public static void AsynSaveFile(object obj, string filePath)
        {
            try
            {
                // A missing file is created empty, and its stream is disposed at once so the
                // handle does not block the write below.
                if (!File.Exists(filePath))
                {
                    File.Create(filePath).Dispose();
                }

                // The object is serialized to JSON. An empty result skips the write, leaving the
                // file as it was, possibly just created and empty.
                string content = JsonHelper.JsonSerializer(obj);
                if (!string.IsNullOrEmpty(content))
                {
                    VeldeVo.ZL.Library.IO.FileHelper.WriteFile(filePath, content, true);
                }
            }
            catch (Exception ex)
            {
                // Every failure, from file creation to serialization, is logged with the path and
                // not rethrown, so callers cannot see that the save failed.
                PmLogFactory.Instance.Error($"保存文件失败：{filePath}", ex);
            }
        }

        /// <summary>
        /// 读源文件到指定实体中
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath"></param>
        public static T ReadFile<T>(string filePath) where T : new()
        {
            // Missing or empty content returns a new default T via Activator rather than null.
            // Otherwise the deserializer's result is returned as it is.
            var content = VeldeVo.ZL.Library.IO.FileHelper.ReadFile(filePath);
            if (!string.IsNullOrEmpty(content))
            {
                return JsonHelper.DeserializeObject<T>(content);
            }

            return Activator.CreateInstance<T>();
        }

        /// <summary>
        /// 获取模板数据更新的剩余时间
        /// </summary>
        /// <param name="allCount">总数量</param>
        /// <param name="currentCount">当前数量</param>
        /// <returns></returns>
        public static string RemainMessage(int allCount, int currentCount)
        {
            // The remaining count, which is 0 once all items are done.
            var remainNum = allCount - currentCount;    //剩余数量
            // Seconds left are the remaining count divided by Variable.PerSecondHandlerFileCount,
            // rounded up.
            var reaminTime = Math.Ceiling(Double.Parse((remainNum / Variable.PerSecondHandlerFileCount).ToString()));    //剩余时间（秒）
            var remainMessage = String.Format("剩余{0}秒", Math.Floor(reaminTime));
            // From 60 seconds upward, the text shows minutes and seconds. Example: 130 remaining
            // at 2 per second gives 65 seconds, shown as "剩余1分5秒".
            if (reaminTime >= 60)
            {
                remainMessage = String.Format("剩余{0}分{1}秒", Math.Floor(reaminTime / 60), Math.Floor(reaminTime % 60));
            }

            // Nothing remaining gives an empty string. Otherwise the message is wrapped in
            // parentheses for appending to a status line.
            return remainNum == 0 ? "" : String.Format("({0})", remainMessage);
        }

        /// <summary>
        /// 获取表格剩余时间
        /// </summary>
        /// <param name="allCount">总量</param>
        /// <param name="currentCount">已处理</param>
        /// <returns></returns>
        public static string RemainMessageByCreateTable(int allCount, int currentCount)
        {
            var remainNum = allCount - currentCount;    //剩余数量
            // The remaining count is divided by Variable.PerCellTableHandlerTime and rounded up.
            var reaminTime = Math.Ceiling(Double.Parse((remainNum / Variable.PerCellTableHandlerTime).ToString()));    //剩余时间（毫秒）            
            // Under 1000 the value is shown in milliseconds only. Otherwise it is split into whole
            // seconds and leftover milliseconds. Example: a computed 2500 gives "剩余2秒500毫秒".
            var remainMessage = reaminTime < 1000 ? String.Format("剩余{0}毫秒", Math.Floor(reaminTime % 1000)) : String.Format("剩余{0}秒{1}毫秒", Math.Floor(reaminTime / 1000), Math.Floor(reaminTime % 1000));
            // Nothing remaining gives an empty string. Otherwise the message is wrapped in
            // parentheses.
            return remainNum == 0 ? "" : String.Format("({0})", remainMessage);
        }
    }
}

/*
 * Reads component settings from two sources and shapes them into lists for display. Component
 * parameter values come from an SQLite model database, and the category and type tree comes from
 * an XML config file. The constructor loads the config into two shared lists, categories keyed to
 * a major type and types keyed to a category. GetMajorType merges those lists with types taken
 * from the database or from the caller to fill caller-owned major, category and type lists.
 * GetComponentType then flattens a chosen major's categories and types from those lists.
 * GetBasementEntIDScope derives a power-of-ten id offset from the largest basement entity id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Xml;
using VeldeVo.Log;
using VeldeVo.TORMEZO.Old.HoopsShow.Common;
using VeldeVo.TORMEZO.Old.HoopsShow.ViewModels;
using System.Windows.Forms;

namespace VeldeVo.TORMEZO.Old.HoopsShow.Model
{
    using VeldeVo.TORMEZO.Old.Data;

    public class ComponentService
    {
        /// <summary>
        /// Categories read from the config; each ItemObject's ParentType holds the major type it
        /// belongs to.
        /// </summary>
        protected List<VeldeVo.TORMEZO.Old.HoopsShow.Common.ItemObject> _comCategorys;
        /// <summary>
        /// Types read from the config; each ParentType holds the CategoryID of the enclosing
        /// category. GetMajorType uses this link to find a type's category.
        /// </summary>
        protected List<VeldeVo.TORMEZO.Old.HoopsShow.Common.ItemObject> _comTypes;
        /// <summary>
        /// Path parts for the config, resolved under the application base directory as
        /// Config/ComType.xml.
        /// </summary>
        private static readonly string CONFIG_DIR_NAME = "Config";
        private static readonly string COMTYPE_FILE_NAME = "ComType.xml";

        /// <summary>
        /// Each new instance reads the config file again. If the file is missing or broken, both
        /// lists stay empty or partly filled and construction still succeeds.
        /// </summary>
        public ComponentService()
        {
            _comCategorys = new List<ItemObject>();
            _comTypes = new List<VeldeVo.TORMEZO.Old.HoopsShow.Common.ItemObject>();

            LoadComTypes();
        }

        #region 构件参数
        /// <summary>
        /// Builds a new SQLite helper for each call from the model file path. No connection is
        /// cached between calls.
        /// </summary>
        private DbHelper GetDbHelper(string modelDbFile)
        {
            string connString = "Data source=" + modelDbFile;
            DbHelper helper = new DbHelper("System.Data.SQLite", connString);

            return helper;
        }
        /// <summary>
        /// Looks up the entity for an object on a floor, then loads that entity's parameters.
        /// Returns an empty list when no entity row is found, when comid or comtype do not parse as
        /// integers, or when the parameter table is null.
        /// </summary>
        public List<ComEntParam> GetComEntParams(string modelDbFile, int objID, int floorID)
        {
            DbHelper helper = this.GetDbHelper(modelDbFile);
            DaoComParmsSetBase dao = new DaoComParmsSetBase(helper);
            
            List<ComEntParam> list = new List<ComEntParam>();
            string entHandle = "";
            int comId = 0;
            int comType = 0;
            System.Data.DataRow row = dao.GetComEnt(objID, floorID);
            if (row == null)
            {
                return list;
            }
            if (!int.TryParse(row["comid"].ToString(), out comId))
            {
                return list;
            }
            if (!int.TryParse(row["comtype"].ToString(), out comType))
            {
                return list;
            }
            // The handle, together with comId and comType, selects the entity's parameter rows.
            entHandle = row["handle"].ToString();

            System.Data.DataTable dt = dao.GetComEntParams(entHandle, comId, comType);
            if (dt == null)
            {
                return list;
            }
            // The per-type value table is loaded only when the DAO reports that translated values
            // exist. Otherwise a null table is passed, so no "$" lookups happen.
            if (dao.isExistTransValue())
            {
                System.Data.DataTable dtvalues = dao.GetComTypeValues(comId);
                foreach (System.Data.DataRow r in dt.Rows)
                {
                    ComEntParam param = new ComEntParam();
                    param.ParmDispalyName = r["ParmDisplayName"].ToString();
                    param.ParmName = r["ParmName"].ToString();
                    // The value is resolved first and "?" characters are stripped afterwards, so a
                    // looked-up value is cleaned as well.
                    param.ParmValue = this.GetFinalParmValue(dtvalues, r["ParValueHandle"].ToString(), r["ParValueComid"].ToString(), r["ParValueBase"].ToString());
                    if (!String.IsNullOrEmpty(param.ParmValue))
                        param.ParmValue = param.ParmValue.Replace("?", "");
                    list.Add(param);
                }
            }
            else
            {
                foreach (System.Data.DataRow r in dt.Rows)
                {
                    ComEntParam param = new ComEntParam();
                    param.ParmDispalyName = r["ParmDisplayName"].ToString();
                    param.ParmName = r["ParmName"].ToString();
                    // Same mapping as the branch above, but with no value table, so "$" names are
                    // returned as they stand.
                    param.ParmValue = this.GetFinalParmValue(null, r["ParValueHandle"].ToString(), r["ParValueComid"].ToString(), r["ParValueBase"].ToString());
                    if (!String.IsNullOrEmpty(param.ParmValue))
                        param.ParmValue = param.ParmValue.Replace("?", "");
                    list.Add(param);
                }
            }
            return list;
        }

        /// <summary>
        /// Picks the first non-empty source in the order handle, comid, base value. For example,
        /// handle "" and comid "" with base "$A" selects "$A". If a value table is given, it then
        /// returns the ParmValue of the row whose ParmName equals "$A". With no such row, "$A"
        /// itself comes back.
        /// </summary>
        private string GetFinalParmValue(System.Data.DataTable values, string strParmValueHandle, string strParmValueComId, string strParmValue)
        {
            string strParmValueFinal;
            if (!string.IsNullOrEmpty(strParmValueHandle))
            {
                strParmValueFinal = strParmValueHandle;
            }
            else if (!string.IsNullOrEmpty(strParmValueComId))
            {
                strParmValueFinal = strParmValueComId;
            }
            else
            {
                strParmValueFinal = strParmValue;
            }
            // Any value ending in "PmEmpty" becomes an empty string, whichever of the three
            // sources it came from.
            if (strParmValueFinal.EndsWith("PmEmpty"))
            {
                return "";
            }
            else
            {
                if (values != null && strParmValueFinal.Contains("$"))
                {
                    // The match is on the whole string, not on the "$" part alone, and the first
                    // matching row wins.
                    var record = values.AsEnumerable().Cast<System.Data.DataRow>().FirstOrDefault(row => strParmValueFinal.Equals(row["ParmName"].ToString()));
                    if (record != null)
                    {
                        return record["ParmValue"].ToString();
                    }
                }
                return strParmValueFinal;

            }
        }
        #endregion

        #region 获取专业、构建分类、构件类型信息
        /// <summary>
        /// 获取专业树型信息
        /// </summary>
        /// <param name="app"></param>
        /// <param name="modelDbFile"></param>
        /// <param name="showMajor"></param>
        /// <param name="showComCategory"></param>
        /// <param name="showComType"></param>
        /// <param name="containAll"></param>
        /// <param name="containGanjin"></param>
        public void GetMajorType(VeldeVo.TORMEZO.Old.HoopsShow.Common.AppTypeDef app,string modelDbFile, List<ItemObject> showMajor, List<ItemObject> showComCategory, List<ItemObject> showComType, bool containAll,bool containGanjin = false,List<ItemObject> comTypes = null)
        {
            // Fills the three caller-owned lists without clearing them. Entries already present
            // suppress duplicates, so repeated calls add to earlier results. majorList is local
            // and is only appended to showMajor at the end.
            DbHelper helper = this.GetDbHelper(modelDbFile);

            List<ItemObject> majorList = new List<ItemObject>();
            DaoComponents DaoTypes = new DaoComponents(helper);
            List<ItemObject> allComTypeList = new List<ItemObject>();

            // For the planning, scaffold and template apps, the candidate types come only from the
            // config. They are the types whose category belongs to the majors listed for that app.
            if (app == VeldeVo.TORMEZO.Old.HoopsShow.Common.AppTypeDef.BIM_Planning)
            {
                _comCategorys.ForEach(cc =>
                {
                    if (cc.ParentType == (int)MajorType.BuildingManage || cc.ParentType == (int)MajorType.Scaffolding || cc.ParentType== (int)MajorType.Planning)
                    {
                        _comTypes.ForEach(ct =>
                        {
                            if (ct.ParentType == cc.ItemID)
                                allComTypeList.Add(ct);
                        });
                    }
                }); 
            }
            else if (app == VeldeVo.TORMEZO.Old.HoopsShow.Common.AppTypeDef.BIM_Scaffold)
            {
                _comCategorys.ForEach(cc =>
                {
                    if (cc.ParentType == (int)MajorType.BuildingManage || cc.ParentType == (int)MajorType.Scaffolding)
                    {
                        _comTypes.ForEach(ct =>
                        {
                            if (ct.ParentType == cc.ItemID)
                                allComTypeList.Add(ct);
                        });
                    }
                });
            }
            else if (app == VeldeVo.TORMEZO.Old.HoopsShow.Common.AppTypeDef.BIM_Template) {
                _comCategorys.ForEach(cc =>
                {
                    if (cc.ParentType == (int)MajorType.BuildingManage || cc.ParentType == (int)MajorType.Template)
                    {
                        _comTypes.ForEach(ct =>
                        {
                            if (ct.ParentType == cc.ItemID)
                                allComTypeList.Add(ct);
                        });
                    }
                });
            }
            else
            {
                // For other apps, a caller-supplied list takes precedence over reading every type
                // from the database. Only ItemID and ItemName are copied, so ParentType in the
                // caller's list is ignored.
                if (comTypes != null)
                {
                    comTypes.ForEach(comp =>
                    {
                        allComTypeList.Add(new ItemObject
                        {
                            ItemID = comp.ItemID,
                            ItemName = comp.ItemName
                        });
                    });
                }
                else
                {
                    var cmgroup = DaoTypes.GetAllComType();
                    cmgroup.ForEach(comp =>
                    {
                        allComTypeList.Add(new ItemObject
                        {
                            ItemID = comp.ComType,
                            ItemName = comp.ComName
                        });
                    });
                }
            }

            // Counts majors added to majorList, including the fallback group. It decides whether
            // the "all" entry is added.
            var count = 0;
            foreach (var item in allComTypeList)
            {
                bool isMajor = false;
                // Any id equal to a MajorType enum value is treated as a major rather than a
                // component type and is skipped.
                foreach (int itemMajor in Enum.GetValues(typeof(MajorType)))
                {
                    if (itemMajor == item.ItemID)
                    {
                        isMajor = true;
                        break;
                    }
                }
                if (isMajor)
                {
                    continue;
                }
                // A type found in the config gets its category from the config too. If the
                // category is missing, the type is still listed but adds no category or major.
                ItemObject comType = this.GetItemObject(item.ItemID, _comTypes);
                ItemObject comCategory = null;
                if (comType != null)
                {
                    comCategory = this.GetItemObject(comType.ParentType, _comCategorys);
                    if (!(showComType.Count > 0 && showComType.Exists(obj => obj.ItemID == comType.ItemID)))
                    {
                        showComType.Add(new ItemObject { ItemID = comType.ItemID, ItemName = comType.ItemName, Checked = true, ParentType = comType.ParentType });
                    }
                }
                else
                {
                    // These two ids are dropped only when they are absent from the config.
                    if (item.ItemID == 818 || item.ItemID == 5001)
                    {
                        continue;
                    }
                    if (!(showComType.Count > 0 && showComType.Exists(obj => obj.ItemID == item.ItemID)))
                    {
                        // Types unknown to the config are shown as "name(id)" under the sentinel
                        // category -9999. That category and the MajorType.None group are created
                        // once, on first need.
                        showComType.Add(new ItemObject { ItemID = item.ItemID, ItemName = string.Format("{0}({1})", item.ItemName, item.ItemID), Checked = true, ParentType = -9999 });
                    }

                    var migroup = this.GetItemObject((int)VeldeVo.TORMEZO.Old.HoopsShow.Common.MajorType.None, majorList);
                    if (migroup == null)
                    {
                        majorList.Add(new ItemObject { ItemID = (int)VeldeVo.TORMEZO.Old.HoopsShow.Common.MajorType.None, ItemName = "其它", ParentType = -1 });
                        count++;
                    }

                    var ccgroup = this.GetItemObject(-9999, showComCategory);
                    if (ccgroup == null)
                    {
                        showComCategory.Add(new ItemObject { ItemID = -9999, ItemName = "其它", ParentType = (int)VeldeVo.TORMEZO.Old.HoopsShow.Common.MajorType.None });
                    }

                    continue;
                }

                if (comCategory != null)
                {
                    int parenttype = comCategory.ParentType;
                    if (containGanjin)
                    {
                        // With containGanjin, CivilEngineering categories are filed under
                        // BuildingManage. Both the major entry and the category's ParentType use
                        // the remapped value.
                        parenttype = (parenttype == (int)MajorType.CivilEngineering) ? (int)MajorType.BuildingManage : parenttype;
                    }
                    var migroup = this.GetItemObject(parenttype, majorList);
                    if (migroup == null)
                    {
                        // Only these five majors get an entry. A category under any other major is
                        // still added to showComCategory, but no major is listed for it.
                        switch (parenttype)
                        {
                            case (int)MajorType.BuildingManage:
                                majorList.Add(new ItemObject { ItemID = (int)MajorType.BuildingManage, ItemName = "土建", ParentType = -1 });
                                ++count;
                                break;
                            case (int)MajorType.Installing:
                                majorList.Add(new ItemObject { ItemID = (int)MajorType.Installing, ItemName = "安装", ParentType = -1 });
                                ++count;
                                break;
                            case (int)MajorType.Scaffolding:
                                majorList.Add(new ItemObject { ItemID = (int)MajorType.Scaffolding, ItemName = "脚手架", ParentType = -1 });
                                ++count;
                                break;
                            case (int)MajorType.Template:
                                majorList.Add(new ItemObject { ItemID = (int)MajorType.Template, ItemName = "模板", ParentType = -1 });
                                ++count;
                                break;
                            case (int)MajorType.Planning:
                                majorList.Add(new ItemObject { ItemID = (int)MajorType.Planning, ItemName = "策划", ParentType = -1 });
                                ++count;
                                break;
                        }

                    }
                    var ccgroup = this.GetItemObject(comCategory.ItemID, showComCategory);
                    if (ccgroup == null)
                    {
                        showComCategory.Add(new ItemObject { ItemID = comCategory.ItemID, ItemName = comCategory.ItemName, ParentType = parenttype });
                    }

                }

            }
            // The "all" entry is added only when two or more majors were added. For example,
            // BuildingManage plus Installing gives count 2 and adds it, while a single major does
            // not.
            if (containAll && count > 1)
            {
                majorList.Insert(0, new ItemObject { ItemID = 0, ItemName = "全部", ParentType = -1 });
            }
            // Sorting happens after the insert, so the "all" entry's final position depends on the
            // sort order, not on Insert(0).
            majorList.Sort();
            majorList.ForEach(item => { showMajor.Add(item); });
            showComCategory.Sort();
            showComType.Sort();
        }

        /// <summary>
        /// 获取构件列表
        /// </summary>
        /// <param name="marjorType"></param>
        /// <param name="showMajor"></param>
        /// <param name="showComCategory"></param>
        /// <param name="showComType"></param>
        /// <returns></returns>
        public List<ItemObject> GetComponentType(MajorType marjorType, List<ItemObject> showMajor, List<ItemObject> showComCategory, List<ItemObject> showComType)
        {
            // For MajorType.All, every listed major except the All entry supplies a parent id.
            // Otherwise only the chosen major is used.
            List<int> parentTypes = new List<int>();
            if (marjorType == MajorType.All)
            {
                foreach (ItemObject major in showMajor)
                {
                    if (major.ItemID != (int)MajorType.All)
                    {
                        parentTypes.Add(major.ItemID);
                    }
                }
            }
            else
            {
                parentTypes.Add((int)marjorType);
            }
            List<ItemObject> types = new List<ItemObject>();
            // Builds one flat list in which each matching category is followed by its types. Each
            // type's ParentType is set to its category's ItemID, and every entry is marked
            // checked.
            foreach (ItemObject category in showComCategory)
            {
                if (parentTypes.Contains(category.ParentType))
                {
                    types.Add(new ItemObject { ItemID = category.ItemID, ItemName = category.ItemName, ParentType = category.ParentType, Checked = true });
                    List<ItemObject> tmpTypes = GetComTypeByCategory(category.ItemID, showComType);
                    foreach (var itemObject in tmpTypes)
                    {
                        // The duplicate check runs over the whole output list, categories
                        // included. A type whose id equals an already added category or type is
                        // skipped.
                        if (types.Exists(obj => obj.ItemID == itemObject.ItemID))
                        {
                            continue;
                        }
                        types.Add(new ItemObject { ItemID = itemObject.ItemID, ItemName = itemObject.ItemName, ParentType = category.ItemID, Checked = true });
                    }
                }
            }
            return types;
        }

        /// <summary>
        /// Linear filter of showComType by ParentType, keeping its order. It returns the same
        /// objects, not copies.
        /// </summary>
        private List<ItemObject> GetComTypeByCategory(int categoryID, List<ItemObject> showComType)
        {
            List<ItemObject> types = new List<ItemObject>();
            foreach (ItemObject type in showComType)
            {
                if (type.ParentType == categoryID)
                {
                    types.Add(type);
                }
            }
            return types;
        }

        /// <summary>
        /// Linear search that returns the first item with a matching id, or null when there is
        /// none.
        /// </summary>
        private ItemObject GetItemObject(int itemId, List<ItemObject> list)
        {
            foreach (ItemObject item in list)
            {
                if (item.ItemID == itemId)
                {
                    return item;
                }
            }
            return null;
        }

        private void LoadComTypes()
        {
            // Resolved against the application base directory, not the current working directory.
            string cfgPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME, COMTYPE_FILE_NAME);
            if (!File.Exists(cfgPath))
            {
                PmLog.Instance.Error(typeof(HoopsBaseViewModel), "配置文件不存在：" + cfgPath);
                return;
            }
            XmlTextReader reader = new XmlTextReader(cfgPath);
            // With a null resolver, the reader does not load external resources referenced from
            // the XML.
            reader.XmlResolver = null;
            try{
                while (reader.Read())
                {
                    string nodeName = reader.Name;
                    if (nodeName == "ComponentCategory")
                    {
                        // Convert.ToInt32 of a missing attribute, which is null, gives 0. A
                        // non-numeric value throws and ends the whole read in the catch below.
                        int categoryID = Convert.ToInt32(reader.GetAttribute("CategoryID"));
                        string categoryName = reader.GetAttribute("CategoryName");
                        int majorType = Convert.ToInt32(reader.GetAttribute("MajorType"));
                        _comCategorys.Add(new ItemObject
                        {
                            ItemID = categoryID,
                            ItemName = categoryName,
                            ParentType = majorType
                        });
                        // Reads only ComponentType elements under the current category. Each one
                        // is linked to that category through ParentType = categoryID.
                        if (reader.ReadToDescendant("ComponentType"))
                        {
                            do
                            {
                                int typeID = Convert.ToInt32(reader.GetAttribute("TypeID"));
                                string typeName = reader.GetAttribute("TypeName");
                                _comTypes.Add(new ItemObject
                                {
                                    ItemID = typeID,
                                    ItemName = typeName,
                                    ParentType = categoryID
                                });
                            } while (reader.ReadToNextSibling("ComponentType"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Entries parsed before the failure stay in the lists, so a bad file can leave a
                // partial tree.
                PmLog.Instance.Error(typeof(ComponentService), "读取配置文件失败：{0}", ex);
            }finally{
                // Closing in finally releases the file handle on both success and failure.
                reader.Close();
            }
        }
        #endregion

        /// <summary>
        /// Returns a power-of-ten offset based on the digit count of the largest id in
        /// BasementEnt_X. The result is never below 100000 and never above 1000000000.
        /// </summary>
        public int GetBasementEntIDScope(string modelDbFile)
        {
            DbHelper helper = this.GetDbHelper(modelDbFile);
            DaoBasementEntX dao = new DaoBasementEntX(helper);
            int maxEntId = 0;
            // If the table does not exist, the max id stays 0, giving the lower bound of 100000.
            if (helper.IsExist("BasementEnt_X"))
            {
                maxEntId = dao.GetMaxNum("id", "BasementEnt_X");
            }
            // The exponent is the digit count plus 3. For example, max id 523 has 3 digits, so the
            // offset is 10^6 = 1000000. Max id 0 gives 10^4 = 10000, which is raised to 100000
            // below.
            double offsetNum = Math.Pow(10.0, maxEntId.ToString().Length + 3);
            // Lower bound of 100000. Once the max id has 7 or more digits, 10^10 is past
            // int.MaxValue, so the offset is held at 10^9, the largest power of ten an int holds.
            if (offsetNum > 1000000000)
            {
                return 1000000000;
            }
            // Results between the bounds are exact powers of ten, so the cast to int loses
            // nothing.
            return offsetNum < 100000 ? 100000 : (int)offsetNum;
        }
    }
}

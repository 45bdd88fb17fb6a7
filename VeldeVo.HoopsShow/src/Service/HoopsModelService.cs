/*
 * Reads the component catalogue in Config/ComType.xml and opens a set of SQLite databases: the
 * model, the business (schedule), the extend and the slave database. It turns their contents into
 * ItemObject lists that callers read through the public Show* fields. The constructor parses the
 * XML into _comCategorys and _comTypes. InitDataBase must run next: it creates the model helper,
 * reads the app id, and decides whether the extend and slave files must be created or
 * preprocessed. InitOperData then fills the floor, work-segment, major, category and type lists.
 * Later queries go through Dao classes on whichever helper holds the needed tables; some attach
 * the model and extend files to one connection so a single query can span them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml;
using VeldeVo.TORMEZO.Data;
using System.Data;
using System.Data.Common;
using System.Linq;
using VeldeVo.Log;
using VeldeVo.TORMEZO.HoopsShow.Common;
using VeldeVo.TORMEZO.HoopsShow.Enums;
using System.Xml.Linq;

namespace VeldeVo.TORMEZO.HoopsShow.Service
{
    public class HoopsModelService
    {
        /// <summary>
        /// Helpers for the three databases. _modelDbHelper is set in InitDataBase.
        /// _businessDbHelper is set only when the business file exists. _extendDbHelper is set only
        /// inside that same branch, so every method that uses it depends on a business database
        /// being present.
        /// </summary>
        private DbHelper _modelDbHelper;
        private DbHelper _extendDbHelper;
        private DbHelper _businessDbHelper;

        /// <summary>
        /// Paths kept from InitDataBase. Later methods such as GetEntities and GetEntObjBaseAttrs
        /// reuse them to open or attach files.
        /// </summary>
        private string _modelDbPath;
        private string _extendDbPath;
        private string _businessDbPath;

        /// <summary>
        /// The file names resolve under AppDomain.BaseDirectory/Config. The same ComType.xml is
        /// parsed by InitComTypes, LoadComTypes and GetObjCategory. Template.db is copied to seed
        /// new extend and slave files.
        /// </summary>
        private static readonly string CONFIG_DIR_NAME = "Config";
        private static readonly string COMTYPE_FILE_NAME = "ComType.xml";
        private static readonly string TEMPLATEDB_FILE_NAME = "Template.db";

        /// <summary>
        /// Stays BIM5D until InitDataBase overwrites it with the value stored in the model
        /// database. InitOperData passes it to GetMajorType to pick which categories are listed.
        /// </summary>
        protected AppTypeDef _appId = AppTypeDef.BIM5D;
        protected int _curSubProjeSeq = 0;
        /// <summary>
        /// Filled once by the constructor from ComType.xml. Categories carry their major as
        /// ParentType, and types carry their category ID as ParentType. GetMajorType uses this
        /// two-level link to place each model type under a category and a major.
        /// </summary>
        protected List<ItemObject> _comCategorys = new List<ItemObject>();
        protected List<ItemObject> _comTypes = new List<ItemObject>();
        /// <summary>
        /// Public lists filled by InitOperData. ShowWorksegments and ShowFloors stay null until
        /// then, so GetShowFloors and GetShowWorkSegmentsByMajorType need InitOperData to have run
        /// first.
        /// </summary>
        public List<ItemObject> ShowMajors;
        public List<ItemObject> ShowComCategorys;
        public List<ItemObject> ShowComTypes;
        public List<ModelBasementEntX> ShowWorksegments;
        public List<ModelFloor> ShowFloors;
        // 云图构件分类统计
        public List<ModelPinInfo> CloudModelPins = new List<ModelPinInfo>();

        /// <summary>
        /// The catalogue is parsed before any database is opened, so GetMajorType can classify
        /// types as soon as InitOperData runs. If ComType.xml is missing, both catalogue lists stay
        /// empty.
        /// </summary>
        public HoopsModelService()
        {
            InitComTypes();
            ShowMajors = new List<ItemObject>();
            ShowComCategorys = new List<ItemObject>();
            ShowComTypes = new List<ItemObject>();

        }

        /// <summary>
        /// Each call builds a new helper for the given file through the System.Data.SQLite
        /// provider. Helpers are not cached, so two calls on the same path give separate objects.
        /// </summary>
        private DbHelper GetDbHelper(string modelDbFile)
        {

            string connectionStr = @"Data source=" + modelDbFile;
            return new DbHelper("System.Data.SQLite", connectionStr);
        }

        /// <summary>
        /// Builds the temporary type rows for GenSimEntExtInfo. Unlike InitComTypes, it keeps the
        /// default calculation item name and ID, and it tags each type with its category's
        /// MajorType attribute rather than the category ID.
        /// </summary>
        private List<ModelComponentTmpType> LoadComTypes()
        {
            List<ModelComponentTmpType> comTypes = new List<ModelComponentTmpType>();
            string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME,
                COMTYPE_FILE_NAME);
            // A missing config file gives an empty list rather than an exception. The temporary
            // type table is then created with no rows.
            if (!File.Exists(configFile))
            {
                return comTypes;
            }
            // 读取配置文件
            XmlTextReader reader = new XmlTextReader(configFile);
            try
            {
                // The reader walks every node. ReadToDescendant and ReadToNextSibling move the
                // cursor through the ComponentType children, and the outer Read continues after
                // them.
                while (reader.Read())
                {
                    string elementName = reader.Name;
                    // GetAttribute returns null on nodes without the attribute, and
                    // Convert.ToInt32(null) gives 0. For example, a ComponentCategory with
                    // MajorType="2" tags each of its types with MajorType 2.
                    int categoryId = Convert.ToInt32(reader.GetAttribute("MajorType"));
                    if (elementName == "ComponentCategory")
                    {
                        //  每一类构件
                        if (reader.ReadToDescendant("ComponentType"))
                        {
                            // 具体的构件类型节点
                            do
                            {
                                //读取每个构件类型节点
                                int comType = Convert.ToInt32(reader.GetAttribute("TypeID"));
                                string comName = reader.GetAttribute("TypeName");
                                string defaultCalcItemName = reader.GetAttribute("DefaultCalcItem");
                                string defaultCalcItem = reader.GetAttribute("DefaultCalcItemID");
                                comTypes.Add(new ModelComponentTmpType() { MajorType = categoryId, ComName = comName, ComType = comType, DefaultCalcItem = defaultCalcItemName, DefaultCalcItemID = defaultCalcItem });
                            } while (reader.ReadToNextSibling("ComponentType"));
                            //判断是否读下一个节点
                        }
                    }

                }
                // If parsing throws part way, the catch logs the error and returns the rows read
                // so far. The finally block closes the reader in both cases.
                return comTypes;//返回列表
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(HoopsModelService), "读取配置文件失败：{0}", ex);
                return comTypes;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// Fills the catalogue the rest of the class relies on. Each ComponentCategory becomes one
        /// _comCategorys entry whose ParentType is its MajorType. Each nested ComponentType becomes
        /// one _comTypes entry whose ParentType is the category's CategoryID.
        /// </summary>
        private void InitComTypes()
        {
            string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME,
                COMTYPE_FILE_NAME);
            if (!File.Exists(configFile))
            {
                return;
            }

            // 读取配置文件
            XmlTextReader reader = new XmlTextReader(configFile);
            try
            {
                while (reader.Read())
                {
                    string elementName = reader.Name;
                    if (elementName == "ComponentCategory")
                    {
                        //  每一类构件
                        int categoryId = Convert.ToInt32(reader.GetAttribute("CategoryID"));
                        string categoryName = reader.GetAttribute("CategoryName");
                        int parentType = Convert.ToInt32(reader.GetAttribute("MajorType"));
                        _comCategorys.Add(new ItemObject() { ItemID = categoryId, ItemName = categoryName, ParentType = parentType });
                        // ReadToDescendant returns false for a category with no ComponentType
                        // children, which leaves that category in the list with no types. The
                        // do/while loop then reads each sibling type in document order.
                        if (reader.ReadToDescendant("ComponentType"))
                        {
                            // 具体的构件类型节点
                            do
                            {
                                //读取每个构件类型节点
                                int comType = Convert.ToInt32(reader.GetAttribute("TypeID"));
                                string comName = reader.GetAttribute("TypeName");
                                // Duplicate TypeIDs under different categories are all kept. Later
                                // lookups through GetItemObject return the first one in file
                                // order.
                                _comTypes.Add(new ItemObject() { ItemID = comType, ItemName = comName, ParentType = categoryId });
                            }
                            while (reader.ReadToNextSibling("ComponentType")); //判断是否读下一个节点
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(HoopsModelService), "读取配置文件失败：{0}", ex);
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// 构件.楼层高亮
        /// </summary>
        /// <param name="handles">构件.检查Key</param>
        /// <param name="floorShowid">楼层</param>
        public List<string> GetComEntHighLight(List<string> handles, int floorShowid)
        {
            List<string> handlers = null;
            try
            {
                // A null return means either that InitDataBase has not set the model helper or
                // that a query threw. Callers must handle null rather than an empty list.
                if (_modelDbHelper == null) return null;
                //根据【楼层显示顺序】查询当前楼层ID
                DaoFloor daoFloor = new DaoFloor(_modelDbHelper);
                int floorid = daoFloor.GetFloorIDByShowID(floorShowid);

                DaoSimFloorX dao = new DaoSimFloorX(_modelDbHelper);
                 // The returned list is whatever DaoSimFloorX gives for the passed handles.
                 handlers= dao.GeObjIDsByHanldes(handles);
            }
            catch (Exception ex)
            {
                 
            }

            return handlers;
            
        }


        /// <summary>
        /// Fills the three caller-supplied lists. showComType gets one entry per type,
        /// showComCategory one entry per category keyed to a major, and showMajor the distinct
        /// majors found. Types come either from the catalogue filtered by app or from the model
        /// database. Entries are added only when their ID is not already present. showMajor is
        /// appended to, not cleared, so InitOperData clears it first.
        /// </summary>
        public void GetMajorType(AppTypeDef app,string modelDbFile,
            List<ItemObject> showMajor, List<ItemObject> showComCategory, List<ItemObject> showComType,bool containAll,bool containGanjin, List<ItemObject> comTypes = null)
        {
            // The helper opened here is used only when the app is not one of the three
            // catalogue-driven apps and no comTypes list is passed.
            DbHelper modelDbHelper = GetDbHelper(modelDbFile);
            List<ItemObject> majors = new List<ItemObject>();
            // 查询构件存在哪些专业，大类
            DaoComponents component = new DaoComponents(modelDbHelper);

            // 查询模型所有的构件小类
            List<ItemObject> allComTypeList = new List<ItemObject>();
            // For the planning, scaffold and template apps, the type set comes from the config
            // catalogue rather than the model. Each app takes every type whose category's major is
            // in its allowed set, for example Civil and Template for BIM_Template.
            if (app == AppTypeDef.BIM_Planning)
            {
                // 施工策划
                _comCategorys.ForEach(cc => {
                    if (cc.ParentType == (int)MajorType.Civil ||
                        cc.ParentType == (int)MajorType.Scaffold ||
                        cc.ParentType == (int)MajorType.Planning)
                    {
                        _comTypes.ForEach(ct => { if (ct.ParentType == cc.ItemID) allComTypeList.Add(ct); });
                    }
                });
            }
            else if (app == AppTypeDef.BIM_Scaffold)
            {
                // 脚手架
                _comCategorys.ForEach(cc =>
                {
                    if (cc.ParentType == (int)MajorType.Civil ||
                        cc.ParentType == (int)MajorType.Scaffold
                        )
                    {
                        _comTypes.ForEach(ct => { if (ct.ParentType == cc.ItemID) allComTypeList.Add(ct); });
                    }
                });
            }
            else if (app == AppTypeDef.BIM_Template)
            {
                // 模板
                _comCategorys.ForEach(cc =>
                {
                    if (cc.ParentType == (int)MajorType.Civil ||
                        cc.ParentType == (int)MajorType.Template
                        )
                    {
                        _comTypes.ForEach(ct => { if (ct.ParentType == cc.ItemID) allComTypeList.Add(ct); });
                    }
                });
            }
            else
            {
                // A caller-supplied comTypes list replaces the database query. Only ItemID and
                // ItemName are copied, so the classification below still comes from the catalogue.
                if(comTypes != null)
                {
                    comTypes.ForEach(comp => {
                        allComTypeList.Add(new ItemObject { ItemID = comp.ItemID, ItemName = comp.ItemName });
                    });
                }
                else
                {
                    List<ModelComponents> comtypes = component.GetAllComType();
                    comtypes.ForEach(comp => {
                        allComTypeList.Add(new ItemObject { ItemID = comp.ComType, ItemName = comp.ComName });
                    });
                }
                
            }
            // 构件小类去重。根据专业大类和构件类型进行分类
            int otherItemcounter = 0;
            // Each candidate type is classified in one of three ways. It can be skipped, added
            // under its catalogue category and major, or added to the "其它" bucket when the
            // catalogue does not know it.
            foreach (var item in allComTypeList)
            {
                bool isMajor = false;
                // A type whose ID equals any MajorType value is skipped. Those IDs are reserved
                // for the major rows themselves.
                foreach (MajorType majorType in Enum.GetValues(typeof(MajorType)))
                {
                    if ((int)majorType == item.ItemID)
                    {
                        isMajor = true;
                        break;
                    }
                }
                if (isMajor)
                {
                    continue;
                }
                // With containGanjin false, IDs 109 and 110 are dropped before any lookup, so they
                // appear in no list.
                if (!containGanjin)
                {//根据标记，是否包含钢结构
                    if (item.ItemID == 109 || item.ItemID == 110 )
                    {//根据ID判断，过滤掉钢结构构件类型
                        continue;
                    }
                }
                // The type is looked up in _comTypes, and its category is then found through its
                // ParentType. If the catalogue has duplicate IDs, the first match wins.
                ItemObject comType = GetItemObject(item.ItemID, _comTypes);
                ItemObject comCategory = null;
                if (comType != null)
                {
                    comCategory = GetItemObject(comType.ParentType, _comCategorys);
                    // The Count check is redundant with Exists, since Exists on an empty list is
                    // false. Only the ID check decides whether a type is added.
                    if (showComType.Count <= 0 || !showComType.Exists(obj => obj.ItemID == comType.ItemID))
                    {
                        showComType.Add(new ItemObject()
                        {
                            ItemID = comType.ItemID,
                            ItemName = comType.ItemName,
                            Checked = true,
                            ParentType = comType.ParentType
                        });
                    }
                }
                else
                {
                    // The two work-segment entity IDs are skipped only when they are not in the
                    // catalogue. Work segments are listed separately through
                    // GetShowWorkSegmentsByMajorType.
                    if(item.ItemID == HoopsHelper.NotPartitionEntID 
                        || item.ItemID == HoopsHelper.BasementEntID)
                    {//根据ID判断，过滤掉工作面类型
                        continue;
                    }
                    if (showComType.Count <= 0 || !showComType.Exists(obj => obj.ItemID == item.ItemID))
                    {
                        // An unknown type gets its ID in the label, for example "墙体(501)". Its
                        // ParentType is -9999, the ID of the "其它" category added just below, which
                        // links it into that bucket.
                        showComType.Add(new ItemObject()
                        {
                            ItemID = item.ItemID,
                            ItemName = $"{item.ItemName}({item.ItemID})",
                            Checked = true,
                            ParentType = -9999
                        });
                    }
                    // 9999999 is the ID of the "其它" major, and -9999 is the ID of the category
                    // beneath it. Both are added at most once. The major increments
                    // otherItemcounter like any other major.
                    ItemObject other = GetItemObject(9999999, majors);
                    if (other == null)
                    {
                        majors.Add(new ItemObject() { ItemID = 9999999, ItemName = "其它", ParentType = -1 });
                        otherItemcounter++;
                    }

                    ItemObject otherComCategory = GetItemObject(-9999, showComCategory);
                    if (otherComCategory == null)
                    {
                        showComCategory.Add(new ItemObject()
                        {
                            ItemID = -9999,
                            ItemName = "其它",
                            ParentType = 9999999
                        });
                    }
                    continue;
                }
                // The category can be null when a type's ParentType points to no category, for
                // example a type read with CategoryID 0. Such a type still appears in showComType,
                // but no category or major is added for it.
                if (comCategory != null)
                {
                    int parent = comCategory.ParentType;
                    // When steel types are included, Structure categories are regrouped under
                    // Civil, so no separate Structure major appears.
                    if (containGanjin)
                    {
                        // 如果包含了钢结构大类，则需要将将构件大类的父类型修改为原土建大类的类型
                        parent = parent == (int)MajorType.Structure ? (int)MajorType.Civil : parent;
                    }
                    ItemObject major = GetItemObject(parent, majors);
                    if (major == null)
                    {
                        // A major row is added only for Civil, Installation, Scaffold, Template
                        // and Planning. A category under any other major still goes into
                        // showComCategory, but it has no major row and it does not raise
                        // otherItemcounter.
                        switch (parent)
                        {
                            case (int)MajorType.Civil:
                                {
                                    majors.Add(new ItemObject() { ItemID = (int)MajorType.Civil, ItemName = "土建", ParentType = -1 });
                                    otherItemcounter++;
                                    break;
                                }
                            case (int)MajorType.Installation:
                                {
                                    majors.Add(new ItemObject() { ItemID = (int)MajorType.Installation, ItemName = "安装", ParentType = -1 });
                                    otherItemcounter++;
                                    break;
                                }
                            case (int)MajorType.Scaffold:
                                {
                                    majors.Add(new ItemObject() { ItemID = (int)MajorType.Scaffold, ItemName = "脚手架", ParentType = -1 });
                                    otherItemcounter++;
                                    break;
                                }
                            case (int)MajorType.Template:
                                {
                                    majors.Add(new ItemObject() { ItemID = (int)MajorType.Template, ItemName = "模板", ParentType = -1 });
                                    otherItemcounter++;
                                    break;
                                }
                            case (int)MajorType.Planning:
                                {
                                    majors.Add(new ItemObject() { ItemID = (int)MajorType.Planning, ItemName = "策划", ParentType = -1 });
                                    otherItemcounter++;
                                    break;
                                }
                            default:
                                break;
                        }
                    }

                    // Categories are de-duplicated by ID. The ParentType recorded is the possibly
                    // regrouped major, and GetComponentType filters on that value.
                    ItemObject cate = GetItemObject(comCategory.ItemID, showComCategory);
                    if (cate == null)
                    {
                        showComCategory.Add(new ItemObject()
                        {
                            ItemID = comCategory.ItemID,
                            ItemName = comCategory.ItemName,
                            ParentType = parent
                        });
                    }
                }
            }
            // otherItemcounter counts distinct majors added, because each is added only once. For
            // example, types under Civil and Installation give 2, so "全部" is inserted. A model
            // with only Civil types gives 1, and there is no "全部" row.
            if (containAll && otherItemcounter > 1) {
            //在最上层添加“全部”显示
                majors.Insert(0, new ItemObject() { ItemID = (int)MajorType.All, ItemName = "全部", ParentType = -1 });
            }
            // Sort with no comparer uses ItemObject's own default ordering. This runs after "全部"
            // is inserted at index 0, so its final position depends on that ordering.
            majors.Sort();
            majors.ForEach(item => { showMajor.Add(item); });
            showComCategory.Sort();
            showComType.Sort();
        }


        /// <summary>
        /// Linear search that returns the first item with the ID, or null. Callers use a null
        /// result to mean "not yet added".
        /// </summary>
        private ItemObject GetItemObject(int itemId, List<ItemObject> list)
        {
            foreach (var item in list)
            {
                if (item.ItemID == itemId) { return item; }
            }
            return null;
        }

        /// <summary>
        /// The clear runs before the insert, so pins matching updateMode are replaced rather than
        /// duplicated. Needs _extendDbHelper, which exists only when a business database was found.
        /// </summary>
        internal void SaveModelPins(List<ModelPinInfo> modelPins,int updateMode)
        {
            DaoModelPin daoModelPin = new DaoModelPin(_extendDbHelper);
            daoModelPin.ClearModelin(updateMode);
            daoModelPin.AddModelPins(modelPins);
        }

       
        public List<ModelPinInfo> GetModelPins()
        {
            DaoModelPin daoModelPin = new DaoModelPin(_extendDbHelper);
            return daoModelPin.GetModelPins();
        }

        /// <summary>
        /// Also caches the result in CloudModelPins, so the field reflects the most recent call.
        /// </summary>
        public List<ModelPinInfo> GetCloudModelPins()
        {
            DaoModelPin daoModelPin = new DaoModelPin(_extendDbHelper);
            CloudModelPins = daoModelPin.GetCloudModelPins();
            return CloudModelPins;
        }

        public DataTable GetModelPinStatis()
        {
            DaoModelPin daoModelPin = new DaoModelPin(_extendDbHelper);
            return daoModelPin.GetModelPinStatis();
        }

        /// <summary>
        /// Runs in a set order. It stores the paths and opens the model helper. It reads the app
        /// id. A loadType of 2 deletes the slave and extend files. It decides from the business
        /// file whether to open or rebuild the extend database. Finally it decides from loadType
        /// and the slave file whether preprocessing is needed. The two ref flags report these
        /// decisions to the caller.
        /// </summary>
        public void InitDataBase(int curSubProjectSeq, int _loadType, string modelDbPath, string businessDbPath, string extendDbPath, string slaveDbPath, ref bool isNeedPreProcess, ref bool isNeedProcessWorksegment)
        {

            _modelDbPath = modelDbPath;
            _extendDbPath = extendDbPath;
            _businessDbPath = businessDbPath;
            _curSubProjeSeq = curSubProjectSeq;
            _modelDbHelper = GetDbHelper(modelDbPath);


            #region 【1】初始化应用ID
            // ReadAppId returns 0 for a missing or out-of-range value, and 0 is cast to AppTypeDef
            // as is.
            int appid = 0;
            appid = ReadAppId(_modelDbHelper);
            _appId = (AppTypeDef)appid;

            #endregion

            #region 【2】根据打开模式，判断是否需要删除数据库文件
            // Deleting the extend file here means step 3 regenerates it whenever a business
            // database exists. Deleting the slave file makes the preprocessing step copy a fresh
            // template.
            switch (_loadType)
            {
                case 2:
                    // 删除从库和附属库
                    if (File.Exists(slaveDbPath))
                    {
                        File.Delete(slaveDbPath);
                    }
                    if (File.Exists(extendDbPath))
                    {
                        File.Delete(extendDbPath);
                    }
                    break;
                default:
                    break;
            }
            #endregion


            #region【3】检查附属库和从库是否需要生成
            // Without a business database, work segments are not processed and _extendDbHelper
            // stays null.
            if (string.IsNullOrEmpty(businessDbPath) || !File.Exists(businessDbPath))
            {
                //附属库中的楼层序号在主库楼层表中无法查询到；无法生成工作面，无法通过包含查询查询工作面中包含的实体
                //如果工作面数据库生成了，通过工作面数据能够获取楼层ID；如果没有生成，附属库生成时，则无法
                //直截了当得到楼层ID字段值写入到附属库中。所以要判断工作面是否
                isNeedProcessWorksegment = false;
            }
            if (!string.IsNullOrEmpty(businessDbPath) && File.Exists(businessDbPath))  //施工进度数据存在（施工模拟库）
            {
                _businessDbHelper = GetDbHelper(businessDbPath);
                // The extend file is built only when its path is non-empty and the file is
                // missing. CreateExtendDb uses _businessDbHelper, which is why that helper is
                // assigned on the line before.
                if (!string.IsNullOrEmpty(extendDbPath) && !File.Exists(extendDbPath))
                {
                    // 附属数据不存在时候重新生成，【由于附属数据中有临时显示表，为了避免查询导致锁死，重启生成附属数据，从而删除临时表】
                    CreateExtendDb(_curSubProjeSeq, modelDbPath, extendDbPath);
                }
                else if (File.Exists(extendDbPath))
                {
                    _extendDbHelper = GetDbHelper(extendDbPath);
                }
                isNeedProcessWorksegment = true;
            }

            // The checks run in order and the first match wins. A loadType above 2 turns
            // preprocessing off. A missing slave path turns it on. A missing slave file is seeded
            // from the template and turns it on. An existing slave file defers to
            // CheckNeedPreProcess.
            if (_loadType > 2)
            {
                // 5D施工模拟共用主库，不需要预处理
                isNeedPreProcess = false;
            }
            else if (string.IsNullOrEmpty(slaveDbPath))
            {
                //只读模式//没有配置从库
                isNeedPreProcess = true;
            }
            else if (!string.IsNullOrEmpty(slaveDbPath) && !File.Exists(slaveDbPath))//配置了从库但是文件不存在
            {
                // Copies Template.db to the slave path. No tables are created here, so
                // preprocessing is then requested to fill it.
                CreateSlaveDb(slaveDbPath);
                isNeedPreProcess = true;
            }
            else if (!string.IsNullOrEmpty(slaveDbPath) && File.Exists(slaveDbPath))
            {
                // 配置了从库，并且文件存在
                // 1、检查是否需要预处理
                // 2、如果需要则生成从库
                isNeedPreProcess = CheckNeedPreProcess(slaveDbPath, _modelDbPath); ;
            }
            #endregion
        }

        /// <summary>
        /// Must follow InitDataBase, because it queries through _modelDbHelper and classifies by
        /// the stored _appId. It passes containAll true and containGanjin false, so a "全部" row can
        /// appear and the two steel IDs are filtered out.
        /// </summary>
        public void InitOperData(string modelDbPath)
        {
            ShowFloors = GetFloors();
            ShowWorksegments = GetWorkSegments();

            // The lists are cleared first because GetMajorType appends to them, so a repeated call
            // would otherwise duplicate entries.
            ShowComCategorys.Clear();
            ShowMajors.Clear();
            ShowComTypes.Clear();
            GetMajorType(_appId, modelDbPath, ShowMajors, ShowComCategorys, ShowComTypes,true, false);
        }

        /// <summary>
        /// 根据构件大类
        /// </summary>
        /// <param name="marjorType"></param>
        /// <returns></returns>
        public List<ItemObject> GetComponentType(MajorType marjorType, List<ItemObject> showMajor, List<ItemObject> showComCategory, List<ItemObject> showComType)
        {
            // The set of majors to include is either every row in showMajor whose ItemID is not 0
            // (for All) or just the requested major.
            List<int> majorIds = new List<int>();
            switch (marjorType)
            {
                case MajorType.All:
                    {
                        foreach (var item in showMajor)
                        {
                            if (item.ItemID != 0)
                            {
                                majorIds.Add(item.ItemID);
                            }
                        }
                        break;
                    }
                default:
                    {
                        majorIds.Add((int)marjorType);
                        break;
                    }
            }

            // 根据专业分类加载构件大类
            List<ItemObject> comCategoryList = new List<ItemObject>();
            // Builds one flat list where each category is followed by its types. Each type carries
            // ParentType equal to the category ID, which gives callers a two-level tree.
            foreach (var item in showComCategory)
            {
                if (!majorIds.Contains(item.ParentType)) continue;
                // 添加构件大类
                comCategoryList.Add(
                    new ItemObject() { ItemID = item.ItemID, ItemName = item.ItemName, ParentType = item.ParentType, Checked = true });
                // 添加对应的构件小类
                List<ItemObject> tempComTypes = GetComTypeByCategory(item.ItemID, showComType);
                foreach (var kk in tempComTypes)
                {
                    // A type already present is skipped. The check compares against every entry in
                    // the list, categories included. For example, a type listed under two
                    // categories appears only under the first one reached.
                    if (comCategoryList.Exists(obj => obj.ItemID == kk.ItemID)) continue;//构件不同大类中也有多个相同的小类
                    comCategoryList.Add(new ItemObject() { ItemID = kk.ItemID, ItemName = kk.ItemName, ParentType = item.ItemID, Checked = true });
                }
            }
            return comCategoryList.ToList();
        }

        /// <summary>
        /// Linear filter over showComType by ParentType. Types that GetMajorType placed in the "其它"
        /// bucket are matched with categoryID -9999.
        /// </summary>
        private List<ItemObject> GetComTypeByCategory(int categoryID, List<ItemObject> showComType)
        {
            List<ItemObject> tempComTypes = new List<ItemObject>();
            foreach (var item in showComType)
            {
                if (item.ParentType == categoryID)
                {
                    tempComTypes.Add(item);
                }
            }
            return tempComTypes;
        }

        /// <summary>
        /// 按构件大类获取构件类型
        /// </summary>
        /// <param name="marjorType"></param>
        /// <returns></returns>
        public List<ItemObject> GetShowComTypesByMajorType(MajorType marjorType)
        {
            // Uses the lists filled by InitOperData, so the result reflects the last load.
            return GetComponentType(marjorType, ShowMajors, ShowComCategorys, ShowComTypes);
        }

        /// <summary>
        /// 按构件大类获取工作面信息
        /// </summary>
        /// <param name="marjorType"></param>
        /// <returns></returns>
        public List<ItemObject> GetShowWorkSegmentsByMajorType(MajorType marjorType)
        {
            // Builds a tree of major rows (ParentType 0) and work-segment rows beneath them. Only
            // the two work-segment entity types are used: NotPartitionEntID goes under Civil and
            // BasementEntID goes under Installation. Any other MajorType returns an empty list.
            List<ItemObject> majors = new List<ItemObject>();
            switch (marjorType)
            {
                case MajorType.All:
                    {
                        //全部 专业下直接增加土建和安装两个专业
                        majors.Add(new ItemObject() { ItemID = (int)MajorType.Civil, ItemName = "土建", ParentType = 0, Checked = true });
                        majors.Add(new ItemObject() { ItemID = (int)MajorType.Installation, ItemName = "安装", ParentType = 0, Checked = true });
                        // Work-segment rows get sequential IDs starting at 4, numbered in
                        // ShowWorksegments order. For example, three matching segments get IDs 4,
                        // 5 and 6. These IDs are local to this list, not database IDs.
                        int id = 3;
                        ShowWorksegments.ForEach(item =>
                        {
                            ItemObject itemObj = new ItemObject();
                            switch (item.ComType)
                            {
                                case HoopsHelper.NotPartitionEntID:
                                    itemObj.ItemName = item.ComName; itemObj.ItemID = ++id; itemObj.ParentType = (int)MajorType.Civil; itemObj.Checked = true;
                                    break;
                                case HoopsHelper.BasementEntID:
                                    itemObj.ItemName = item.ComName; itemObj.ItemID = ++id; itemObj.ParentType = (int)MajorType.Installation; itemObj.Checked = true;
                                    break;
                                default:
                                    // Returning inside the ForEach lambda skips only the current
                                    // segment, so other entity types are left out without stopping
                                    // the loop.
                                    return;
                            }
                            majors.Add(itemObj);
                        });
                        break;
                    }
                case MajorType.Civil:
                    {
                        //土建
                        majors.Add(new ItemObject() { ItemID = (int)MajorType.Civil, ItemName = "土建", ParentType = 0, Checked = true });
                        int id = 3;
                        ShowWorksegments.ForEach(item =>
                        {
                            ItemObject itemObj = new ItemObject();
                            switch (item.ComType)
                            {
                                case HoopsHelper.NotPartitionEntID:
                                    itemObj.ItemName = item.ComName; itemObj.ItemID = ++id; itemObj.ParentType = (int)MajorType.Civil; itemObj.Checked = true;
                                    majors.Add(itemObj);
                                    break;
                            }
                        });
                        break;
                    }
                case MajorType.Installation:
                    {
                        //安装
                        majors.Add(new ItemObject() { ItemID = (int)MajorType.Installation, ItemName = "安装", ParentType = 0, Checked = true });
                        int id = 3;
                        ShowWorksegments.ForEach(item =>
                        {
                            ItemObject itemObj = new ItemObject();
                            switch (item.ComType)
                            {
                                case HoopsHelper.BasementEntID:
                                    itemObj.ItemName = item.ComName; itemObj.ItemID = ++id; itemObj.ParentType = (int)MajorType.Installation; itemObj.Checked = true;
                                    majors.Add(itemObj);
                                    break;
                                default:
                                    break;
                            }
                        });
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return majors;
        }

        /// <summary>
        /// 显示楼层数据
        /// </summary>
        /// <returns></returns>
        public List<ItemObject> GetShowFloors()
        {
            // Every floor is returned checked. Tag keeps the ModelFloor so callers can reach
            // fields beyond the ID and name.
            return ShowFloors.Select(item => new ItemObject()
            {
                Checked = true,
                ItemID = item.ID,
                ItemName = item.LCMC,
                ParentType = -1,
                Tag = item
            }).ToList();
        }

        protected List<ModelFloor> GetFloors()
        {
            // Uses the model database, unlike GetFloorID, which reads floors through the business
            // helper.
            DaoFloor dao = new DaoFloor(_modelDbHelper);
            return dao.GetShowFloors();
        }

        public List<ModelBasementEntX> GetWorkSegments()
        {
            DaoBasementEntX dao = new DaoBasementEntX(_modelDbHelper);
            // A model without the BasementEnt_X table yields an empty list rather than a query
            // error.
            if (_modelDbHelper.IsExist("BasementEnt_X"))
            {
                return dao.GetBasementEntXList();
            } else
            {
                return new List<ModelBasementEntX>();
            }
        }

        /// <summary>
        /// Same table guard as the overload above; the filtering itself is done by the Dao.
        /// </summary>
        public List<ModelBasementEntX> GetWorkSegments(List<int> floorIDs, Dictionary<int, List<string>> worksegs)
        {
            DaoBasementEntX dao = new DaoBasementEntX(_modelDbHelper);
            if (_modelDbHelper.IsExist("BasementEnt_X"))
            {
                return dao.GetBasementEntXList(floorIDs, worksegs);
            }
            else
            {
                return new List<ModelBasementEntX>();
            }
        }

        /// <summary>
        /// 根据条件查询工作面，并获取工作面ID
        /// </summary>
        /// <param name="floorIDs"></param>
        /// <param name="worksegs"></param>
        /// <returns></returns>
        public List<int> GetWorkSegmentIDs(List<int> floorIDs, Dictionary<int, List<string>> worksegs)
        {
            // Returns the entity IDs of the matching segments. This depends on the same table
            // guard, so a model without the table gives an empty list.
            List<ModelBasementEntX> list = GetWorkSegments(floorIDs, worksegs);
            return list.Select(item => item.ID).ToList();
        }

        /// <summary>
        /// 获取施工进度开始
        /// </summary>
        public Tuple<DateTime, DateTime> GetDateRange(int type=1)
        {
            // Reads from the extend database, so it needs the business-database branch of
            // InitDataBase to have run.
            DaoSimEntExtInfo dao = new DaoSimEntExtInfo(_extendDbHelper);
            return dao.GetDateRange(type);
        }

        /// <summary>
        /// Opens one business connection and attaches the model and extend files to it, so the
        /// Dao's update can span all three. The update runs when vercache is empty or differs from
        /// the stored cacheVer value. For example, with "3" stored, passing "3" skips the update
        /// and passing "4" stores "4" and runs it.
        /// </summary>
        public void UpdateEntDate(int curSubProjectSeq, string modelDbPath, string extendDbPath,string vercache)
        {

            using (var conn = _businessDbHelper.CreateConnection())
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                // The Dao is bound to the connection opened here, so its statements see the
                // attached databases.
                DaoSimEntExtInfo daoSimEntExtInfo = new DaoSimEntExtInfo(_businessDbHelper);
                daoSimEntExtInfo.DbConnection = conn;
                    //创建需要关联的数据库
                _businessDbHelper.AttachDatabase(conn, modelDbPath, "model");
                _businessDbHelper.AttachDatabase(conn, extendDbPath, "extend");

                //处理附属的工作面信息（解决方式：将主库和附属库绑定处理统一处理就行了。将子工程中的信息更新到XExtent库中。以实体为单位）    
                //只有施工模拟导入进度数据，而且工作面有更新时，才需要执行更新
                //新建DaoExtParams操作附属数据库中的参数配置库

                DaoExtParams dao = new DaoExtParams(_extendDbHelper);
                // The new version is written before the update runs. If the update then throws,
                // the next call with the same vercache is skipped. An empty vercache never matches
                // the check and runs every time.
                if ( string.IsNullOrEmpty(vercache) || dao.GetParamValue("cacheVer") != vercache)
                {
                    //参数起到防止重复执行的标记缓存的作用
                    dao.SetParamValue("cacheVer", vercache);
                    //【1】更新计划起止时间（包括工作面的）
                    daoSimEntExtInfo.UpdateEntDate(curSubProjectSeq);
                }

            }


        }

        #region 附属数据库内复

        /// <summary>
        /// 创建附属数据库
        /// </summary>
        /// <param name="subProjectSeq"></param>
        /// <param name="modelDbPath"></param>
        /// <param name="extendDbPath"></param>
        private void CreateExtendDb(int subProjectSeq, string modelDbPath, string extendDbPath)
        {
            // 在工作目录创建数据模板库的副本
            string templateDB = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME,
                TEMPLATEDB_FILE_NAME);
            // File.Copy without overwrite throws if the target exists. InitDataBase calls this
            // only after finding the extend file missing.
            File.Copy(templateDB, extendDbPath);

            //【1】创建新的附属数据库
            CreateExtendTable(extendDbPath);
            //【2】生成附属数据库的数据
            GenSimEntExtInfo(subProjectSeq, modelDbPath, extendDbPath);
        }

        /// <summary>
        /// 创建附属数据库的相关表
        /// </summary>
        /// <param name="extendPath"></param>
        private void CreateExtendTable(string extendPath)
        {
            // Sets _extendDbHelper as a side effect, and the rest of the class then uses it for
            // pins, params and entity info. The tables must exist before GenSimEntExtInfo fills
            // them.
            _extendDbHelper = GetDbHelper(extendPath);
            //创建附属库的sqlite数据表

            DaoSimEntExtInfo dao = new DaoSimEntExtInfo(_extendDbHelper);
            dao.CreateSimEntExtInfoTable();

            DaoModelPin daoModelPin = new DaoModelPin(_extendDbHelper);
            daoModelPin.CreateModelPinTable();

            DaoExtParams daoParams = new DaoExtParams(_extendDbHelper);
            daoParams.CreateSimExtParamsTable();
        }


        #endregion
        /// <summary>
        /// Copies the template with no further setup. The slave's tables are created later through
        /// GenShowEntTableSlave.
        /// </summary>
        private void CreateSlaveDb(string slaveDbPath)
        {
            string templateDB = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME,
                TEMPLATEDB_FILE_NAME);
            File.Copy(templateDB, slaveDbPath);
        }

        /// <summary>
        ///  检查当前模型是否需要进行预处理（生成从库）
        /// </summary>
        /// <param name="slaveDbPath">从库路径</param>
        /// <param name="modelDbPath">模型库路径</param>
        /// <returns></returns>
        private bool CheckNeedPreProcess(string slaveDbPath, string modelDbPath)
        {
            // Preprocessing is needed only when the slave's show-entity count is 0 and the model's
            // is not. An empty model never triggers it, and neither does an already filled slave.
            DaoSimFloorEntSlave slaveDao = new DaoSimFloorEntSlave(GetDbHelper(slaveDbPath));
            Daoshowenttable modelDao = new Daoshowenttable(GetDbHelper(modelDbPath));

            // 判断条件：
            // 1、从库中的记录为0
            // 2、模型库中的记录不为0
            return slaveDao.GetShowEntTableCount() == 0 && modelDao.GetShowEntTableCount() != 0;
        }

        #region 处理附属工作面数据
        /// <summary>
        /// 根据子工程标记，生成附属数据库【主库+附属库】
        /// </summary>
        /// <param name="subProjSeq"></param>
        private void GenSimEntExtInfo(int subProjSeq, string modelPath, string extendPath)
        {
            // Runs on a business connection with the model and extend files attached. It creates a
            // temporary table of catalogue types, then generates work-segment entity rows, then
            // completes the rows for entities outside work segments. The steps must run in this
            // order because later steps read what earlier ones wrote.
            using (var conn = _businessDbHelper.CreateConnection())
            {


                try
                {
                    if (conn.State != ConnectionState.Open)
                        conn.Open();

                    DaoSimEntExtInfo dao = new DaoSimEntExtInfo(_businessDbHelper);
                    dao.DbConnection = conn;
                    //创建需要关联的数据库
                    _businessDbHelper.AttachDatabase(conn, modelPath, "model");
                    _businessDbHelper.AttachDatabase(conn, extendPath, "extend");


                    //1、将配置文件中的模型构件类型生成临时表（创建附属库临时表）
                    List<ModelComponentTmpType> list = LoadComTypes();
                    // LoadComTypes re-reads ComType.xml here so that the default calculation
                    // items, which the constructor does not keep, reach the temporary table.
                    dao.CreateCompnonentTmpTable(list);

                    //2、SimEntExtInfo  //生成每栋楼每个工作面每个楼层中的已经安装构件实体  
                    dao.GenSimEntExtInfoWorkSegData(subProjSeq);


                    //3、首先从工作面数据中得到所有未创建工作面数据、独立楼层的构件实体信息 ，和施工进度工程无关，数据工程脱离附属
                    dao.CompleSimEntExtInfo(subProjSeq);

                }
                catch (Exception)
                {
                    // The connection is closed before the exception is rethrown. The using block
                    // would dispose it anyway, so the caller still sees the original exception.
                    conn.Close();
                    throw;
                }

            }
        }

        private void CreateModelPinTable()
        {
        }

        /// <summary>
        /// 客户端[从库]独立显示数据加载显示，直接从工作面数据中拷贝数据到从库PMSimFloorEnt从库中
        /// </summary>
        /// <param name="slaveDbPath"></param>
        public void GenShowEntTableSlave(string slaveDbPath)
        {
            // Creates the show-entity table in the slave file, which CreateSlaveDb seeded only
            // from the template.
            DbHelper dbSlave = GetDbHelper(slaveDbPath);
            DaoSimFloorEntSlave daoShowEnt = new DaoSimFloorEntSlave(dbSlave);
            daoShowEnt.CreateShowEntTable();
        }


        /// <summary>
        /// Returns the AppID parameter from the ProjectCode table when it parses as an integer from
        /// 1 to 9. A missing table, a missing row or a non-numeric value gives 0. For example, "12"
        /// gives 0 and "3" gives 3. Exceptions are swallowed, and the result is then 0.
        /// </summary>
        public int ReadAppId(DbHelper modelDbHelper)
        {
            int appid = 0;
            try
            {
                if (modelDbHelper.IsExist("ProjectCode"))
                {
                    DaoProjectCode dao = new DaoProjectCode(modelDbHelper);
                    ModelProjectCode code = dao.GetByParmName("AppID");
                    if (code != null)
                    {
                        // With a missing row, appid stays at its initial 0. With an out-of-range
                        // value, the method returns 0 early instead of the parsed number.
                        if (!int.TryParse(code.ParmValue, out appid) || appid < 1 || appid > 9)
                        {
                            return 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return appid;
        }


        /// <summary>
        /// Same lookup pattern as ReadAppId for the DefVersion parameter. A missing table, missing
        /// row, unparsable text or any exception gives 0.0.
        /// </summary>
        private double GetFileVer(DbHelper modelDbHelper)
        {
            double filever = 0.0;

            try
            {
                if (modelDbHelper.IsExist("ProjectCode"))
                {
                    DaoProjectCode dao = new DaoProjectCode(modelDbHelper);
                    ModelProjectCode code = dao.GetByParmName("DefVersion");
                    if (code != null)
                    {
                        if (!double.TryParse(code.ParmValue, out filever))
                        {
                            return 0.0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return filever;
        }


        /// <summary>
        /// 得到主库中最大的实体ID
        /// </summary>
        /// <returns></returns>
        public int GetBasementEntIDScope()
        {
            // Computes an ID base from the largest id in BasementEnt_X: 10 to the power of (digit
            // count + 4), clamped to between 10,000,000 and 1,000,000,000. For example, a maximum
            // of 123 gives 10^7 = 10,000,000, and 12345 gives 10^9. A table of 999999 gives 10^10,
            // which is clamped to 10^9. A missing table counts as 0, which gives 10^5 and is
            // raised to 10,000,000.
            DaoBasementEntX dao = new DaoBasementEntX(_modelDbHelper);
            int maximum = 0;
            if (_modelDbHelper.IsExist("BasementEnt_X"))
            {
                maximum = dao.GetMaxNum("id", "BasementEnt_X");
            }

            // Math.Pow returns a double, so the value is compared before the int cast. The largest
            // unclamped result, 10^9, still fits in an int.
            double result = Math.Pow(10, maximum.ToString().Length + 4);
            //大于1000万的ID基数
            if (result > 1000000000)
            {
                return 1000000000;
            }
            return result < 10000000 ? 10000000 : (int)result;
        }

        /// <summary>
        /// 查询工作面中用到的显示顺序分组（最大值）
        /// </summary>
        /// <returns></returns>
        public int GetMaxVer()
        {
            // When a business database exists, the Dao gets that helper for the query. Otherwise
            // only the model database is used. The result starts at 1 and is replaced by whichever
            // call runs.
            int result = 1;
            Daoshowenttable dao = new Daoshowenttable(_modelDbHelper);
            if (_businessDbHelper != null)
            {
                result = dao.GetMaxVer(_businessDbHelper);
            }
            else
            {
                result = dao.GetMaxVer();
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Looks up one work-segment entity in the model database by floor, major and component
        /// name.
        /// </summary>
        public ModelBasementEntX GetBasementEnt(int floorid, int majorType, string comName)
        {
            DaoBasementEntX dao = new DaoBasementEntX(_modelDbHelper);
            return dao.GetBasementEntX(floorid,majorType,comName);
        }

        /// <summary>
        /// Collects entity keys of the form objID_ComType_FloorId, for example "1024_301_7", from
        /// three business-database queries. All updated entities are kept. Deleted ones are kept
        /// only when not in delObjs, and added ones only when not in addObjs. Keys are not
        /// de-duplicated across the three queries.
        /// </summary>
        public List<string> GetUpdateEnts(int subProjSq, int floorindex, int floormark,
        List<string> addObjs, List<string> delObjs, int v1, int v2)
        {
            // The floor index is first turned into a floor ID string through the business floor
            // table, and that ID scopes every query below.
            DaoSimFloorEntX dao = new DaoSimFloorEntX(_businessDbHelper);
            string floorid = GetFloorID(floorindex, subProjSq);
            List<string> result = new List<string>();
            //查询更新后的的数据
            var newEnts = dao.GetUpdateEntsOfUpdateQuantity(subProjSq, floorid, v1, v2);
            foreach (DataRow row in newEnts.Rows)
            {
                // The key joins the raw column values with underscores, so callers must build
                // addObjs and delObjs entries in the same format for the Contains checks to match.
                string key = row["objID"] + "_" + row["ComType"] + "_" + row["FloorId"];
                result.Add(key);
            }

            //查询执行被删除的实体数据
            newEnts = dao.GetUpdateEntsOfDelQuantity(subProjSq, floorid, v1, v2);
            foreach (DataRow row in newEnts.Rows)
            {
                string key = row["objID"] + "_" + row["ComType"] + "_" + row["FloorId"];
                // An entity reported as deleted but absent from delObjs is still listed. For
                // example, a slab shared across work segments may be deleted in one and remain in
                // another.
                if (!delObjs.Contains(key))
                {
                    result.Add(key);//在指定楼层中没有被删除。例如楼板、内墙等，来自不同工作面中
                }
            }

            //查询被新增的实体数据
            newEnts = dao.GetUpdateEntsOfAddQuantity(subProjSq, floorid, v1, v2);
            foreach (DataRow row in newEnts.Rows)
            {
                string key = row["objID"] + "_" + row["ComType"] + "_" + row["FloorId"];
                if (!addObjs.Contains(key))
                {
                    result.Add(key);
                }
            }


            // The order of the result follows the three queries: updated, then deleted, then
            // added.
            return result;
        }

        /// <summary>
        /// Returns the keys of entities that the Dao reports as added for the floor. Same key
        /// format and floor lookup as GetUpdateEnts, with no filtering.
        /// </summary>
        public List<string> GetAddEnts(int subProjSq, int floorindex, int floormark,
     int v1, int v2)
        {
            DaoSimFloorEntX dao = new DaoSimFloorEntX(_businessDbHelper);
            string floorid = GetFloorID(floorindex, subProjSq);
            //查询新增后的的实体数据
            var newEnts = dao.GetAddEnts(subProjSq, floorid, v1, v2);
            List<string> result = new List<string>();
            foreach (DataRow row in newEnts.Rows)
            {
                string key = row["objID"] + "_" + row["ComType"] + "_" + row["FloorId"];
                result.Add(key);
            }
            return result;
        }

        /// <summary>
        /// Returns the keys of entities that the Dao reports as deleted for the floor. Same key
        /// format and floor lookup as GetAddEnts.
        /// </summary>
        public List<string> GetDelEnts(int subProjSq, int floorindex, int floormark,
     int v1, int v2)
        {
            DaoSimFloorEntX dao = new DaoSimFloorEntX(_businessDbHelper);
            string floorid = GetFloorID(floorindex, subProjSq);
            //查询执行被删除的实体数据
            var newEnts = dao.GetDelEnts(subProjSq, floorid, v1, v2);
            List<string> result = new List<string>();
            foreach (DataRow row in newEnts.Rows)
            {
                string key = row["objID"] + "_" + row["ComType"] + "_" + row["FloorId"];
                result.Add(key);
  
            }

            return result;
        }

        #region 施工进度专用

        /// <summary>
        /// Reads through _businessDbHelper, so it needs a business database. The returned string is
        /// passed straight into the schedule queries above.
        /// </summary>
        public string GetFloorID(int floorindex, int subProjectSeq)
        {
            DaoFloor dao = new DaoFloor(_businessDbHelper);
            return dao.GetFloorID(floorindex, subProjectSeq);
        }

        /// <summary>
        /// 根据小类ID和Handle查询ObjID
        /// </summary>
        /// <param name="comID"></param>
        /// <param name="handle"></param>
        public int GetObjByHandle(int comID, string handle)
        {
            // Reads from the extend database and returns the object ID that the Dao finds for the
            // type and handle.
            DaoSimEntExtInfo dao = new DaoSimEntExtInfo(_extendDbHelper);
            return dao.GetObjIDByHandle(comID, handle);
        }

        /// <summary>
        /// 根据条件查询得到构件的Key
        /// </summary>
        /// <param name="status"></param>
        /// <param name="comtypes"></param>
        /// <param name="floorids"></param>
        /// <param name="workSegmentIDs"></param>
        /// <returns></returns>
        public List<string> GetEntities(IEnumerable<int> status, IEnumerable<int> comtypes, IEnumerable<int> floorids, IEnumerable<int> workSegmentIDs)
        {
            // Runs the filter query on an extend connection with the model file attached as
            // "model", so the Dao can join extend rows to model tables. Only the ObjID column is
            // returned, as strings.
            DaoSimEntExtInfo dao = new DaoSimEntExtInfo(_extendDbHelper);
            List<string> result = new List<string>();
            using (var conn = _extendDbHelper.CreateConnection())
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                // _modelDbPath comes from InitDataBase. Attaching happens on this connection only
                // and ends when the using block disposes it.
                _extendDbHelper.AttachDatabase(conn, _modelDbPath, "model");
                dao.DbConnection = conn;
                DataTable table = dao.GetEntities(status, comtypes, floorids, workSegmentIDs);
                if (table != null)
                {
                    foreach (DataRow row in table.Rows)
                    {
                        result.Add(row["ObjID"].ToString());
                    }
                }
            }
            return result;
        }
        #endregion
        #region 构建基本信息
        /// <summary>
        /// 根据构件ID查询对应的构件基础数据
        /// </summary>
        /// <param name="objid"></param>
        /// <returns></returns>
        public List<Tuple<string, string, string>> GetEntObjAttrs(int objid)
        {
            // Returns display rows as (name, value, group) triples. The rows come in order:
            // component name, category/type path, floor, then each stored parameter. With no model
            // helper, the list is empty.
            List<Tuple<string, string, string>> attrs = new List<Tuple<string, string, string>>();
            if (_modelDbHelper == null)
            {
                return attrs;
            }
            DaoComponents daoCom = new DaoComponents(_modelDbHelper);

            //根据实体ID查询基础信息
            ModelComponents com = daoCom.GetComponentInfo(objid);

            
            // 增加构件分类属性
            attrs.Add(new Tuple<string, string, string>("构件名称", com.ComName, "构件信息"));
            // GetObjCategory re-reads ComType.xml on every call, so each attribute request loads
            // the config file once.
            attrs.Add(new Tuple<string, string, string>("大类/小类", GetObjCategory(com.ComType), "构件信息"));
            //增加楼层属性位置信息
            attrs.AddRange(GetEntObjPositionInfo(com));
            // GetEntObjBaseAttrs opens a fresh model helper from _modelDbPath rather than reusing
            // _modelDbHelper.
            attrs.AddRange(GetEntObjBaseAttrs(objid));
            return attrs;
        }

        /// <summary>
        /// Gives one "楼层" row. The value is "F" followed by LCMC and CG joined with "/", for
        /// example LCMC "3" and CG "3.6" give "F3/3.6". A floor that is not found gives an empty
        /// value.
        /// </summary>
        public List<Tuple<string, string, string>> GetEntObjPositionInfo(ModelComponents component)
        {
            List<Tuple<string, string, string>> attrs = new List<Tuple<string, string, string>>();
            DaoFloor daofloor = new DaoFloor(_modelDbHelper);
            ModelFloor floor = daofloor.GetById(component.FloorID);
            attrs.Add(new Tuple<string, string, string>("楼层", floor == null ? "" : "F" + string.Join("/", new string[] {floor.LCMC, floor.CG }), "位置信息"));
            
            return attrs;
        }
        public List<Tuple<string, string, string>> GetEntObjBaseAttrs(int objid)
        {
            List<Tuple<string, string, string>> attrs = new List<Tuple<string, string, string>>();
            // A null parameter list gives an empty result. Each parameter becomes one triple
            // through GetParamTuple, in the order the Dao returns them.
            Daogjparminfo daogjParamInfo = new Daogjparminfo(GetDbHelper(_modelDbPath));
            List<Modelgjparminfo> list = daogjParamInfo.FindParmValue(objid);
            if(list != null)
            {
                list.ForEach(parm => {
                    attrs.Add(GetParamTuple(parm));
                });
            }
            return attrs;
        }

        /// <summary>
        /// The third element of the triple is the EParmType member's name, chosen by parmtype. It
        /// is not the row's group. For example, parmtype 1080 gives "体积". Unlisted codes fall to
        /// the default branch and get the same name as 1108.
        /// </summary>
        private Tuple<string, string, string> GetParamTuple(Modelgjparminfo parm)
        {
            EParmType typeEnum;
            switch(parm.parmtype){
                case 2:
                    typeEnum = EParmType.坐标X;
                    break;
                case 1075:
                    typeEnum = EParmType.长度;
                    break;
                case 1076:
                    typeEnum = EParmType.宽度;
                    break;
                case 1077:
                    typeEnum = EParmType.吊装重量;
                    break;
                case 1078:
                    typeEnum = EParmType.构件数量;
                    break;
                case 1079:
                    typeEnum = EParmType.截面积;
                    break;
                case 1080:
                    typeEnum = EParmType.体积;
                    break;
                case 1081:
                    typeEnum = EParmType.构件高度;
                    break;
                case 1082:
                    typeEnum = EParmType.重量;
                    break;
                case 1083:
                    typeEnum = EParmType.混凝土量;
                    break;
                case 1084:
                    typeEnum = EParmType.放坡工程量;
                    break;
                case 1085:
                    typeEnum = EParmType.支模面积;
                    break;
                case 1086:
                    typeEnum = EParmType.抹灰工程量;
                    break;
                case 1087:
                    typeEnum = EParmType.脚手架排数;
                    break;
                case 1088:
                    typeEnum = EParmType.脚手架纵距;
                    break;
                case 1089:
                    typeEnum = EParmType.脚手架横距;
                    break;
                case 1090:
                    typeEnum = EParmType.脚手架步高;
                    break;
                case 1091:
                    typeEnum = EParmType.搭设高度;
                    break;
                case 1092:
                    typeEnum = EParmType.钢管数量;
                    break;
                case 1093:
                    typeEnum = EParmType.钢管重量;
                    break;
                case 1094:
                    typeEnum = EParmType.立杆重量;
                    break;
                case 1095:
                    typeEnum = EParmType.钢材量;
                    break;
                case 1096:
                    typeEnum = EParmType.板厚;
                    break;
                case 1097:
                    typeEnum = EParmType.螺栓数量;
                    break;
                case 1098:
                    typeEnum = EParmType.坐标Y;
                    break;
                case 1099:
                    typeEnum = EParmType.坐标Z;
                    break;
                case 1100:
                    typeEnum = EParmType.面积;
                    break;
                case 1101:
                    typeEnum = EParmType.钢筋重量;
                    break;
                case 1102:
                    typeEnum = EParmType.钢筋长度;
                    break;
                case 1103:
                    typeEnum = EParmType.钢筋数量;
                    break;
                case 1104:
                    typeEnum = EParmType.主根数;
                    break;
                case 1105:
                    typeEnum = EParmType.顺横根数;
                    break;
                case 1106:
                    typeEnum = EParmType.脚手板厚;
                    break;
                case 1107:
                    typeEnum = EParmType.脚手板量;
                    break;
                case 1108:
                    typeEnum = EParmType.直径;
                    break;
                default:
                    typeEnum = EParmType.直径;
                    break;
            }
            return new Tuple<string, string, string>(parm.ParmName, parm.ParmValue, typeEnum.ToString());
        }

        /// <summary>
        /// Finds the first ComponentType in ComType.xml whose TypeID equals comtype and returns
        /// "CategoryName/TypeName" from its parent category. If no element matches, or the
        /// attribute is missing, the result is an empty string.
        /// </summary>
        private string GetObjCategory(int comtype)
        {

            string configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME,
                COMTYPE_FILE_NAME);
            XDocument doc = XDocument.Load(configFile);
            // The int? cast gives null for a missing TypeID attribute, so such elements never
            // match.
            XElement type = doc.Descendants("ComponentType").Where(el => (int?)el.Attribute("TypeID") == comtype).FirstOrDefault();
            if (type != null)
            {
                // A missing CategoryName or TypeName attribute casts to null, and string
                // concatenation treats null as empty. For example, "墙/内墙" becomes "/内墙" when the
                // category name is absent.
                return (string)type.Parent.Attribute("CategoryName") + "/" + (string)type.Attribute("TypeName");
            }
            return "";
        }
        #endregion
    }
}

/*
 * Exports the geometry and properties of a Revit 3D view to an output file by acting as a Revit
 * export context, which Revit drives through its callbacks. SetData (with m_view3d already
 * assigned) creates the export operator and the CTransElement converter, and BuildFloorInfo fills
 * the level-to-floor map. Revit then calls OnElementBegin, the instance, face, material and
 * polymesh callbacks, and OnElementEnd for each element. The geometry callbacks are passed
 * straight to the converter. OnElementEnd collects the finished buffer, adds floor, type and
 * parameter data, and inserts the entity. Finish writes the project-level information at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VeldeVo.Common.CADBase;

namespace PmOutPutEnt3d
{
    /// <summary>
    /// 类 CPMModelExport 导出构件的类
    /// </summary>
    public class CPMModelExport : IExportContext
    {
        /// <summary>
        /// Progress callback that receives the number of elements counted since the last report,
        /// plus a status message.
        /// </summary>
        public delegate void DoShowProcess_Delegate(int iPos, string sMsgInfo);

        private VeldeVo.MainModel.RevitControlService.PropertyControl propertyControl;

        /// <summary>
        /// Maps a level element id to a floor id and is filled by BuildFloorInfo. The key -1000
        /// acts as the fallback floor for levels that are not in the map.
        /// </summary>
        private Dictionary<int, int> m_LevelMap = new Dictionary<int, int>();

        public RevitComTypeOpr m_RevitComTypeOpr = new RevitComTypeOpr();

        public RevitComId m_RevitComId = new RevitComId();

        private RevitMapFilterOp m_RevitMapFilter = new RevitMapFilterOp();

        /// <summary>
        /// Optional progress sink; when it is null, OnElementBegin reports nothing.
        /// </summary>
        public DoShowProcess_Delegate m_ShowProcessDelegate;

        public UIApplication uiApp;

        protected Document m_doc;

        public View3D m_view3d;

        private string m_strPath;

        /// <summary>
        /// Id of the element being exported, set in OnElementBegin. BuildGJParmInfo and
        /// SetCoverMaterial read it, so they only make sense inside an element's callbacks.
        /// </summary>
        protected ElementId m_CurElementId;

        /// <summary>
        /// Category name of the current element, read by SetCoverMaterial and OnMaterial. It keeps
        /// its previous value when the current element has no category, and
        /// Util.CheckElementIsOutPut may rewrite it by ref.
        /// </summary>
        private string m_sCategoryName;

        /// <summary>
        /// Counts elements since the last progress report.
        /// </summary>
        private int m_iCurOutPutPos;

        private bool hasShowent = false;

        /// <summary>
        /// When not null, only elements whose integer ids are in this list are exported; when null,
        /// every element is.
        /// </summary>
        private List<int> needOutPutElementId;

        /// <summary>
        /// Becomes true once at least one non-empty entity has been inserted by OnElementEnd.
        /// </summary>
        public bool HasShowEnt
        {
            get { return hasShowent; }
            set { hasShowent = value; }
        }

        private bool m_bIsExportMTL;

        /// <summary>
        /// 楼层信息ID
        /// </summary>
        public RevitFloorId RevitFloorId { get; set; }

        public string LinkInfo { get; set; }

        private int m_minPointReduct = 100000000;

        private int m_minPolyonReduct = 100000000;

        private double m_percent_reduct = 1;

        /// <summary>
        /// Replaces the point-count, polygon-count and percentage thresholds, whose defaults are
        /// 100000000, 100000000 and 1.
        /// </summary>
        public void SetReductPare(int minPointReduct, int minPolyonReduct, double percent_reduct)
        {
            m_minPointReduct = minPointReduct;
            m_minPolyonReduct = minPolyonReduct;
            m_percent_reduct = percent_reduct;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CPMModelExport()
        {
            m_doc = null;
            m_CurElementId = null;

            m_bIsExportMTL = false;

            LinkInfo = "";
        }

        private ExplorHelp help = new ExplorHelp();

        /// <summary>
        /// 设置自定义的panam参数信息
        /// </summary>
        protected virtual void SetParam(Document doc, ElementId eleid, int comtype, ElementId levelId, ref List<PmOutPutEnt3d.Common.PmGJParm> gjParamList)
        {
            // Appends one parameter of type 2 per property row of the element type, using the
            // row's field name and value as a string. When GetParam gives null, the list stays
            // unchanged.
            VeldeVo.MainModel.EntData.Property.PropertyS ps = GetParam(doc, eleid, comtype, levelId);
            StringBuilder temSubParm = new StringBuilder();

            if (ps != null)
            {
                foreach (VeldeVo.MainModel.EntData.Property.PropertyRow temPropertyRow in ps)
                {
                    PmOutPutEnt3d.Common.PmGJParm ge = new PmOutPutEnt3d.Common.PmGJParm();
                    ge.ParmType = 2;
                    ge.ParmName = temPropertyRow.FieldName;
                    ge.ParmValue = temPropertyRow.PropertyValue.ToString();
                    gjParamList.Add(ge);
                }
            }
        }

        /// <summary>
        /// Builds a border from the curve's two end points and its bulge, so an arc keeps its
        /// curvature as a single segment.
        /// </summary>
        private VeldeVo.Common.CADBase.CBorder CreateBorder(Curve curve)
        {
            VeldeVo.Common.CADBase.CPoint3d start = VeldeVo.Common.Geometry.CADBaseUtils.CreatePoint3d(curve.GetEndPoint(0), false);
            VeldeVo.Common.CADBase.CPoint3d end = VeldeVo.Common.Geometry.CADBaseUtils.CreatePoint3d(curve.GetEndPoint(1), false);
            double blue = VeldeVo.Common.Geometry.SimpleGeo.GeomUtils.GetBulge(curve);
            return new VeldeVo.Common.CADBase.CBorder(start, end, blue);
        }

        private VeldeVo.MainModel.EntData.Property.PropertyS GetParam(Document doc, ElementId eleid,
            int comtype, ElementId levelId)
        {
            // Without a property control no lookup is possible, so null comes back.
            if (this.propertyControl == null)
            {
                return null;
            }
            ElementType temEle = doc.GetElement(eleid) as ElementType;
            // A component type of 0 means none was given, so it is read from the element type
            // instead; if that also yields 0, no properties are returned.
            if (comtype == 0)
            {
                comtype = (int)VeldeVo.MainModel.RevitControlService.CommonClass.RevitElementCommon.ReadRarm(temEle);
            }
            if (comtype == 0)
            {
                return null;
            }
            Level level = doc.GetElement(levelId) as Level;

            var propertyS = new Dictionary<Level, VeldeVo.MainModel.EntData.Property.PropertyS>();
            VeldeVo.MainModel.EntData.Property.PropertyS ps = null;
            // Both the level and the element type must resolve. Otherwise ps stays null, and the
            // caller adds nothing.
            if ((level != null) && (temEle != null))
            {
                if (this.propertyControl == null)
                {
                    this.propertyControl = new VeldeVo.MainModel.RevitControlService.PropertyControl(this.uiApp, false);
                }

                propertyS = this.propertyControl.GetElementTypePropertySForExport(temEle, (VeldeVo.MainModel.EntData.PmComTypeEnum)comtype, new List<Level> { level });
                // Only one level was requested, so that level's entry is the whole result.
                ps = propertyS[level];
            }

            return ps;
        }

        protected bool BuildGJParmInfo(Element curFamilyInstance, string sCategoryName,
            string sFamilyName, int iLevelId, ref int iFloorId, ref int iComType, ref int iComId,
            ref string temGJName, ref string temHandleInfo, ref VeldeVo.Common.MFCDll.CPmArchiveBase paramArchive)
        {
            // Resolves the component type, component id and floor id, and then writes every
            // parameter into paramArchive. The component type is registered by category and family
            // name, and the component id comes from the element id. It always returns true.
            iComType = 0;

            m_RevitComTypeOpr.TryRegBComType(m_CurElementId, sCategoryName);
            m_RevitComTypeOpr.TryRegComType(m_CurElementId, sCategoryName, sFamilyName, ref iComType);

            iComId = 0;
            m_RevitComId.GetComId(m_CurElementId, ref iComId);

            iFloorId = 0;
            // A component id of -1 with a floor-id service present uses that service. In every
            // other case the floor comes from m_LevelMap.
            if ((RevitFloorId != null) && (iComId == -1))
            {
                iFloorId = RevitFloorId.ReturnFloorId(m_CurElementId, new ElementId(iLevelId));
            }
            else
            {
                if (!m_LevelMap.TryGetValue(iLevelId, out iFloorId))
                {
                    // Example: if level 311 is not in the map but -1000 maps to 5, the floor id
                    // becomes 5. If neither key exists, TryGetValue leaves iFloorId at 0.
                    m_LevelMap.TryGetValue(-1000, out iFloorId);
                }
            }

            PmOutPutEnt3d.Common.RevitParams revitParam = new PmOutPutEnt3d.Common.RevitParams(curFamilyInstance);

            // The entity handle is the element id written as a decimal string.
            temHandleInfo = this.m_CurElementId.IntegerValue.ToString();

            List<PmOutPutEnt3d.Common.PmGJParm> gjParamList = revitParam.ToParmList();
            // Type-level properties are looked up through the element's type id, not the instance
            // id.
            SetParam(m_doc, curFamilyInstance.GetTypeId(), iComType, new ElementId(iLevelId), ref gjParamList);

            temGJName = curFamilyInstance.Name;

            revitParam.Dispose();

            VeldeVo.MainModel.EntData.PmComTypeEnum comType = VeldeVo.MainModel.EntData.PmComTypeEnum.PM_COM_COMM;
            if (!VeldeVo.CivilProject.Calc.Common.CivilRFactory.FactoryDirector.GetComTypeId(m_doc, curFamilyInstance, ref comType))
            {
                PmOutPutEnt3d.Common.PmGJParm ge = new PmOutPutEnt3d.Common.PmGJParm();
                ge.ParmName = "sComType";
                ge.ParmValue = ((int)comType).ToString();
            }

            //写存档
            paramArchive.AddData(gjParamList.Count);
            foreach (PmOutPutEnt3d.Common.PmGJParm temParm in gjParamList)
            {
                temParm.ToArchive(ref paramArchive);
            }

            revitParam.Dispose();

            return true;
        }

        public void GetFloorIdArr(ref List<int> floorIdArr)
        {
            // Replaces the caller's list with the floor ids currently in m_LevelMap, in dictionary
            // enumeration order.
            floorIdArr = new List<int>();
            foreach (int tem in m_LevelMap.Values)
            {
                floorIdArr.Add(tem);
            }
        }

        public void BuildFloorInfo(Document doc, byte[] pAxisData, int iAxisDataLength)
        {
            // Fills m_LevelMap from the axis data. Call this before exporting, or every level
            // falls back to key -1000 or floor 0.
            ExplorHelp.BuildFloorInfoHelp(doc, pAxisData, iAxisDataLength, this.m_LevelMap);
        }

        public void SetData(UIApplication uiapp, string strPath, bool bIsExportMTL, int iTextureMode,
            string sTextureDir, bool bOutPutCloud, List<int> elementidList = null, bool buildTopology = true)
        {
            uiApp = uiapp;
            // Always exports the active document of the given application.
            m_doc = uiApp.ActiveUIDocument.Document;
            systemcolor = new PmOutPutEnt3d.SystemColor(m_doc);

            // A null list leaves any earlier filter in place instead of clearing it.
            if (elementidList != null)
                needOutPutElementId = elementidList;
            // The other overload creates the export operator and converter. The property control
            // is created only afterwards, and GetParam needs it to return anything.
            SetData(m_doc, strPath, bIsExportMTL, iTextureMode, sTextureDir, bOutPutCloud, buildTopology);

            if (this.propertyControl == null)
            {
                this.propertyControl = new VeldeVo.MainModel.RevitControlService.PropertyControl(uiapp, false);
            }

            // Re-initialises the map filter, which the other overload has already done, once uiApp
            // and the document are stored.
            m_RevitMapFilter.InitData(m_doc, m_view3d);
        }

        public void SetData(Document doc, string strPath, bool bIsExportMTL, int iTextureMode,
            string sTextureDir, bool bOutPutCloud, bool buildTopology = true)
        {
            // Starts a new output. It replaces the export operator and converter and opens the
            // output at strPath, so it must run before Revit starts calling back. It passes the
            // uiApp field, which this overload does not set.
            m_doc = doc;
            m_strPath = strPath;
            //处理相关过滤数据的类
            m_RevitMapFilter.InitData(doc, m_view3d);

            // The MTL switch is passed on as the integer 0 or 1.
            int isOpenMTL = bIsExportMTL ? 1 : 0;
            string projectGuid = string.Empty;
            // The project GUID stays empty when the document has no project information.
            if(m_doc.ProjectInformation != null)
            {
                projectGuid = m_doc.ProjectInformation.UniqueId;
            }

            systemcolor = new PmOutPutEnt3d.SystemColor(m_doc);
            m_pbimExportOpr = new VeldeVo.ImportExport.OutputInterface.CPBimExportOpr();
            // The converter is bound to the new operator before InitOutPut opens the output.
            m_transElement = new CTransElement(uiApp, m_doc, m_pbimExportOpr, bIsExportMTL, buildTopology, true);
            m_pbimExportOpr.InitOutPut(m_strPath, projectGuid, isOpenMTL);
            PMOutPutInterface.BeginOutPut(m_strPath);
        }

        public void Finish()
        {
            // Writes the version tags, the document file name, the link information and the
            // section box of m_view3d; run it after traversal ends.
            m_pbimExportOpr.InsertProfessionVer("exportinterfaceversion", "1");
            m_pbimExportOpr.InsertProfessionVer("exportsoft", "revit");

            //保存文件名
            string fileName = System.IO.Path.GetFileName(m_doc.PathName);
            m_pbimExportOpr.AddProjetInfo_ParmValue("FileName", fileName);

            LinkInfo = help.GetLinkInfo(m_doc);
            m_pbimExportOpr.AddProjetInfo_ParmValue("LinkeInfo", LinkInfo);
            help.ExplortSectionBox(m_view3d);
        }

        public bool IsCanceled()
        {
            // Always false, so this context never cancels an export.
            return false;
        }

        public void OnDaylightPortal(DaylightPortalNode node)
        {
        }

        public RenderNodeAction OnElementBegin(ElementId elementId)
        {
            // Elements outside the id filter are skipped here, and OnElementEnd applies the same
            // test, so they leave no trace.
            if ((needOutPutElementId != null) && !needOutPutElementId.Contains(elementId.IntegerValue))
            {
                return RenderNodeAction.Skip;
            }

            // Reports progress once the counter passes 100 and then resets it to 0, so a report
            // comes every 101 counted elements.
            m_iCurOutPutPos++;
            if (m_iCurOutPutPos > 100 && m_ShowProcessDelegate != null)
            {
                m_ShowProcessDelegate(m_iCurOutPutPos, "导出模型中");
                m_iCurOutPutPos = 0;
            }
            m_CurElementId = elementId;
            Element curFamilyInstance = m_doc.GetElement(m_CurElementId);

            // Elements that are missing or have no category are labelled with the fixed default
            // text for both category and name.
            string cname = "其他";
            string name = "其他";

            if ((curFamilyInstance != null) && (curFamilyInstance.Category != null))
            {
                // All elements begin by OnElementBegin:
                cname = curFamilyInstance.Category.Name;
                this.m_sCategoryName = cname;
                name = curFamilyInstance.Name;
            }
            //默认材质按照系统颜色设置，如果有特殊的在后面去改变这个默认值

            SetCoverMaterial(curFamilyInstance);

            var materialIndex = 0;

            //获取楼板的默认材质
            if ((curFamilyInstance is Floor) || (curFamilyInstance is Wall))
            {
                m_pbimExportOpr.FindMaterial(name, ref materialIndex);

                if (-1 == materialIndex)
                {
                    Color color = new Color(127, 127, 127);
                    if ((curFamilyInstance.Category != null) && (curFamilyInstance.Category.Material != null))
                    {
                        color = curFamilyInstance.Category.Material.Color;
                    }
                    m_pbimExportOpr.InsertMaterial(name, color.Red, color.Green, color.Blue, 0, 0, 0, 0, "", 0, ref materialIndex);
                }
            }
            else if (curFamilyInstance is ImportInstance)
            {
                m_pbimExportOpr.FindMaterial(name, ref materialIndex);

                if (-1 == materialIndex)
                {
                    Color color = new Color(127, 127, 127);
                    if ((curFamilyInstance.Category != null) && (curFamilyInstance.Category.Material != null))
                    {
                        color = curFamilyInstance.Category.Material.Color;
                    }
                    m_pbimExportOpr.InsertMaterial(name, color.Red, color.Green, color.Blue, 0, 0, 0, 0, "", 0, ref materialIndex);
                }
            }

            //依据类别确定是否导出
            if (!Util.CheckElementIsOutPut(m_doc, elementId, ref m_sCategoryName))
            {
                return RenderNodeAction.Skip;
            }
            // The converter decides whether Revit descends into this element's geometry.
            return m_transElement.BeginElement(curFamilyInstance);
        }

        /// <summary>
        /// Picks the colour override in rising priority: the parent category, then the category
        /// itself, then the special component colour from GetSpecGJColor. Each later source
        /// replaces the earlier one. Transparency follows the same order, but only a value above
        /// zero replaces the earlier one. Errors in either stage are swallowed, and a null colour
        /// is passed on when nothing applies.
        /// </summary>
        private void SetCoverMaterial(Element curFamilyInstance)
        {
            Color tSpecColor = null;
            int tSpecGJTrans = 0;
            try
            {
                Color tgoColor = null;
                double dTran = 0;
                if (curFamilyInstance.Category.Parent != null)
                {
                    OverrideGraphicSettings ts = m_view3d.GetCategoryOverrides(curFamilyInstance.Category.Parent.Id);
                    tgoColor = VeldeVo.Common.RevitClass.Utils.RevitVerUtil.OGSGetProjectionFillColor(
                        ts);
                    dTran = ts.Transparency;
                    // For floor, wall, structural column and structural framing category names, a
                    // fill colour counts only when a fill pattern is set (its id is not -1). Any
                    // other category takes any valid fill colour.
                    if (tgoColor.IsValid)   //1.判断是否有填充颜色
                    {
                        int typeId = -1;
                        typeId = ts.ProjectionFillPatternId.IntegerValue;       //2.是否是实体填充
                        if ((typeId != -1) || ((this.m_sCategoryName.Contains("楼板") || this.m_sCategoryName.Contains("墙") || this.m_sCategoryName.Contains("结构柱") || this.m_sCategoryName.Contains("结构框架")) == false))
                        {
                            tSpecColor = tgoColor;
                        }
                    }

                    if (dTran > 0)
                    {
                        tSpecGJTrans = (int)dTran;
                    }
                }

                OverrideGraphicSettings goCategory = m_view3d.GetCategoryOverrides(curFamilyInstance.Category.Id);
                tgoColor = VeldeVo.Common.RevitClass.Utils.RevitVerUtil.OGSGetProjectionFillColor(
                    goCategory);
                dTran = goCategory.Transparency;
                if (tgoColor.IsValid)   //1.判断是否有填充颜色
                {
                    int typeId = -1;
                    typeId = goCategory.ProjectionFillPatternId.IntegerValue;       //2.是否是实体填充
                    if ((typeId != -1) || ((m_sCategoryName.Contains("楼板") || m_sCategoryName.Contains("墙") || m_sCategoryName.Contains("结构柱") || m_sCategoryName.Contains("结构框架")) == false))
                    {
                        tSpecColor = tgoColor;
                    }
                }
                if (dTran > 0)
                {
                    tSpecGJTrans = (int)dTran;
                }
            }
            catch
            {
            }

            Color tSpecGJcol = null;
            double dSpecGJTra = 0;
            try
            {
                // A special colour from the map filter overrides both category overrides.
                if (ExplorHelp.GetSpecGJColor(systemcolor, m_RevitMapFilter, m_sCategoryName, m_CurElementId, m_doc, ref tSpecGJcol, ref dSpecGJTra))
                {
                    tSpecColor = tSpecGJcol;
                    if (dSpecGJTra > 0)
                    {
                        tSpecGJTrans = (int)dSpecGJTra;
                    }
                }
            }
            catch
            {
            }

            m_transElement.SetSpecialColor(tSpecColor);
            m_transElement.SetSpecialTransparency(tSpecGJTrans);
        }

        private VeldeVo.ImportExport.OutputInterface.CPBimExportOpr m_pbimExportOpr;
        private CTransElement m_transElement;
        private SystemColor systemcolor;

        public void OnElementEnd(ElementId elementId)
        {
            // Must match the filter in OnElementBegin, so that skipped elements produce no entity.
            if ((needOutPutElementId != null) && !needOutPutElementId.Contains(elementId.IntegerValue))
            {
                return;
            }
            string cname = "其他";
            string name = "其他";
            var element = m_doc.GetElement(elementId);

            // Stair runs return before EndElement, so no buffer is taken or inserted for them.
            if (element is Autodesk.Revit.DB.Architecture.StairsRun)
            {
                return;
            }
            // -1000 is the "no level" value and matches the fallback key in m_LevelMap.
            int levelId = -1000;
            if ((element != null) && (element.Category != null))
            {
                // All elements begin by OnElementBegin:
                cname = element.Category.Name;
                name = element.Name;
                levelId = GetLevelId(element);
            }
            else
            {
                // Elements without a category still end their buffer, which is disposed without
                // inserting anything.
                var endBuffer = m_transElement.EndElement(element);
                if (endBuffer != null) endBuffer.Dispose();
                return;
            }

            var currentEntBuffer = m_transElement.EndElement(element);
            if (null == currentEntBuffer) return;

            // Empty buffers are not inserted, but they are still disposed below.
            if (!currentEntBuffer.IsEmpty())
            {
                VeldeVo.ImportExport.OutputInterface.CEntityStruct temEnt = new VeldeVo.ImportExport.OutputInterface.CEntityStruct();
                VeldeVo.Common.MFCDll.CPmArchiveBase paramArchive = new VeldeVo.Common.MFCDll.CPmArchiveBase();
                BuildGJParmInfo(element, cname, name, levelId,
                    ref temEnt._floorID, ref temEnt._comtype, ref temEnt._comid, ref temEnt._name, ref temEnt._handle, ref paramArchive);

                if (element is Autodesk.Revit.DB.Architecture.Stairs)
                {
                    temEnt._name = name;
                }

                // Copies the archive into a byte array sized by GetDataLen, then releases the
                // archive.
                int tLen = paramArchive.GetDataLen();
                byte[] pData = new byte[tLen];
                paramArchive.GetSafePtrData(ref pData);
                paramArchive.Dispose();
                temEnt._paramBuffer = pData;
                temEnt._paramBufferLength = tLen;

                temEnt._show3dBuffer = currentEntBuffer;
                // 304.8 is the number of millimetres in a foot, Revit's internal length unit.
                currentEntBuffer.SetScale(304.8f);

                int temRtn = -1;
                m_pbimExportOpr.InsertEntity(temEnt, ref temRtn);

                // Component types above 1000000 are registered with a translation to type 1007.
                if (temEnt._comtype > 1000000)
                {
                    m_pbimExportOpr.InsertComtypeTranslate(temEnt._comtype, 1007);
                }

                HasShowEnt = true;
            }

            currentEntBuffer.Dispose();
        }

        private int GetLevelId(Element element)
        {
            // Resolves the level in this order: the host curtain wall's level for a family
            // instance hosted in a curtain wall, then the element's own LevelId if it is a Level,
            // then the first listed built-in parameter that exists. It returns -1000 when none
            // applies.
            int levelId = -1000;
            if (element == null) return levelId;

            FamilyInstance fi = element as FamilyInstance;
            if (fi != null)
            {
                Element host = fi.Host;
                if (host != null && host.IsValidObject && host is Wall)
                {
                    Wall wall = host as Wall;
                    if (wall.WallType.Kind == WallKind.Curtain)
                    {
                        // Recursing on the host gives a curtain-wall panel its wall's level.
                        return GetLevelId(host);
                    }
                }
            }

            Level l = m_doc.GetElement(element.LevelId) as Level;
            if (l != null)
            {

                levelId = element.LevelId.IntegerValue;
            }
            else
            {
                BuiltInParameter[] paramList = {BuiltInParameter.RBS_START_LEVEL_PARAM,
                                               (BuiltInParameter)(-1008620),
                                               BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM,
                                               (BuiltInParameter)(-1002062),
                                               (BuiltInParameter)(-1007200),
                                               BuiltInParameter.FAMILY_LEVEL_PARAM,
                                               (BuiltInParameter)(-1001651)};
                foreach (var item in paramList)
                {
                    try
                    {
                        var p = element.get_Parameter(item);
                        if (p != null)
                        {
                            // The first parameter that exists wins, even if its element id is
                            // invalid. A parameter that throws is ignored, and the next one is
                            // tried.
                            return p.AsElementId().IntegerValue;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return levelId;

        }

        public RenderNodeAction OnInstanceBegin(InstanceNode node)
        {
            return m_transElement.BeginInstance(node);
        }

        public void OnInstanceEnd(InstanceNode node)
        {

            // Each instance end is passed straight to the converter, matching OnInstanceBegin.
            m_transElement.EndInstance(node);
        }

        public void OnPolymesh(PolymeshTopology node)
        {
            // The node is disposed right after conversion, so the converter must not keep a
            // reference to it.
            m_transElement.ConvertPolymesh(node);
            node.Dispose();
        }

        public RenderNodeAction OnFaceBegin(FaceNode node)
        {
            // The converter decides whether this face's mesh is traversed.
            return m_transElement.BeginFace(node);
        }

        public void OnFaceEnd(FaceNode node)
        {
            m_transElement.EndFace(node);
        }

        public void OnLight(LightNode node)
        {
        }

        public RenderNodeAction OnLinkBegin(LinkNode node)
        {
            // Proceed makes Revit also walk the geometry of linked models.
            return RenderNodeAction.Proceed;
        }

        public void OnLinkEnd(LinkNode node)
        {
        }

        public void OnRPC(RPCNode node)
        {
        }

        public RenderNodeAction OnViewBegin(ViewNode node)
        {
            // Sets the tessellation detail for the whole view to 4; a higher value gives finer
            // meshes.
            node.LevelOfDetail = 4;
            return RenderNodeAction.Proceed;
        }

        public void OnViewEnd(ElementId elementId)
        {
        }

        private static Color DefaultColor = new Color(127, 127, 127);

        public bool Start()
        {
            // Returning true lets the export begin.
            return true;
        }

        public void OnMaterial(MaterialNode node)
        {
            try
            {
                double dValue = 0;
                // The face displacement is -2 for structural framing, -5 for structural columns
                // and 0 for anything else. It is set before the material is converted, and errors
                // are swallowed so that one bad material does not stop the export.
                switch (m_sCategoryName)
                {
                    case "结构框架":
                        dValue = -2;
                        break;
                    case "结构柱":
                        dValue = -5;
                        break;
                    default:
                        break;
                }
                m_transElement.SetSpecialFaceDisplacement(dValue);

                //设置基础的材质
                m_transElement.ConvertMaterial(node);
            }
            catch (Exception)
            {
            }
        }

        public void OutPutTestStr(string str)
        {
            // Writes to the export operator's log, so SetData must already have run.
            m_pbimExportOpr.OutPutLog(str);
        }
    }
}

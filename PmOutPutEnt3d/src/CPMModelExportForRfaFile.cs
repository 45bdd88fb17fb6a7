/*
 * Implements Revit's IExportContext, so that a custom export walks a 3D view and streams each
 * element into a CPBimExportOpr output. SetData must run first: it binds the document, output path
 * and CTransElement converter. Revit then drives the element, instance, face, material and
 * polymesh callbacks, and Finish writes project-level records. OnElementBegin filters each
 * element, prepares colour and material state and hands the element to CTransElement, while the
 * nested callbacks forward geometry and materials to it. OnElementEnd takes the accumulated
 * display buffer, resolves floor, component type, id and parameters, and inserts one entity. The
 * current element id and category name are kept in fields so that later callbacks can read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using PmOutPutEnt3d;
using System.Runtime.InteropServices;
using PmOutPutEnt3d.Common;
using VeldeVo.MainModel.RevitControlService;
using VeldeVo.MainModel.RevitControlService.CommonClass;
using VeldeVo.Common.MFCDll;
using VeldeVo.Common.Geometry;
using Autodesk.Revit.DB.Structure;
using VeldeVo.Common.CADBase;
using VeldeVo.ImportExport.OutputInterface;
using Autodesk.Revit.UI;
using PmOutPutEnt3d.ObjExport;
using VeldeVo.CivilProject.Calc.Common.CivilRFactory;
using VeldeVo.CivilProject.Calc.Common;
using VeldeVo.Common.RevitClass.Utils;

namespace PmOutPutEnt3d
{
    /// <summary>
    /// 用于构建Rfa文件信息
    /// </summary>
    public class CPMModelExportForRfaFile : IExportContext
    {
        private static Color DefaultColor = new Color(127, 127, 127);
        /// <summary>
        /// Set to true by OnElementEnd each time it inserts an entity with a non-empty display
        /// buffer; nothing in this class sets it back to false.
        /// </summary>
        public bool HasShowEnt
        {
            get { return hasShowent; }
            set { hasShowent = value; }
        }
        /// <summary>
        /// Optional progress callback; OnElementBegin calls it once every 101 accepted elements,
        /// passing the count 101, and then restarts the count at 0.
        /// </summary>
        public  CPMModelExport.DoShowProcess_Delegate m_ShowProcessDelegate;
        /// <summary>
        /// When set, it supplies the floor id in BuildGJParmInfo, but only for elements whose
        /// component id lookup yields -1.
        /// </summary>
        public RevitFloorId RevitFloorId { get; set; }
        /// <summary>
        /// Empty until Finish fills it from the document's link information and also writes it as a
        /// project value.
        /// </summary>
        public string LinkInfo { get; set; }
        /// <summary>
        /// Created by the UIApplication overload of SetData; while it is null, GetParam returns
        /// null and no type properties are added.
        /// </summary>
        private PropertyControl propertyControl;
        public UIApplication uiApp;
        /// <summary>
        /// Stores the three values in the fields of the same meaning below, replacing their
        /// defaults.
        /// </summary>
        public void SetReductPare(int minPointReduct,int minPolyonReduct,double percent_reduct)
        {
            m_minPointReduct = minPointReduct;
            m_minPolyonReduct = minPolyonReduct;
            m_percent_reduct = percent_reduct;
        }

        /// <summary>
        /// Maps a Revit level element id to a floor id; the entry under key -1000, if present,
        /// serves as the fallback floor for levels that are not in the map.
        /// </summary>
        private Dictionary<int, int> m_LevelMap = new Dictionary<int, int>();
        public RevitComTypeOpr m_RevitComTypeOpr = new RevitComTypeOpr();
        public RevitComId m_RevitComId = new RevitComId();
        /// <summary>
        /// Initialised with the document and m_view3d in SetData, and passed to GetSpecGJColor for
        /// special component colours.
        /// </summary>
        private RevitMapFilterOp m_RevitMapFilter = new RevitMapFilterOp();
        int m_minPointReduct = 100000000;
        int m_minPolyonReduct = 100000000;
        double m_percent_reduct = 1;
        /// <summary>
        /// Used by Finish to read the link information and to export the section box of m_view3d.
        /// </summary>
        ExplorHelp help = new ExplorHelp();
        /// <summary>
        /// Leaves the document unset; SetData must be called before the export callbacks run,
        /// because they dereference m_doc, m_transElement and m_pbimExportOpr.
        /// </summary>
        public CPMModelExportForRfaFile()
        {
            m_doc = null;
            m_CurElementId = null;
            m_bIsExportMTL = false;
            LinkInfo = "";
        }

        /// <summary>
        /// Appends one PmGJParm per property row that GetParam returns for the element type at the
        /// given level, each tagged ParmType 2 with its value as text; nothing is added when
        /// GetParam yields null.
        /// </summary>
        protected void SetParam(Document doc, ElementId eleid, int comtype, ElementId levelId, ref List<PmGJParm> gjParamList)
        {

            var p = GetParam(doc, eleid, comtype, levelId);
            if (p != null)
            {
                foreach (VeldeVo.MainModel.EntData.Property.PropertyRow pr in p)
                {
                    var parm = new PmGJParm();
                    parm.ParmType = 2;//属性没有继承
                    parm.ParmName = pr.FieldName;
                    parm.ParmValue = pr.PropertyValue.ToString();
                    gjParamList.Add(parm);
                }
            }
        }

        /// <summary>
        /// Converts the curve's two end points to CPoint3d and pairs them with the bulge computed
        /// from the same curve.
        /// </summary>
        CBorder CreateBorder(Autodesk.Revit.DB.Curve curve)
        {
            CPoint3d start = CADBaseUtils.CreatePoint3d(curve.GetEndPoint(0), false);
            CPoint3d end = CADBaseUtils.CreatePoint3d(curve.GetEndPoint(1), false);
            double bulge = VeldeVo.Common.Geometry.SimpleGeo.GeomUtils.GetBulge(curve);
            return new CBorder(start, end, bulge);
        }

        /// <summary>
        /// Looks up export properties of an element type for one level. A comtype of 0 is replaced
        /// by the value read from the type, and if it is still 0 the result is null. The result is
        /// also null when the control is missing, or when the ids do not resolve to a Level and an
        /// ElementType. The dictionary is indexed with the single level passed in, so the call
        /// expects that level back as a key and throws if it is absent.
        /// </summary>
        VeldeVo.MainModel.EntData.Property.PropertyS GetParam(Document doc, ElementId eleid, int comtype, ElementId levelId)
        {
            if (propertyControl == null)
            {
                return null;
            }
            var elemType = doc.GetElement(eleid) as ElementType;
            if (comtype == 0)
            {

               comtype = RevitElementCommon.ReadRarm(elemType);
            }
            if (comtype == 0)
            {
                return null;
            }
            var level = doc.GetElement(levelId) as Level;
            Dictionary<Level, VeldeVo.MainModel.EntData.Property.PropertyS> dict = new Dictionary<Level, VeldeVo.MainModel.EntData.Property.PropertyS>();
            VeldeVo.MainModel.EntData.Property.PropertyS result = null;
            if (level != null && elemType != null)
            {
                if (propertyControl == null)
                {
                    propertyControl = new PropertyControl(uiApp, false);
                }

                dict = propertyControl.GetElementTypePropertySForExport(elemType, (VeldeVo.MainModel.EntData.PmComTypeEnum)comtype, new List<Level> { level });

                result = dict[level];
            }
            return result;
        }

        /// <summary>
        /// Fills the entity fields for one element and serialises its parameters into paramArchive.
        /// Component type and id come from the per-element registries, the floor id from
        /// RevitFloorId or m_LevelMap, the handle is the element id as text and the name is the
        /// element name. The registry lookups use m_CurElementId, set by OnElementBegin, rather
        /// than the element argument, so the two must refer to the same element. Returns true in
        /// every path.
        /// </summary>
        protected bool BuildGJParmInfo(Autodesk.Revit.DB.Element curFamilyInstance, string sCategoryName
            ,string sFamilyName, int iLevelId, ref int iFloorId, ref int iComType, ref int iComId, ref string temGJName, ref string temHandleInfo, ref CPmArchiveBase paramArchive)
        {
            iComType = 0;

            // The base registration runs before TryRegComType, which writes the resolved component
            // type into iComType.
            m_RevitComTypeOpr.TryRegBComType(m_CurElementId, sCategoryName);
            m_RevitComTypeOpr.TryRegComType(m_CurElementId, sCategoryName,sFamilyName, ref iComType);

            iComId = 0;
            m_RevitComId.GetComId(m_CurElementId, ref iComId);


            // Example: with RevitFloorId set and a component id of -1, the floor comes from
            // RevitFloorId; otherwise level 12345 is looked up in m_LevelMap, then the -1000 entry
            // is tried, and iFloorId ends as 0 when both lookups miss.
            iFloorId = 0;
            if (RevitFloorId != null && iComId == -1)
            {
                iFloorId = RevitFloorId.ReturnFloorId(m_CurElementId, new ElementId(iLevelId));
            }
            else if (!m_LevelMap.TryGetValue(iLevelId, out iFloorId))
            {
                m_LevelMap.TryGetValue(-1000, out iFloorId);
            }

            RevitParams revitParams = new RevitParams(curFamilyInstance);
            temHandleInfo = m_CurElementId.IntegerValue.ToString();
            List<PmGJParm> parmList = revitParams.ToParmList();
            // Type-level properties are appended after the instance parameters, using the
            // component type just resolved; a 0 there makes GetParam read the type itself.
            SetParam(m_doc, curFamilyInstance.GetTypeId(), iComType, new ElementId(iLevelId), ref parmList);


            //获取实例的族名称和类型名称

            temGJName = curFamilyInstance.Name;

            revitParams.Dispose();

            VeldeVo.MainModel.EntData.PmComTypeEnum temComType = default(VeldeVo.MainModel.EntData.PmComTypeEnum);
            if (!VeldeVo.CivilProject.Calc.Common.CivilRFactory.FactoryDirector.GetComTypeId(m_doc, curFamilyInstance, ref temComType))
            {
                var comTmp = new PmGJParm();
                comTmp.ParmName = "sComType";
                comTmp.ParmValue = ((int)temComType).ToString();
            }

            // The archive holds the parameter count first and then each parameter in list order,
            // so a reader must parse it in that order.
            paramArchive.AddData(parmList.Count);

            foreach (PmGJParm gjTem in parmList)
            {
                gjTem.ToArchive(ref paramArchive);
            }
            revitParams.Dispose();

            return true;

        }

        /// <summary>
        /// Replaces the caller's list with a new one holding every floor id in m_LevelMap, in
        /// dictionary enumeration order; repeated floor ids are kept.
        /// </summary>
        public void GetFloorIdArr(ref List<int> floorIdArr)
        {
            floorIdArr = new List<int>();
            foreach (int data in m_LevelMap.Values)
            {
                floorIdArr.Add(data);
            }
        }

        /// <summary>
        /// Passes m_LevelMap to the shared helper together with the axis bytes and their length;
        /// the floor ids later read by BuildGJParmInfo and GetFloorIdArr come from this map.
        /// </summary>
        public void BuildFloorInfo(Document doc,byte[] pAxisData, int iAxisDataLength)
        {
            ExplorHelp.BuildFloorInfoHelp(doc, pAxisData, iAxisDataLength, m_LevelMap);
        }

        /// <summary>
        /// Binds the active document of the UI application and optionally restricts export to the
        /// given ids. It then runs the document overload and creates the property control. uiApp is
        /// assigned before the other overload runs because CTransElement is built with it. m_view3d
        /// should already be set, as both overloads pass it to the map filter.
        /// </summary>
        public void SetData(UIApplication uiapp,string strPath,bool bIsExportMTL,int iTextureMode, string sTextureDir,bool bOutPutCloud, List<int> elementidList = null,bool buildTopology=true)
        {
            uiApp = uiapp;
            m_doc = uiApp.ActiveUIDocument.Document;
            systemcolor = new SystemColor(m_doc);
            // A null list leaves any earlier filter in place; otherwise only elements whose
            // integer id is in this list are exported.
            if (elementidList != null)
            {
                this.needOutPutElementId = elementidList;
            }

            this.SetData(m_doc, strPath, bIsExportMTL, iTextureMode, sTextureDir, bOutPutCloud, buildTopology);
            if (propertyControl == null)
            {
                propertyControl = new PropertyControl(uiapp, false);
            }
            m_RevitMapFilter.InitData(m_doc, m_view3d);
        }

        /// <summary>
        /// Starts a fresh output: it creates a new CPBimExportOpr and CTransElement and opens the
        /// output at strPath, using the project's UniqueId as handle (empty without project
        /// information) and the MTL flag as 1 or 0. It then begins the PMOutPutInterface output.
        /// Called on its own, it keeps whatever uiApp held before.
        /// </summary>
        public void SetData(Document doc,string strPath,bool bIsExportMTL,int iTextureMode, string sTextureDir,bool bOutPutCloud, bool buildTopology=true)
        {
            m_doc = doc;
            m_strPath = strPath;
            m_RevitMapFilter.InitData(doc, m_view3d);
            int iIsMTL = bIsExportMTL ? 1 : 0;
            string sHandle = string.Empty;
            if (m_doc.ProjectInformation != null)
            {
                sHandle = m_doc.ProjectInformation.UniqueId;
            }

            systemcolor = new SystemColor(m_doc);

            m_pbimExportOpr = new CPBimExportOpr();
            m_transElement = new CTransElement(uiApp, m_doc, m_pbimExportOpr, bIsExportMTL, buildTopology, true);
            m_pbimExportOpr.InitOutPut(m_strPath, sHandle, iIsMTL);
            PMOutPutInterface.BeginOutPut(m_strPath);
        }

        /// <summary>
        /// Writes two fixed version records, the document file name without its folder and the link
        /// information, then exports the section box of m_view3d.
        /// </summary>
        public void Finish()
        {
            m_pbimExportOpr.InsertProfessionVer("exportinterfaceversion", "1");
            m_pbimExportOpr.InsertProfessionVer("exportsoft", "revit");
            string s_file = System.IO.Path.GetFileName(m_doc.PathName);
            m_pbimExportOpr.AddProjetInfo_ParmValue("FileName", s_file);

            LinkInfo = help.GetLinkInfo(m_doc);
            m_pbimExportOpr.AddProjetInfo_ParmValue("LinkeInfo", LinkInfo);
            help.ExplortSectionBox(m_view3d);
        }

        /// <summary>
        /// The export is never cancelled from this context.
        /// </summary>
        public bool IsCanceled()
        {
            return false;
        }
        public void OnDaylightPortal(DaylightPortalNode node)
        {
        }

        /// <summary>
        /// Decides whether Revit descends into an element and prepares per-element state. Elements
        /// outside the id filter, and those rejected by Util.CheckElementIsOutPut, are skipped;
        /// otherwise CTransElement.BeginElement decides. It records m_CurElementId and the category
        /// name, which SetCoverMaterial, OnMaterial and BuildGJParmInfo read later. When the
        /// element has no category, m_sCategoryName keeps the previous element's value.
        /// </summary>
        public RenderNodeAction OnElementBegin(ElementId elementId)
        {
            if (needOutPutElementId != null && !needOutPutElementId.Contains(elementId.IntegerValue))
            {
                return RenderNodeAction.Skip;
            }

            m_iCurOutPutPos++;
            if (this.m_iCurOutPutPos > 100 && this.m_ShowProcessDelegate != null)
            {
                this.m_ShowProcessDelegate.Invoke(this.m_iCurOutPutPos, "导出模型中");
                this.m_iCurOutPutPos = 0;
            }

            m_CurElementId = elementId;
            Autodesk.Revit.DB.Element el = m_doc.GetElement(m_CurElementId);
            // Fallback names for a missing element or category.
            string sCategoryName = "其他";
            string sFamilyName = "其他";


            if(el != null)
            {
                if(el.Category != null)
                {
                    sCategoryName = el.Category.Name;
                    m_sCategoryName = sCategoryName;
                    sFamilyName = el.Name;
                    var level = m_doc.GetElement(el.LevelId) as Level;
                    if (level != null)
                    {
                        int llevelid = el.LevelId.IntegerValue;
                    }
                    else
                    {
                        var par = el.get_Parameter(BuiltInParameter.FABRICATION_LEVEL_PARAM);
                        if (par != null)
                        {
                            int llevelid = par.AsElementId().IntegerValue;
                        }
                        else
                        {
                            par = el.get_Parameter(BuiltInParameter.RBS_REFERENCE_LEVEL_PARAM);
                            if (par != null)
                            {
                                int llevelid = par.AsElementId().IntegerValue;
                            }
                        }
                    }
                }

                
            }

            // Runs for every element that passes the id filter and before the output check, so the
            // override colour and transparency are already set on CTransElement when its geometry
            // arrives.
            SetCoverMaterial(el);

            int iMaterialNode = 0;
            ViewDetailLevel viwDet = ViewDetailLevel.Medium;
            // Floors and walls get a material named after the element name. It is created once, in
            // mid-grey or the category material's colour, and later elements with the same name
            // reuse it; FindMaterial reports -1 when the name is new.
            if (el is Floor || el is Autodesk.Revit.DB.Wall)
            {
                m_pbimExportOpr.FindMaterial(sFamilyName, ref iMaterialNode);
                if (-1 == iMaterialNode)
                {

                    Color txcolor = new Color(127, 127, 127);
                    if (el.Category != null && el.Category.Material != null)
                    {
                        txcolor = el.Category.Material.Color;
                    }
                    m_pbimExportOpr.InsertMaterial(sFamilyName,
                        txcolor.Red, txcolor.Green, txcolor.Blue,
                       0,
                        0, 0, 0,
                     "", 0, ref iMaterialNode);
                }
            }
            else if (el is ImportInstance)
            {
                // Import instances get the same find-or-create material, keyed by element name.
                m_pbimExportOpr.FindMaterial(sFamilyName, ref iMaterialNode);
                if (-1 == iMaterialNode)
                {

                    Color txcolor = new Color(127, 127, 127);
                    if (el.Category != null && el.Category.Material != null)
                    {
                        txcolor = el.Category.Material.Color;
                    }
                    m_pbimExportOpr.InsertMaterial(sFamilyName,
                        txcolor.Red, txcolor.Green, txcolor.Blue,
                       0,
                        0, 0, 0,
                     "", 0, ref iMaterialNode);
                }
            }
            else if (el is Autodesk.Revit.DB.RevitLinkInstance)
            {
                
            }
            else if (el is Autodesk.Revit.DB.ImportInstance)
            {
                var eleminst = el as Autodesk.Revit.DB.ImportInstance;
                ObjExport.IJtFaceEmitter jtEmmt = new ObjExporter();
                ObjExport.ElementObjControl objecontrol = new ElementObjControl(m_doc);
                objecontrol.setMaterialNode(iMaterialNode);
                Autodesk.Revit.DB.Options options = uiApp.Application.Create.NewGeometryOptions();
                options.DetailLevel = viwDet;
                int iExportEntNum = 0;
                objecontrol.ExportElementId(jtEmmt, m_CurElementId, options, ref iExportEntNum);
                int iDUMM = jtEmmt.GetObjInfo( iMaterialNode);
                jtEmmt.Dispose();
                objecontrol.Dispose();
            }


            // The category check runs after the colour and material work and receives
            // m_sCategoryName by reference.
            if (!Util.CheckElementIsOutPut(m_doc, elementId, ref m_sCategoryName))
            {
                return RenderNodeAction.Skip;
            }


            // From here the element's nested geometry callbacks accumulate in CTransElement until
            // OnElementEnd collects them.
            return m_transElement.BeginElement(el);
        }
        /// <summary>
        /// Counts accepted elements since the last progress report.
        /// </summary>
        int m_iCurOutPutPos = 0;
        bool hasShowent=false;
        /// <summary>
        /// Built from the document in SetData and used by GetSpecGJColor.
        /// </summary>
        SystemColor systemcolor;

        /// <summary>
        /// Sets colour and transparency overrides from m_view3d's category overrides. The parent
        /// category is read first and the element's own category second, so a valid own-category
        /// colour wins. A valid projection fill colour is used when a fill pattern is set, or when
        /// the category name contains none of floor, wall, structural column or structural framing.
        /// Transparency is taken only when above 0; for example, parent 30 and own 0 gives 30. A
        /// special component colour overrides both, failures are swallowed, and the colour stays
        /// null when nothing applies.
        /// </summary>
        private void SetCoverMaterial(Autodesk.Revit.DB.Element curFamilyInstance)
        {
            Autodesk.Revit.DB.Color txcolor = null;
            int transparency = 0;
            try
            {
                Autodesk.Revit.DB.Color color = null;
                double dtransparency = 0.0;
                if (curFamilyInstance.Category.Parent != null)
                {
                    OverrideGraphicSettings ogs = m_view3d.GetCategoryOverrides(curFamilyInstance.Category.Parent.Id);
                    color = RevitVerUtil.OGSGetProjectionFillColor(ogs);
                    double dTransparency = ogs.Transparency;
                    dtransparency = dTransparency;
                    if (color.IsValid)
                    {
                        int fillPatternId = -1;
                        fillPatternId = ogs.ProjectionFillPatternId.IntegerValue;
						// Compares against m_sCategoryName, which OnElementBegin set for this
						// element just before.
						if (fillPatternId != -1 || (!m_sCategoryName.Contains("楼板") && !m_sCategoryName.Contains("墙") && !m_sCategoryName.Contains("结构柱") && !m_sCategoryName.Contains("结构框架")))
						{
							txcolor = color;
						}
                    }
                    if (dtransparency > 0)
                    {
                        transparency = (int)dtransparency;
                    }
                }
                OverrideGraphicSettings ogs2 = m_view3d.GetCategoryOverrides(curFamilyInstance.Category.Id);
                color = RevitVerUtil.OGSGetProjectionFillColor(ogs2);
                double dTransparency2 = ogs2.Transparency;
                dtransparency = dTransparency2;
                if (color.IsValid)
                {
                    int fillPatternId = -1;
                    fillPatternId = ogs2.ProjectionFillPatternId.IntegerValue;
					if (fillPatternId != -1 || (!m_sCategoryName.Contains("楼板") && !m_sCategoryName.Contains("墙") && !m_sCategoryName.Contains("结构柱") && !m_sCategoryName.Contains("结构框架")))
					{
						txcolor = color;
					}
                }
                if (dtransparency > 0)
                {
                    transparency = (int)dtransparency;
                }
            }
            catch
            { }
            #region 添加特殊构件颜色设置
            Autodesk.Revit.DB.Color color2 = null;
            double dTransparency3 = 0.0;
            try
            {
                // A match replaces the colour outright, but its transparency replaces the earlier
                // value only when above 0.
                if (ExplorHelp.GetSpecGJColor(this.systemcolor, this.m_RevitMapFilter, m_sCategoryName, m_CurElementId, m_doc, ref color2, ref dTransparency3))
                {
                    txcolor = color2;
                    if (dTransparency3 > 0.0)
                    {
                        transparency = (int)dTransparency3;
                    }
                }
            }
            catch
            { }
            #endregion
            m_transElement.SetSpecialColor(txcolor);
            m_transElement.SetSpecialTransparency(transparency);
        }


        /// <summary>
        /// Returns the element's own LevelId when it is not -1. Otherwise it returns the first
        /// parameter in this array that exists on the element, read as an element id, so the array
        /// order sets priority. When none exists the result is -1000, the fallback key used with
        /// m_LevelMap. Exceptions from a lookup only move on to the next parameter.
        /// </summary>
        private static int GetElementLeveId(Autodesk.Revit.DB.Element elem)
        {
            int iLevelId = -1000;
            if (elem.LevelId.IntegerValue != -1)
            {
                return elem.LevelId.IntegerValue;
            }

            var levelParams = new Autodesk.Revit.DB.BuiltInParameter[]
            {
                BuiltInParameter.RBS_REFERENCE_LEVEL_PARAM
                ,BuiltInParameter.HOST_REFERENCE_LEVEL_PARAM
                ,BuiltInParameter.FABRICATION_LEVEL_PARAM
                ,BuiltInParameter.FAMILY_HOST_REFERENCE_LEVEL_PARAM
                ,BuiltInParameter.SCHEDULE_LEVEL_PARAM
                ,BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM
                ,BuiltInParameter.WALL_BASE_CONSTRAINT
            };
            foreach (var builtip in levelParams)
            {
                try
                {
                    Parameter parameter = elem.get_Parameter(builtip);
                    if (parameter != null)
                    {
                        return parameter.AsElementId().IntegerValue;
                    }
                }
                catch (System.Exception)
                {

                    
                }
            }
            return iLevelId;
        }

        /// <summary>
        /// Ends the element started in OnElementBegin and, when CTransElement produced geometry,
        /// builds and inserts one CEntityStruct. Ids outside the filter and stair runs return
        /// without calling EndElement. The level id comes from LevelId when it resolves to a Level,
        /// and from GetElementLeveId otherwise.
        /// </summary>
        public void OnElementEnd(ElementId elementId)
        {
            if (needOutPutElementId != null && !needOutPutElementId.Contains(elementId.IntegerValue))
            {
                return ;
            }
            string sCategoryName = "其他";
            string sFamilyName = "其他";
            Autodesk.Revit.DB.Element curFamilyInstance = m_doc.GetElement(elementId);
            if (curFamilyInstance is Autodesk.Revit.DB.Architecture.StairsRun)
            {
                return;
            }
            int iLevelId = -1000;
            var level = m_doc.GetElement(curFamilyInstance.LevelId) as Level;
            if (level != null)
            {
                iLevelId = curFamilyInstance.LevelId.IntegerValue;
            }
            else
            {
                iLevelId = GetElementLeveId(curFamilyInstance);
            }

            CShowEntBuffer temCshowBuffer = m_transElement.EndElement(curFamilyInstance);
            if (!temCshowBuffer.IsEmpty())
            {
                CEntityStruct temEnt = new CEntityStruct();
                CPmArchiveBase archiveParm = new CPmArchiveBase();
                // The category and family names come from the element when it has a category,
                // otherwise they stay "其他", and stairs are then renamed to the family name.
                if (curFamilyInstance.Category != null)
                {
                    sCategoryName = curFamilyInstance.Category.Name;
                    sFamilyName = curFamilyInstance.Name;
                }
                // Writes floor, type, id, name and handle straight into the entity's fields
                // through the ref arguments.
                BuildGJParmInfo(curFamilyInstance, sCategoryName, sFamilyName, iLevelId, ref temEnt._floorID, ref temEnt._comtype, ref temEnt._comid, ref temEnt._name, ref temEnt._handle, ref archiveParm);
                if (curFamilyInstance is Autodesk.Revit.DB.Architecture.Stairs)
                {
                    temEnt._name = sFamilyName;
                }
                // The archive is copied into a byte array of its exact length before being
                // disposed, and the entity keeps that array.
                int iDataLen = archiveParm.GetDataLen();
                byte[] pLayerTableData = new byte[iDataLen];
                archiveParm.GetSafePtrData(ref pLayerTableData);
                archiveParm.Dispose();

                temEnt._paramBuffer = pLayerTableData;
                temEnt._paramBufferLength = iDataLen;

                temEnt._show3dBuffer = temCshowBuffer;

                // 304.8 is millimetres per foot, converting Revit's internal feet; the scale is
                // set before InsertEntity reads the entity.
                temCshowBuffer.SetScale(304.8f);

                int idummy = -1;
                this.m_pbimExportOpr.InsertEntity(temEnt, ref idummy);
                this.HasShowEnt = true;
            }
            // The buffer is disposed whether or not an entity was inserted.
            temCshowBuffer.Dispose();
        }

        public RenderNodeAction OnInstanceBegin(InstanceNode node)
        {
            return m_transElement.BeginInstance(node);
        }

        public void OnInstanceEnd(InstanceNode node)
        {
            m_transElement.EndInstance(node);
        }
        public void OnPolymesh(PolymeshTopology node)
        {
            m_transElement.ConvertPolymesh(node);
            // The node is disposed once its mesh has been converted.
            node.Dispose();
        }
        public RenderNodeAction OnFaceBegin(FaceNode node)
        {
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
            // Link nodes are entered rather than skipped.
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
            // 15 is the top of the 0–15 range that ViewNode.LevelOfDetail accepts, asking Revit
            // for its finest tessellation.
            node.LevelOfDetail = 15;
            return RenderNodeAction.Proceed;
        }

        public void OnViewEnd(ElementId elementId)
        {
        }

        public bool Start()
        {
            // Returning true lets the export proceed.
            return true;

        }

        /// <summary>
        /// Sets a face displacement from the current category before converting the material: -2
        /// for structural framing, -5 for structural columns and 0 otherwise. Any exception is
        /// swallowed, and the export carries on with the next node.
        /// </summary>
        public void OnMaterial(MaterialNode node)
        {
            try
            {
                double distace = 0.0;
                switch (m_sCategoryName)
                {
                    case "结构框架":
                        distace = -2;
                        break;
                    case "结构柱":
                        distace = -5;
                        break;
                }
                m_transElement.SetSpecialFaceDisplacement(distace);
                m_transElement.ConvertMaterial(node);
                
                
            }
            catch (System.Exception)
            {
                
            }
        }
        /// <summary>
        /// Writes a line to the exporter's log; SetData must have created the exporter first.
        /// </summary>
        public void OutPutTestStr(string str)
        {
            m_pbimExportOpr.OutPutLog(str);
        }
        private Document m_doc;
        /// <summary>
        /// Must be assigned before SetData, which passes it to the map filter, and before export,
        /// since SetCoverMaterial and Finish read it.
        /// </summary>
        public View3D m_view3d;
        private string m_strPath;
        /// <summary>
        /// Set by OnElementBegin and read until the next element begins.
        /// </summary>
        private Autodesk.Revit.DB.ElementId m_CurElementId;
        private string m_sCategoryName;
        private bool m_bIsExportMTL;
        /// <summary>
        /// Null means every element is exported.
        /// </summary>
        private List<int> needOutPutElementId;
        private CPBimExportOpr m_pbimExportOpr;
        private CTransElement m_transElement;
    }


}

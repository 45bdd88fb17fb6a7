/*
 * Exports the document's mechanical equipment, plumbing fixtures and electrical equipment to an
 * external dataset through the FenleVio import interface. DataIni must run first. It stores the
 * level table, gathers the instances and drops those whose symbol is marked as a civil component.
 * It then gives each kept instance a family record, which is shared by all instances of the same
 * symbol on the same resolved floor. DoMepExport then works in two transactions: the first
 * registers each shared record once to get a component id, and the second adds every instance with
 * a parameter map built by GetDotParmMap. Failures are logged per instance rather than stopping
 * the export.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using VeldeVo.MainModel.FamilyManager;
using CyreFen.PmControlService;
using VeldeVo.Common.CommonClass;
using VeldeVo.Common.RevitClass;
using VeldeVo.Common.RevitClass.CommonRevitClass;
using VeldeVo.Common.RevitClass.Utils;
using VeldeVo.MainModel.EntData;
using VeldeVo.MainModel.RevitControlService.CommonClass;
using VeldeVo.MepProject.ControlService;
using VeldeVo.MepProject.EntData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyreFen.MepExportControl
{
    public class BimMepEquipmentExportContorl : Interface.MepExport
    {
        /// <summary>
        /// Holds one entry per distinct symbol and resolved level. Instances point at these same
        /// objects, so a ComId written in DoMepExport reaches every instance sharing the entry.
        /// </summary>
        public List<FamilyData> equipmentFamilyDatas;
        /// <summary>
        /// Filled by DataIni and replaced on each call; DoMepExport walks it twice.
        /// </summary>
        public List<EquipmentInstanceData> equipmentInstanceDatas;

        private EquipmentControlService EquipmentControl;
        /// <summary>
        /// Categories passed to the instance query in DataIni.
        /// </summary>
        private BuiltInCategory[] builtInCategories;
        private int[] comTypeInCivil;
        /// <summary>
        /// doc and mainDoc both hold the active document, and GetElement lookups use either one
        /// interchangeably.
        /// </summary>
        private Document doc;
        private Document mainDoc;
        private UIApplication uiApp;
        /// <summary>
        /// Set by DataIni and used to map heights to levels and levels to floor ids, so DataIni
        /// must come before DoMepExport.
        /// </summary>
        private VeldeVo.CivilProject.Calc.Common.CivilData.RevitLevel revitLevel;
        /// <summary>
        /// Set just before each GetComId_FamilyName call so the ground-height lookup uses the
        /// instance rather than the symbol. It is not cleared afterwards.
        /// </summary>
        private ElementId currentInstanceId;

        public BimMepEquipmentExportContorl(UIApplication uiApp)
        {
            this.uiApp = uiApp;
            // Needs an active UI document; otherwise this line throws.
            doc = mainDoc = uiApp.ActiveUIDocument.Document;
            EquipmentControl = new EquipmentControlService(uiApp);
            builtInCategories = new[] { BuiltInCategory.OST_MechanicalEquipment, BuiltInCategory.OST_PlumbingFixtures, BuiltInCategory.OST_ElectricalEquipment };
            // 设备上记录的类型是土建构件（普通构件）时不作安装设备导出
            comTypeInCivil = new[] { (int)PmComTypeEnum.PM_COM_COMM };
            equipmentFamilyDatas = new List<FamilyData>();
            equipmentInstanceDatas = new List<EquipmentInstanceData>();
        }

        /// <summary>
        /// Builds an EquipmentFamilyData for each collected instance and attaches it as
        /// EquipmentFamilySymbolData. It reuses an existing record when GetComId_FamilyName finds
        /// the same symbol on the same level.
        /// </summary>
        void FamilyDataIni()
        {
            if (equipmentInstanceDatas.Count == 0)
                return;   
            foreach (var item in equipmentInstanceDatas)
            {
                try
                {
                    EquipmentFamilyData equipmentFamily = new EquipmentFamilyData();
                    equipmentFamily.Name = item.Name;
                    equipmentFamily.LevelId = item.LevelId;

                    // If the element is not a family instance, the property reads below throw and
                    // the catch skips this instance without assigning a record.
                    Autodesk.Revit.DB.FamilyInstance equipmentInstance = doc.GetElement(item.Id) as Autodesk.Revit.DB.FamilyInstance;

                    equipmentFamily.CaragoryName = equipmentInstance.Category.Name;
                    equipmentFamily.FamilyTypeName = equipmentInstance.Symbol.Name;

                    // Name ends up as the family name, overwriting the instance name set above.
                    // The symbol Id is the key used for deduplication.
                    equipmentFamily.Name = equipmentInstance.Symbol.FamilyName;
                    equipmentFamily.Id = equipmentInstance.Symbol.Id;
                    equipmentFamily.IsExport = true;

                    FamilyInstance familyInstance = doc.GetElement(item.Id) as FamilyInstance;
                    List<MEPCurve> meps = null;

                    // A failure to read connections is treated as no connected curves, so
                    // classification falls through to the last branch.
                    try
                    {
                        meps = RevitCommon.GetConnectedMeps(familyInstance).ToList();
                    }
                    catch (Exception)
                    {
                        meps = new List<MEPCurve>();
                    }

                    PmComTypeEnum type = PmComTypeEnum.None;

                    // The component type is read from the instance first, then from its type
                    // element. If both give None, the type is classified from the first connected
                    // curve.
                    if (familyInstance != null)
                    {
                        type = (PmComTypeEnum)RevitElementCommon.ReadRarm(familyInstance);
                        if (type == PmComTypeEnum.None)
                        {
                            Element e = doc.GetElement(familyInstance.GetTypeId());
                            if (e != null)
                            {
                                type = (PmComTypeEnum)RevitElementCommon.ReadRarm(e);
                            }
                        }
                    }

                    if (type!= PmComTypeEnum.None)
                    {
                        equipmentFamily.ComType = (int)type;
                    }
                    else if (meps.Count > 0)
                    {
                        // Only the first connected curve decides. A drainage pipe gives Drainage,
                        // a water pipe Water and a heater pipe Heater; any other pipe type leaves
                        // ComType unchanged. Strong-electricity cable trays give
                        // PowerCommunication, other trays give Simple, and ducts give Air.
                        if (meps[0] is Pipe)
                        {
                            PmComTypeEnum pipeType = RevitElementCommon.GetParmType(meps[0]);
                            if (pipeType == PmComTypeEnum.DrainagePipe)
                            {
                                equipmentFamily.ComType = (int)PmComTypeEnum.Drainage;
                            }
                            else if (pipeType == PmComTypeEnum.WaterPipe)
                            {
                                equipmentFamily.ComType = (int)PmComTypeEnum.Water;
                            }
                            else if (pipeType == PmComTypeEnum.HeaterPipe)
                            {
                                equipmentFamily.ComType = (int)PmComTypeEnum.Heater;
                            }
                        }
                        else if (meps[0] is CableTray)
                        {
                            if (RevitCommon.IsStrongElectricity(meps[0] as CableTray))
                            {
                                equipmentFamily.ComType = (int)PmComTypeEnum.PowerCommunication;
                            }
                            else
                            {
                                equipmentFamily.ComType = (int)PmComTypeEnum.Simple;
                            }
                        }
                        else if (meps[0] is Duct)
                        {
                            equipmentFamily.ComType = (int)PmComTypeEnum.Air;
                        }
                    }
                    else
                    {
                        equipmentFamily.ComId = 0;
                    }

                    // Must be set before the call, which reads it for the height lookup when the
                    // level id is -1.
                    currentInstanceId = item.Id;
                    int count = GetComId_FamilyName(equipmentFamily);

                    // Example with two instances of one symbol on the same floor: the first call
                    // appends equipmentFamily and returns -1, so the item keeps that very object.
                    // The second call finds it at its index and shares it, discarding its own
                    // copy.
                    if (count != -1)
                    {
                        item.EquipmentFamilySymbolData = equipmentFamilyDatas[count] as EquipmentFamilyData;
                    }
                    else
                    {
                        item.EquipmentFamilySymbolData = equipmentFamily;
                    }
                }
                catch (Exception)
                {

                   
                }
               
               
            }
        }

        /// <summary>
        /// Returns the index of the matching entry in equipmentFamilyDatas, or -1 after appending
        /// familyData as a new entry. Before matching, LevelId is replaced by the level found from
        /// the height, so grouping is by resolved floor.
        /// </summary>
        private int GetComId_FamilyName(FamilyData familyData)
        {
            // A known level (id not -1) gives that level's height. Otherwise the instance's ground
            // height is used, falling back to the symbol Id when no instance id has been set.
            double dHeigth = 0;
            if(familyData.LevelId.IntegerValue != -1)
            {
                
                dHeigth=PmEntityData.GetLevelHeight(familyData.LevelId, mainDoc);
            }
            else
            {
                dHeigth = PmDotEntData.GetDotEntHeightGround(currentInstanceId ?? familyData.Id, mainDoc);
            }
           
            // When no level matches (index -1), LevelId is left as it was. It may stay -1, which
            // later makes DoMepExport log the instance as having no floor.
            int index =revitLevel.GetLevelIndex(dHeigth);
            if (-1 != index)
            {
                familyData.LevelId = revitLevel.levelDataArr[index].Id;
            }
            for (int j = 0; j < equipmentFamilyDatas.Count; j++)
            {
                FamilyData listedFamily = equipmentFamilyDatas[j];
                // A null level id ends the search, so such records are always appended and never
                // shared.
                if (familyData.LevelId == null)
                    break;

                if (listedFamily.LevelId == familyData.LevelId)
                {
                    if (listedFamily.Id == familyData.Id)
                        return j;
                }
            }
            // Appending the passed object itself is what lets the caller's item and later matches
            // share one record.
            equipmentFamilyDatas.Add(familyData);

            return -1;
        }

        /// <summary>
        /// Returns false if any step throws, including an element that is not a family instance
        /// during filtering. Lists already assigned before the failure stay in place.
        /// </summary>
        public override bool DataIni(VeldeVo.CivilProject.Calc.Common.CivilData.RevitLevel revitL)
        {
            try
            {
                revitLevel = revitL;
                equipmentInstanceDatas=EquipmentControl.GetEquipmentInstanceS(builtInCategories);
                // Keeps only instances whose symbol's recorded type is not in comTypeInCivil.
                equipmentInstanceDatas = equipmentInstanceDatas.Where(x=> !comTypeInCivil.Contains( RevitElementCommon.ReadRarm((mainDoc.GetElement(x.Id) as FamilyInstance).Symbol))).ToList();
                // Must run after revitLevel is set, since GetComId_FamilyName uses it.
                FamilyDataIni();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
         
        }

        /// <summary>
        /// Builds the per-instance parameter map for AddSimEntInfo and, as a side effect, stores
        /// the offset above the level in equipment.Offset. Returns null if any Add call reports
        /// failure.
        /// </summary>
        public FenleVio.Data.CBim_DetailParmMap GetDotParmMap(EquipmentInstanceData equipment)
        {
            bool bAdd = true;
            // The position is converted to millimetres for export, and the level height is
            // subtracted from its Z.
            XYZ ptBase = VeldeVo.Common.RevitClass.Utils.UnitTransUtils.PointFeetToMM(equipment.PtBase);
            double dHeight = VeldeVo.MainModel.EntData.PmEntityData.GetLevelHeight(equipment.EquipmentFamilySymbolData.LevelId, mainDoc);
            // Convert.ToInt32 rounds to nearest with ties to even. A base Z of 3500.5 over a level
            // at 3000 gives 500, and 3501.5 gives 502.
            equipment.Offset =Convert.ToInt32(ptBase.Z-dHeight) ;
            FenleVio.Data.CBim_DetailParmMap detailParm = new FenleVio.Data.CBim_DetailParmMap();
            // Each Add runs only while every earlier Add succeeded, because && short-circuits on
            // the first false.
            bAdd = bAdd && detailParm.AddIntValue(3U, equipment.EquipmentFamilySymbolData.ComId);
            bAdd = bAdd && detailParm.AddIntValue(4U, equipment.EquipmentFamilySymbolData.ComType);
            bAdd = bAdd && detailParm.AddXYZValue(20004U, ptBase);
            bAdd = bAdd && detailParm.AddDoubleValue(10072U, equipment.RotationAngle);//角度
            bAdd = bAdd && detailParm.AddDoubleValue(10025U, equipment.Offset);//偏移量
            bAdd = bAdd && detailParm.AddIntValue(33U, 1);

                #region 获取连接的管线

            FamilyInstance familyInstance = doc.GetElement(equipment.Id) as FamilyInstance;
            List<MEPCurve> meps = null;
            try
            {
                // As in FamilyDataIni, an error reading connections means no curves are reported.
                meps = RevitCommon.GetConnectedMeps(familyInstance).ToList();
            }
            catch (Exception)
            {
                meps = new List<MEPCurve>();
            }
                string idstr = "";
                string gjkdstr = "";
                string gjgdstr = "";
                List<XYZ> ptBases = new List<XYZ>();
                // For each connected curve, its id is appended as "|id" and its width and height
                // in millimetres as "value;". A unit direction vector is also stored, pointing
                // from the curve end nearer the equipment toward the farther end. Two curves with
                // ids 11 and 12 give "|11|12".
                foreach (MEPCurve mepCurve in meps)
                {
                    idstr = idstr + "|" + mepCurve.Id.IntegerValue.ToString();
                    Line line = RevitCommon.GetLine(mepCurve);
                    gjkdstr = gjkdstr + VeldeVo.Common.RevitClass.Utils.UnitTransUtils.FeetToMM(RevitCommon.GetWidth(mepCurve)).ToString() + ";";
                    gjgdstr = gjgdstr + VeldeVo.Common.RevitClass.Utils.UnitTransUtils.FeetToMM(RevitCommon.GetHeight(mepCurve)).ToString() + ";";
                    XYZ ptbase = line.GetEndPoint(0);
                    XYZ ptend = line.GetEndPoint(1);
                    XYZ ptFind = XYZ.Zero;

                    // If the start point is farther away, the end point is the near one, so the
                    // vector runs from end to start.
                    if (equipment.PtBase.DistanceTo(ptbase) > equipment.PtBase.DistanceTo(ptend))
                    {
                        ptFind = (ptbase - ptend).Normalize();
                    }
                    else
                    {
                        ptFind = (ptend - ptbase).Normalize();
                    }
                    ptBases.Add(ptFind);
                }

                // The three strings are added even with no connected curves, as empty strings. The
                // direction array is added only when there is at least one curve.
                bAdd = bAdd && detailParm.AddStringValue(50026U, idstr);
                bAdd = bAdd && detailParm.AddStringValue(40043U, gjkdstr);
                bAdd = bAdd && detailParm.AddStringValue(40045U, gjgdstr);

                if(ptBases.Count>0)
                    bAdd = bAdd && detailParm.AddArrayValue(40044U, ptBases.ToArray());


                #endregion

                if (bAdd)
                    return detailParm;
                return null;
        }

        /// <summary>
        /// Runs two passes: component registration inside one connect transaction, then instance
        /// export inside a BIM transaction. Any exception escaping a pass closes both transactions
        /// and returns false.
        /// </summary>
        public override bool DoMepExport()
        {
            try
            {
                FenleVio.DLLImportInterface.CSDataSetExportInterface.CreateConnectTransaction();
                foreach (EquipmentInstanceData equipment in equipmentInstanceDatas)
                {
                    // Records are shared, so once one instance's record gets a ComId, the ComId ==
                    // 0 test skips it for every other instance pointing at it.
                    if (equipment.EquipmentFamilySymbolData != null)
                    {
                        EquipmentFamilyData tempEquipmentData = equipment.EquipmentFamilySymbolData;
                        if ((tempEquipmentData.ComId == 0) && tempEquipmentData.IsExport)
                        {
                            Level lev = mainDoc.GetElement(tempEquipmentData.LevelId) as Level;
                            // A level id that is not a Level element, or an elevation in
                            // millimetres that matches no entry in revitLevel, leaves the record
                            // unregistered with ComId 0.
                            LevelData dotLeveldata = lev == null ? null : revitLevel.GetLevelByGjGd(UnitTransUtils.FeetToMM(lev.Elevation));
                            if (dotLeveldata != null)
                            {
                                tempEquipmentData.FloorId = dotLeveldata.FloorId;
                                List<FenleVio.DLLImportInterface.ParmInfo> parmUnits = new List<FenleVio.DLLImportInterface.ParmInfo>();
                                // The id comes from RevitComIdManger, keyed by level id and symbol
                                // id strings. A value of 0 means no id was issued, and
                                // registration is skipped.
                                int newTempComId = PmOutPutEnt3d.Common.RevitComIdManger.Instance.GetComId(tempEquipmentData.LevelId.IntegerValue.ToString(), tempEquipmentData.Id.ToString());
                                if (newTempComId != 0)
                                {
                                    // Registers the component with unit 个 and no extra parameters.
                                    // Only a result of 0 stores the id returned through the ref
                                    // argument.
                                    int iComAddResult = FenleVio.DLLImportInterface.CSDataSetExportInterface.RegGjAz(tempEquipmentData.Name, tempEquipmentData.ComType, tempEquipmentData.FloorId, "个", parmUnits, ref newTempComId);
                                    if (iComAddResult == 0)
                                    {
                                        tempEquipmentData.ComId = newTempComId;
                                    }
                                }

                            }
                        }
                    }
                }
                FenleVio.DLLImportInterface.CSDataSetExportInterface.DeleteConnectTransaction();
                FenleVio.DLLImportInterface.CSDataSetExportInterface.CreateConnectBIMTransaction();
                // TotalCount grows by every instance, including ones skipped below; ExportCount
                // grows only on success.
                FenleVio.EorrShowFrm.TotalCount += equipmentInstanceDatas.Count;
                foreach (EquipmentInstanceData equipment in equipmentInstanceDatas)
                {
                    try
                    {
                        if (equipment.EquipmentFamilySymbolData != null)
                        {
                            // Skips are logged as id|name|message lines, here with a
                            // no-type-selected note. Instances without a record are skipped
                            // silently.
                            if (!equipment.EquipmentFamilySymbolData.IsExport)
                            {
                                TextWriteRead.instance.AddLine(string.Format("{0}|{1}|{2}", equipment.Id, equipment.Name, equipment.EquipmentFamilySymbolData.Name + ":没有选择对应类型"));
                                continue;
                            }
                            // A level id of -1 means no floor was resolved in GetComId_FamilyName.
                            if (equipment.EquipmentFamilySymbolData.LevelId.IntegerValue == -1)
                            {
                                TextWriteRead.instance.AddLine(string.Format("{0}|{1}|{2}", equipment.Id, equipment.Name, equipment.EquipmentFamilySymbolData.Name + "找不到所属楼层"));
                                continue;
                            }
                            EquipmentFamilyData dotFamilyData = equipment.EquipmentFamilySymbolData;
                            // Also updates equipment.Offset. When any parameter failed to add, the
                            // map passed on is null.
                            FenleVio.Data.CBim_DetailParmMap parmMap = GetDotParmMap(equipment);
                            int DetailParmErrCode = 0;
                            int uniqueId = FenleVio.DLLImportInterface.CSDataSetExportInterface.AddSimEntInfo(dotFamilyData.FloorId, dotFamilyData.ComType, dotFamilyData.ComId, equipment.Id.IntegerValue.ToString(), ref parmMap, ref DetailParmErrCode, false);
                            // A result of -1 means the instance was not added. The failure is
                            // logged only when the instance has not already been marked exported.
                            if (uniqueId != -1)
                            {
                                equipment.IsExport = true;
                                FenleVio.EorrShowFrm.ExportCount++;
                            }
                            else
                            {
                                if (!equipment.IsExport)
                                {
                                    TextWriteRead.instance.AddLine(string.Format("{0}|{1}|{2}", equipment.Id, equipment.Name, "导出失败"));
                                }
                            }


                        }
                    }
                    catch (Exception e)
                    {
                        // An exception for one instance is logged with line breaks removed, and
                        // the loop moves to the next instance.
                        TextWriteRead.instance.AddLine(string.Format("{0}|{1}|{2}", equipment.Id, equipment.Name, e.Message.Replace("\r\n", "")));
                    }


                }
                FenleVio.DLLImportInterface.CSDataSetExportInterface.DeleteConnectBIMTransaction();
                return true;
            }
            catch (Exception)
            {
                // Both transactions are closed here, whichever one was open when the exception
                // occurred.
                FenleVio.DLLImportInterface.CSDataSetExportInterface.DeleteConnectTransaction();
                FenleVio.DLLImportInterface.CSDataSetExportInterface.DeleteConnectBIMTransaction();
                return false;
            }
        }

        /// <summary>
        /// After this, DoMepExport throws on the null list inside its try and returns false.
        /// </summary>
        public override void Dispose()
        {
            equipmentFamilyDatas = null;
            equipmentInstanceDatas = null;
        }

      

    }
}

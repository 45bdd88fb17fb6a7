/*
 * Extends the base model export so each exported element also carries its material names and
 * location coordinates as extra parameters. SetParam lets the base class fill the list first. It
 * then reads the element through the inherited m_CurElementId and m_doc, gathers distinct material
 * names with GetElement_MatName, and appends up to two more entries, each with ParmType 9999.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using PmOutPutEnt3d;

namespace ProjectAutoScore
{
    class AutoSourceExport: CPMModelExport
    {
        /// <summary>
        /// Walks the element's geometry. A geometry instance recurses into its Symbol, so nested
        /// family geometry is searched too, and each solid face's MaterialElementId is resolved
        /// through m_doc. A face whose id resolves to no element adds nothing, and a name already
        /// in matNameList, compared exactly, is not added again.
        /// </summary>
        protected void GetElement_MatName(Autodesk.Revit.DB.Element element,ref List<string> matNameList)
        {
            Autodesk.Revit.DB.GeometryElement geoElement = element.get_Geometry(new Options());
            if (null != geoElement)
            {
                foreach (GeometryObject geoObj in geoElement)
                {
                    if (geoObj is Autodesk.Revit.DB.GeometryInstance)
                    {
                        Autodesk.Revit.DB.GeometryInstance inst = geoObj as Autodesk.Revit.DB.GeometryInstance;
                        GetElement_MatName(inst.Symbol,ref matNameList);
                    }
                    else if (geoObj is Autodesk.Revit.DB.Solid)
                    {
                        Autodesk.Revit.DB.Solid solid = geoObj as Autodesk.Revit.DB.Solid;
                        foreach (Face f in solid.Faces)
                        {
                            Element el = m_doc.GetElement(f.MaterialElementId);
                            if(null != el)
                            {
                                string temName = el.Name;
                                if (!matNameList.Exists(t => t == temName))
                                {
                                    matNameList.Add(temName);
                                }   
                            }
                        }
                    }
                }
            }
        }

        protected override void SetParam(Document doc, ElementId eleid, int comtype, ElementId levelId, 
                ref List<PmOutPutEnt3d.Common.PmGJParm> gjParamList)
        {
            base.SetParam(doc, eleid, comtype, levelId, ref gjParamList);
            Element element = m_doc.GetElement(m_CurElementId);
            List<string> matNameList = new List<string>(); 
            GetElement_MatName(element,ref matNameList);
            string strMatName = "";
            // Every name is followed by "||", so Concrete and Steel give "Concrete||Steel||". An
            // element with no materials gives an empty string, which is still added.
            foreach (string matName in matNameList)
            {
                strMatName = strMatName + matName + "||";
            }
            PmOutPutEnt3d.Common.PmGJParm dtMat = new PmOutPutEnt3d.Common.PmGJParm();
            dtMat.ParmType = 9999;
            dtMat.ParmName = "MatName";
            dtMat.ParmValue = strMatName.ToString();
            gjParamList.Add(dtMat);
            // 增加处理source中line和point的起止坐标
            if (null != element.Location)
            {
                if (element.Location is Autodesk.Revit.DB.LocationCurve)
                {
                    Autodesk.Revit.DB.Curve curve = (element.Location as Autodesk.Revit.DB.LocationCurve).Curve;
                    Autodesk.Revit.DB.XYZ startpoint = curve.GetEndPoint(0);
                    Autodesk.Revit.DB.XYZ endpoint = curve.GetEndPoint(1);
                    // Start point, then end point, with three decimals each and split by ";". A
                    // 10-unit line along X from the origin gives
                    // "0.000,0.000,0.000;10.000,0.000,0.000". string.Format uses the current
                    // culture's decimal separator.
                    string strLineInfo = string.Format("{0:0.000},{1:0.000},{2:0.000};{3:0.000},{4:0.000},{5:0.000}",
                        startpoint.X, startpoint.Y, startpoint.Z, endpoint.X, endpoint.Y, endpoint.Z);
                    PmOutPutEnt3d.Common.PmGJParm dtLine = new PmOutPutEnt3d.Common.PmGJParm();
                    dtLine.ParmType = 9999;
                    dtLine.ParmName = "lineInfo";
                    dtLine.ParmValue = strLineInfo;
                    gjParamList.Add(dtLine);
                }
                else if (element.Location is Autodesk.Revit.DB.LocationPoint)
                {
                    Autodesk.Revit.DB.XYZ locPoint = (element.Location as Autodesk.Revit.DB.LocationPoint).Point;
                    string strLocPoint = string.Format("{0:0.000},{1:0.000},{2:0.000}", locPoint.X, locPoint.Y, locPoint.Z);
                    PmOutPutEnt3d.Common.PmGJParm dtPoint = new PmOutPutEnt3d.Common.PmGJParm();
                    dtPoint.ParmType = 9999;
                    dtPoint.ParmName = "PointInfo";
                    dtPoint.ParmValue = strLocPoint;
                    gjParamList.Add(dtPoint);
                }
            }
        }
    }
}

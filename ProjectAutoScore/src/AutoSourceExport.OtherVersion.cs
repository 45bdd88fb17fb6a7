/*
 * Extends the base model export so that each element's parameter list gets extra entries of type
 * 9999: the distinct material names found on its solid faces and, when the element has a curve or
 * point location, its coordinates as text. SetParam lets the base class fill the list first, then
 * reads the current element through m_doc and m_CurElementId. GetElement_MatName walks the
 * geometry recursively and collects material names in the order they are first seen.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PmOutPutEnt3d;
using PmOutPutEnt3d.Common;
using System.Collections.Generic;

namespace ProjectAutoScore
{
    class AutoSourceExport : PmOutPutEnt3d.CPMModelExport
    {
        /// <summary>
        /// Recursive: a GeometryInstance leads to a call on its Symbol, and a Solid adds the
        /// material name of each face. All other geometry objects are ignored. Default Options are
        /// used.
        /// </summary>
        protected void GetElement_MatName(Element element, ref List<string> matNameList)
        {
            Options options = new Options();

            GeometryElement geomElem = element.get_Geometry(options);

            // When get_Geometry returns null, nothing is added for this element.
            if (null != geomElem)
            {
                // Enumerate top level geometry.               
                foreach (var geomObj in geomElem)
                {
                    // Handle top level instances:                 
                    if (geomObj is GeometryInstance)
                    {
                        GeometryInstance inst = geomObj as GeometryInstance;

                        // for elements modelled in place, all of the geometry is in the instance's symbol geometry:                   
                        GetElement_MatName(inst.Symbol, ref matNameList);
                    }
                    // Handle direct Solid geometry:                 
                    if (geomObj is Solid)
                    {
                        Solid solid = geomObj as Solid;

                        FaceArray faces = solid.Faces;
                        foreach (Face face in faces)
                        {
                            string temName;
                            // Faces whose material id resolves to no element are skipped.
                            Element el_mat = m_doc.GetElement(face.MaterialElementId);
                            if (null != el_mat)
                            {
                                temName = el_mat.Name;
                                // The duplicate check uses exact string equality, so a material on
                                // many faces is listed once, at its first position.
                                bool isExit = matNameList.Exists((string t) => { return t == temName; });
                                if (!isExit)
                                {
                                    matNameList.Add(temName);
                                }
                            }
                        }
                    }
                }
            }
        }


        protected override void SetParam(Document doc, ElementId eleid, int comtype, ElementId levelId, ref List<PmGJParm> gjParamList)
        {
            // The base entries come first; the extra entries are appended after them.
            base.SetParam(doc, eleid, comtype, levelId, ref gjParamList);
            Element m_curElement = m_doc.GetElement(m_CurElementId);

            //材料名
            List<string> nameMatList = new List<string>();
            GetElement_MatName(m_curElement, ref nameMatList);
            string matName = "";
            // Each name is followed by "||", including the last: Concrete and Steel give
            // "Concrete||Steel||". With no materials the value is an empty string, and the entry
            // is still added.
            foreach (var item in nameMatList)
            {
                matName += item + "||";
            }

            PmGJParm pgjParm = new PmGJParm();
            pgjParm.ParmType = 9999;
            pgjParm.ParmName = "MatName";
            pgjParm.ParmValue = matName.ToString();
            gjParamList.Add(pgjParm);

            #region 增加线和点的信息
            if (m_curElement.Location != null)
            {
                if (m_curElement.Location is LocationCurve)
                {
                    Autodesk.Revit.DB.Curve line = (m_curElement.Location as LocationCurve).Curve;
                    Autodesk.Revit.DB.XYZ start = line.GetEndPoint(0);
                    Autodesk.Revit.DB.XYZ end = line.GetEndPoint(1);
                    // Start point, then end point, in Revit internal units with three decimals; a
                    // curve from (0,0,0) to (10,0,3) gives "0.000,0.000,0.000;10.000,0.000,3.000".
                    string sInfo = string.Format("{0:0.000},{1:0.000},{2:0.000};{3:0.000},{4:0.000},{5:0.000}", start.X, start.Y, start.Z, end.X, end.Y, end.Z);


                    PmGJParm pgjParm2 = new PmGJParm();
                    pgjParm2.ParmType = 9999;
                    pgjParm2.ParmName = "lineInfo";
                    pgjParm2.ParmValue = sInfo;
                    gjParamList.Add(pgjParm2);
                }
                else if (m_curElement.Location is LocationPoint)
                {
                    Autodesk.Revit.DB.XYZ point = (m_curElement.Location as LocationPoint).Point;
                    string sInfo = string.Format("{0:0.000},{1:0.000},{2:0.000}", point.X, point.Y, point.Z);
                    PmGJParm pgjParm2 = new PmGJParm();
                    pgjParm2.ParmType = 9999;
                    pgjParm2.ParmName = "PointInfo";
                    pgjParm2.ParmValue = sInfo;
                    gjParamList.Add(pgjParm2); 
                }
            }
            #endregion
        }

    }
}

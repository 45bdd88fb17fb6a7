/*
 * Pairs a linked model's name with its transform.
 */
using Autodesk.Revit.DB;

namespace PmOutPutEnt3d
{
    public class PmRevitLinkInfo
    {
        public string m_strLinkName;
        public Autodesk.Revit.DB.Transform m_transFrom;
    }
}

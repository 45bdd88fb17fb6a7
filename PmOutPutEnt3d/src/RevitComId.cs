/*
 * Default mapping from a Revit element id to a component id: it reports success and sets -1 for
 * every element, and subclasses can override it.
 */
using VeldeVo.Common.RevitClass;
using VeldeVo.MainModel.RevitControlService;

namespace PmOutPutEnt3d
{
    public class RevitComId
    {
        public virtual bool GetComId(Autodesk.Revit.DB.ElementId eleId, ref int iComId)
        {
            iComId = -1;
            return true;
        }
    }
}

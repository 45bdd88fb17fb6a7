/*
 * Extends RefLevelIdDatas with a single public BeamRefData field and no logic.
 */
namespace VeldeVo.MainModel.CADCal
{
    public class RefOneDwgBeamDatas : RefLevelIdDatas
    {
        public BeamRefData BeamArr;
    }
}

/*
 * Holds one table row: a component name, its size text and a type code.
 */
using VeldeVo.Common.CADBase;


namespace VeldeVo.MainModel.CADCal
{
    public class DWTableRefData
    {
        public string GjName;
        public string GjSize;
        public int GjType;
    };




}

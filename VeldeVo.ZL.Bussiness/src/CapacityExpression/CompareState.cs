/*
 * Names six comparison states: none, equal, greater, less, and their inclusive forms.
 */
using VeldeVo.ZL.Entity.Entities.CellConfig;

namespace VeldeVo.ZL.Bussiness.CapacityExpression
{
    enum CompareState
    {
        CsNull,
        CsEqual,
        CsGreater,
        CsLess,
        CsGreateRorEqual,
        CsLesSorEqual,
    }
}

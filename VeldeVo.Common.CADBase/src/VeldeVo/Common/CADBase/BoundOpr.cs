/*
 * Declares an empty public class with no fields or methods.
 */
namespace VeldeVo.Common.CADBase
{
    public class BoundOpr
    {
    }
}

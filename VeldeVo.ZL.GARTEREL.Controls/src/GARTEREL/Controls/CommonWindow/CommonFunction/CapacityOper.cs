/*
 * Declares a public class with no members, fields or methods.
 */
namespace VeldeVo.ZL.GARTEREL.Controls.CommonWindow.CommonFunction
{
    public class CapacityOper
    {
    }
}

/*
 * Delegate type for callbacks that receive one string, specialchar, and return nothing.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public delegate void SetSpecialChar(string specialchar);
}

/*
 * Delegate type for handlers that take a sender and PrintFinishEventArgs and return nothing.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public delegate void PrintFinishEventHandle(object sender, PrintFinishEventArgs e);
}

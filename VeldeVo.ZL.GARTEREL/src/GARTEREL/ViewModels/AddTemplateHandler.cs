/*
 * Delegate type for handlers that take a sender and BeforeAddTemplateEventArgs and return nothing.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public delegate void AddTemplateHandler(object sender, BeforeAddTemplateEventArgs e);
}

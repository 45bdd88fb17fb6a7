/*
 * Delegate type for handlers that take a sender and ProjectBackupEventArgs and return nothing.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public delegate void ProjectBackupHandler(object sender, ProjectBackupEventArgs e);
}

/*
 * A plain managed record of one module's id, authorization status and message.
 */
namespace VeldeVo.General.MFCDll
{
    using ATL;
    using System.Runtime.CompilerServices;

    public class RefModuleAuthorizeInfo
    {
        public int Id;
        public int Authorize_status;
        public string Message;
    }
}

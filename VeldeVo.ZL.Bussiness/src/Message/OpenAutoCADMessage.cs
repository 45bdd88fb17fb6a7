/*
 * Carries no data; the message type alone signals the request.
 */
namespace VeldeVo.ZL.Bussiness.Message

{
    public class OpenAutoCADMessage

    {

    }
}

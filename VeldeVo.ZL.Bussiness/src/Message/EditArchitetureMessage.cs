/*
 * Declares an empty class; an instance carries no data, only its type.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    public class EditArchitetureMessage
    {
    }
}

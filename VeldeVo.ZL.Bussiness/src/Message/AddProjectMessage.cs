/*
 * Declares an empty message class, with no fields, properties or behavior.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
   public  class AddProjectMessage
    {
    }
}

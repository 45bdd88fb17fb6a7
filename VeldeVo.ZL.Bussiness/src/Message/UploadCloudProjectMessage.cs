/*
 * Empty message whose meaning rests entirely on its type.
 */
namespace VeldeVo.ZL.Bussiness.Message
{
    public class UploadCloudProjectMessage
    {
        public UploadCloudProjectMessage()
        {
        }
    }
}

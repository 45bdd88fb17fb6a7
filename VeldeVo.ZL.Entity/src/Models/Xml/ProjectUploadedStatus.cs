/*
 * Upload states 1 to 4. The value 0 names no member, so an unset field has no name.
 */
namespace VeldeVo.ZL.Entity.Models.Xml
{
    using System.Runtime.CompilerServices;

    public enum ProjectUploadedStatus
    {
        NotUploaded = 3,
        Unconnected = 4,
        Uploaded = 1,
        WaitUpload = 2
    }
}

/*
 * Grid display modes; Image is 0, so default(GridControlViewDisplayType) is Image.
 */
namespace VeldeVo.CloudClient.Model
{
    public enum GridControlViewDisplayType
    {
        Image,
        Table
    }
}

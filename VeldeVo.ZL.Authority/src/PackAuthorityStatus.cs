/*
 * Defines three status values; PasUnknow comes first, so it is the enum's default value of 0.
 */
namespace VeldeVo.ZL.Authority
{
    public enum PackAuthorityStatus
    {
        PasUnknow,
        PasHasModule,
        PasNoModule
    }
}

/*
 * Enumerates three plan values, with Empty as the zero default.
 */
namespace VeldeVo.ZL.Architecture.Model
{
    public enum CopyPlan
    {
        Empty =0,
        /// <summary>
        /// Implicitly numbered 1; Exists follows as 2.
        /// </summary>
        Example,
        Exists
    }
}

namespace VeldeVo.ZL.Core.AOP
{
    /// <summary>
    /// Logs entry, exit and any exception of the method through LogAspect.
    /// </summary>
    public class LogAttribute : AopMethodAttribute
    {
        public LogAttribute() : base(typeof(LogAspect))
        {
        }
    }
}

namespace VeldeVo.ZL.Core.AOP
{
    /// <summary>
    /// Swallows exceptions of the method through ExceptionAspect; the method then returns
    /// returnValue.
    /// </summary>
    public class ExceptionAttribute : AopMethodAttribute
    {
        public ExceptionAttribute() : base(typeof(ExceptionAspect))
        {
        }

        public ExceptionAttribute(object returnValue) : this()
        {
            ((ExceptionAspect)Aspect).ReturnValue = returnValue;
        }
    }
}

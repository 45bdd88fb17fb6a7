/*
 * Method attribute that holds one IAspect instance, created by reflection from the type that a
 * subclass passes to the protected constructor.
 */
using System;

namespace VeldeVo.ZL.Core.AOP
{
    [AttributeUsage(AttributeTargets.Method,AllowMultiple =true,Inherited =true)]
    public class AopMethodAttribute : Attribute
    {
        private readonly IAspect _aop;

        protected AopMethodAttribute(Type aopType)
        {
            
            // A type that does not implement IAspect throws TypeInitializationException naming
            // that type. The failure therefore surfaces when the attribute is constructed, that
            // is, when attributes are read.
            if (!typeof(IAspect).IsAssignableFrom(aopType))
            {
                throw new TypeInitializationException(aopType.FullName, null);
            }
            _aop = (IAspect)(aopType.Assembly.CreateInstance(aopType.FullName));
        }

        public IAspect Aspect
        {
            get {  return _aop; }
        }
    }

}

/*
 * AopMethodAttribute subclass for validation aspects; its own subclasses pass in the aspect type.
 */
using System;

namespace VeldeVo.ZL.Core.AOP
{
    public class ValidationAttribute : AopMethodAttribute
    {
        protected ValidationAttribute(Type aopType) : base(aopType)
        {
        }
    }
}

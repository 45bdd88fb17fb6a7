/*
 * Column data types, numbered 0 to 4.
 */
using System;

namespace VeldeVo.Common.CloudLink.DataBaseHandle
{
   public enum ColType
    {
       Text=0,
       DateTime=1,
       Integer=2,
       Decimal=3,
       BLOB=4
    }
}

/*
 * Pairs wait text with a visibility flag, which start as null and false.
 */
using System;

namespace VeldeVo.ZL.Bussiness.Message
{
    public class WaitViewMessage
    {
        public String Message { get; set; }

        public Boolean Visible { get; set; }
    }
}

/*
 * Delegate type for callbacks that receive a string list, pasts, and return nothing.
 */
using System.Collections.Generic;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public delegate void SetPositionContent(List<string> pasts);
}

/*
 * Two authorization states, with display text on the originals. Authorizable and Unauthorizable
 * are aliases, so Enum.GetValues lists each value twice.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public enum AuthorizeStateType
    {
        [Description("已授权")]
        IsAuthorize = 1,
        [Description("未授权")]
        UnAuthorize = 0,
        Authorizable = IsAuthorize,
        Unauthorizable = UnAuthorize,
    }
}

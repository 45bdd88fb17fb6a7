/*
 * Download states 0 to 2, with display text on the originals. Download aliases UnDownload (0),
 * Updating aliases UnUpdated (2) and Updated aliases IsDownload (1), and none of the aliases
 * carries a Description.
 */
namespace VeldeVo.ZL.Entity.Enum
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public enum DownloadStateType
    {
        [Description("已下载")]
        IsDownload = 1,
        [Description("未下载")]
        UnDownload = 0,
        [Description("未更新")]
        UnUpdated = 2,
        Download = UnDownload,
        Updating = UnUpdated,
        Updated = IsDownload,
    }
}

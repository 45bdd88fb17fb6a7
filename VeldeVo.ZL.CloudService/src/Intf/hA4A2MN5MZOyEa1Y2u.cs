/*
 * Defines the progress callback signature: two doubles, named for the total progress and the
 * current progress.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Threading.Tasks;

namespace VeldeVo.ZL.CloudService.Intf
{
    public delegate void PackProgressEvent(Double totalProgress, double currProgress);
}

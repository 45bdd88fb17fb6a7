/*
 * Plain data record for one project: two identifiers, a name, a numeric version, two long
 * timestamps, a size, and file and attachment counts.
 */
using System;

namespace VeldeVo.ZL.IModule.Model
{
    public class ProjectInfo
    {
        public int PjId { get; set; }

        public string LocalPjId { get; set; }

        public string ProjectName { get; set; }

        public double Version { get; set; }

        public long GmtSync { get; set; }

        public long GmtCreate { get; set; }

        public long ProjectSize { get; set; }

        public int FileCount { get; set; }

        public int AttachmentCount { get; set; }
    }
}

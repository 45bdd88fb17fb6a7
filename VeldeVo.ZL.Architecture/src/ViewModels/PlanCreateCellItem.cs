/*
 * Pairs one catalog node with its SectionClassify child nodes, copied into extended models so they
 * can carry a selection flag.
 */
using System.Collections.Generic;
using VeldeVo.ZL.Architecture.Model;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public class PlanCreateCellItem
    {
        /// <summary>
        /// 当前分部
        /// </summary>
        public ArchitectureCatalogModel ParentModel { get; set; }
        /// <summary>
        /// 子部位
        /// </summary>
        public List<ArchitectureCatalogModelExt> CldModel { get; set; }
    }
}

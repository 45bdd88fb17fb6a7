/*
 * Holds a user's project permissions as independent boolean flags, which are false until set, with
 * no logic of its own. IsInited is protected internal, so only derived types and code in this
 * assembly can see whether the flags were filled.
 */
using System.Resources;

namespace VeldeVo.CloudClient.ViewModel
{
    public class UserProjectPower
    {
        /// <summary>
        ///     is initialized flag
        /// </summary>
        protected internal bool IsInited { set; get; }

        public bool IsSuperAdmin { set; get; }
        public bool IsProjectManager { set; get; }
        public bool IsCadTjslManager { set; get; }
        public bool IsCadAzslManager { set; get; }
        public bool IsBim5DSgManager { set; get; }
        public bool IsBim5DZxManager { set; get; }
        public bool IsBimJsjManager { set; get; }
        public bool IsBimSgChManager { set; get; }
        public bool IsRevitAzslManager { set; get; }
        public bool IsBimMbManager { set; get; }
        public bool IsQueryPower { set; get; }
    }
}

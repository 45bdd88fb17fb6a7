/*
 * Addresses nodes by integer pack and key, one at a time or in batches.
 */
using System.Collections.Generic;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public sealed class NodeRequest
    {
        public int PackId { get; set; }
        public int Key { get; set; }
    }

    public class BatchNodeRequests
    {
        /// <summary>
        /// This is a public field, not a property, and it is null until a caller assigns a list.
        /// </summary>
        public List<NodeRequest> NodeRequests;
    }
}

/*
 * Sealed request body that carries only a single Guid.
 */
using System;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    public sealed class NodeIdRequest
    {
        public Guid Id { get; set; }
    }
}

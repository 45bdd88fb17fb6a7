/*
 * Defines protobuf contracts for a user record and a per-area permission entry. It also defines a
 * wrapper that carries one user together with a list of such entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace VeldeVo.ZL.Objects.ProtoObject
{
    /// <summary>
    /// Each ProtoMember number is the field's tag on the wire. Changing or reusing a number
    /// therefore breaks reading of data written under the old numbering.
    /// </summary>
    [ProtoContract]
    public class UserDto
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public int RoleId { get; set; }

        [ProtoMember(3)]
        public string RoleName { get; set; }

        [ProtoMember(4)]
        public string UserName { get; set; }

        [ProtoMember(5)]
        public string NickName { get; set; }

        [ProtoMember(6)]
        public string Password { get; set; }

        [ProtoMember(7)]
        public string TelPhone { get; set; }

        [ProtoMember(8)]
        public string Email { get; set; }

        [ProtoMember(9)]
        public bool IsLock { get; set; }

        [ProtoMember(10)]
        public DateTime CreateTime { get; set; }

        [ProtoMember(11)]
        public string AreaNames { get; set; }
    }

    [ProtoContract]
    public class UserAreaPower
    {
        [ProtoMember(1)]
        public int AreaId { get; set; }

        /// <summary>
        /// Because this is nullable, it can be true, false or null. protobuf-net writes nothing for
        /// null, so null survives a round trip as null.
        /// </summary>
        [ProtoMember(2)]
        public bool? IsAllow { get; set; }
    }

    /// <summary>
    /// Bundles the user in UserInfo with that user's area permission entries, so both travel in one
    /// message.
    /// </summary>
    [ProtoContract]
    public class AddUserDto
    {
        /// <summary>
        /// 用户
        /// </summary>
        [ProtoMember(1)]
        public UserDto UserInfo { get; set; }

        /// <summary>
        /// 用户权限列表
        /// </summary>
        [ProtoMember(2)]
        public List<UserAreaPower> AreaPowers { get; set; }
    }
}

/*
 * Login response shape with no logic: message, success flag, result code, company list, server
 * token, total count, message id and timestamp.
 */
using System;
using System.Collections.Generic;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.Model
{
    public class LoginResultModel
    {
        public string Msg { get; set; }

        public Boolean Success { get; set; }

        public eResultCode Code { get; set; }

        public List<Company> Items { get; set; }

        public ServerToken Item { get; set; }

        public int TotalCount { get; set; }

        public string  MsgId { get; set; }

        public int Timestamp { get; set; }
    }
}

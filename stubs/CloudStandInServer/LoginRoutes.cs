// Stand-in for the cloud platform server: the login server routes (token with the RSA block scheme, session keep/remove, company switch).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.Common;
using VeldeVo.Common.Helper;

namespace VeldeVo.CloudStandInServer
{
    public partial class CloudServer
    {
        /// <summary>
        /// 登录服务器的应答：JSON文本用客户端公钥加密后作为JSON字符串返回
        /// </summary>
        private bool Encrypted(Request request, object value)
        {
            return Json(request, RSAHelperNew.EncryptString(JsonConvert.SerializeObject(value), _settings.LoginPublicKey));
        }

        /// <summary>
        /// 登录服务器认证头：Basic Base64("令牌@RSA(认证信息)@时间")
        /// </summary>
        private SessionRecord LoginSession(Request request)
        {
            string[] parts = DecodeBasic(request, '@');
            SessionRecord session;
            if (parts == null || parts.Length != 3 || parts[2] != request.Header("ServerTo") || !Data.Sessions.TryGetValue(parts[0], out session)) return null;
            string json = RSAHelperNew.DecryptString(parts[1], _settings.LoginPrivateKey);
            if (json == parts[1]) return null;
            return JsonConvert.DeserializeObject<mAuthModel>(json)?.UserName == session.User.Account ? session : null;
        }

        private bool HandleLogin(Request request)
        {
            string[] values;
            if (Route(request, "POST", "token"))
            {
                string cipher = request.BodyAs<string>();
                string json = RSAHelperNew.DecryptString(cipher ?? string.Empty, _settings.LoginPrivateKey);
                mAuthModel auth = json == cipher ? null : JsonConvert.DeserializeObject<mAuthModel>(json);
                // 单点登录（AuthType 1）的密码是getticket发出的票据
                UserRecord user = auth == null ? null : auth.AuthType == 1
                    ? Data.Tickets.Where(t => BaseLib.HashCode(t.Key) == auth.HashPass && t.Value.Account == auth.UserName).Select(t => t.Value).FirstOrDefault()
                    : Data.Users.FirstOrDefault(u => u.Account == auth.UserName && BaseLib.HashCode(u.Password) == auth.HashPass);
                if (user == null)
                    return Encrypted(request, new LoginResultModel { Success = false, Code = eResultCode.User_Validation, Msg = string.Empty });
                SessionRecord session = new SessionRecord { Token = Guid.NewGuid().ToString("N"), SSOToken = Guid.NewGuid().ToString("N"), User = user, LastKeep = DateTime.Now };
                Data.Sessions[session.Token] = session;
                return Encrypted(request, new LoginResultModel
                {
                    Success = true,
                    Code = eResultCode.Ok,
                    Msg = string.Empty,
                    Item = new ServerToken { AccessToken = session.Token, SSOToken = session.SSOToken, SSODesToken = Guid.NewGuid().ToString("N"), ExpireMinute = 120, HeartBeatDiff = 60, UserId = user.Id.ToString(), UserName = user.Account, HardWareId = auth.HardWareId }
                });
            }
            // 单点登录票据：凭会话的SSOToken发票据，票据可查出用户
            if (Route(request, "GET", "ZZBusiness/getticket"))
            {
                SessionRecord owner = Data.Sessions.Values.FirstOrDefault(s => s.SSOToken == request.Query["userToken"]);
                if (owner == null) return Json(request, string.Empty);
                string ticket = Guid.NewGuid().ToString("N");
                Data.Tickets[ticket] = owner.User;
                return Json(request, ticket);
            }
            if (Route(request, "GET", "ZZBusiness/checkticket"))
            {
                UserRecord owner;
                Data.Tickets.TryGetValue(request.Query["ticket"] ?? string.Empty, out owner);
                return Json(request, new KeyValuePair<string, string>(owner?.Account, owner?.Id.ToString()));
            }
            bool isKeep = Route(request, "GET", "session/keep"), isRemove = Route(request, "GET", "session/remove");
            bool isSwitch = Route(request, "GET", "usercompany/switch/{}", out values), isLast = Route(request, "GET", "usercompany/LastLoginCompany");
            if (!(isKeep || isRemove || isSwitch || isLast)) return false;
            SessionRecord current = LoginSession(request);
            if (current == null)
                return Encrypted(request, Fail<string>(eResultCode.CloudClientLoginAuth_Initiative, "会话丢失"));
            if (isKeep)
            {
                current.LastKeep = DateTime.Now;
                return Encrypted(request, Ok(current.Token));
            }
            if (isRemove)
            {
                Data.Sessions.Remove(current.Token);
                return Encrypted(request, Ok(current.Token));
            }
            if (isLast)
                return Encrypted(request, Ok(current.User.Companys.FirstOrDefault(c => c.coid == current.User.CoId.ToString())));
            if (!current.User.Companys.Any(c => c.coid == values[0]))
                return Encrypted(request, Fail<string>(eResultCode.Company_No_Access, "未加入该企业"));
            current.User.CoId = int.Parse(values[0]);
            return Encrypted(request, Ok(values[0]));
        }
    }
}

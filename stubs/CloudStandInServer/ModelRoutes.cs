// Stand-in for the cloud platform server: model pin, pin info (with photos), QR code and model reuse routes.
using System;
using System.IO;
using System.Linq;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudStandInServer
{
    public partial class CloudServer
    {
        private bool HandleModelApi(Request request, SessionRecord session)
        {
            string[] v;
            // 模型锚点：POST新增、PUT修改、POST {id}删除、GET {id}、GET {节点Id}/getlist
            if (Route(request, "POST", "ModelPin"))
            {
                mClientModelPin pin = request.BodyAs<mClientModelPin>();
                pin.MPID = Data.ModelPins.Select(p => p.MPID ?? 0).DefaultIfEmpty(0).Max() + 1;
                pin.AddTime = pin.AddTime ?? DateTime.Now;
                Data.ModelPins.Add(pin);
                return Json(request, Ok(pin));
            }
            if (Route(request, "PUT", "ModelPin"))
            {
                mClientModelPin pin = request.BodyAs<mClientModelPin>();
                int index = Data.ModelPins.FindIndex(p => p.MPID == pin.MPID);
                if (index < 0) return Json(request, Fail<mClientModelPin>((eResultCode)OperateResult.Failed, "锚点不存在"));
                Data.ModelPins[index] = pin;
                return Json(request, Ok(pin));
            }
            if (Route(request, "GET", "ModelPin/{}/getlist", out v))
                return Json(request, Ok<mClientModelPin>(null, Data.ModelPins.Where(p => string.Equals(p.NodeId, v[0], StringComparison.OrdinalIgnoreCase)).Select(WithInfos).ToList()));
            if (Route(request, "GET", "ModelPin/{}", out v) || Route(request, "POST", "ModelPin/{}", out v))
            {
                mClientModelPin pin = Data.ModelPins.FirstOrDefault(p => p.MPID.ToString() == v[0]);
                if (pin == null) return Json(request, Fail<mClientModelPin>((eResultCode)OperateResult.Failed, "锚点不存在"));
                if (request.Method == "POST")
                {
                    Data.ModelPins.Remove(pin);
                    Data.ModelPinInfos.RemoveAll(i => i.MPID == pin.MPID);
                }
                return Json(request, Ok(WithInfos(pin)));
            }

            // 锚点信息：POST新增、PUT修改、DELETE {MIID}、GET {MPID}
            if (Route(request, "POST", "ModelPinInfo") || Route(request, "PUT", "ModelPinInfo"))
            {
                mClientModelPinInfo info = request.BodyAs<mClientModelPinInfo>();
                if (!Data.ModelPins.Any(p => p.MPID == info.MPID)) return Json(request, Fail<mClientModelPinInfo>((eResultCode)OperateResult.Failed, "锚点不存在"));
                if (request.Method == "POST")
                {
                    info.MIID = Data.ModelPinInfos.Select(i => i.MIID ?? 0).DefaultIfEmpty(0).Max() + 1;
                    info.AddTime = info.AddTime ?? DateTime.Now;
                    Data.ModelPinInfos.Add(info);
                }
                else
                {
                    int index = Data.ModelPinInfos.FindIndex(i => i.MIID == info.MIID);
                    if (index < 0) return Json(request, Fail<mClientModelPinInfo>((eResultCode)OperateResult.Failed, "锚点信息不存在"));
                    Data.ModelPinInfos[index] = info;
                }
                return Json(request, Ok(info));
            }
            if (Route(request, "GET", "ModelPinInfo/{}", out v) || Route(request, "DELETE", "ModelPinInfo/{}", out v))
            {
                mClientModelPinInfo info = request.Method == "GET"
                    ? Data.ModelPinInfos.FirstOrDefault(i => i.MPID.ToString() == v[0])
                    : Data.ModelPinInfos.FirstOrDefault(i => i.MIID.ToString() == v[0]);
                if (info == null) return Json(request, Fail<mClientModelPinInfo>((eResultCode)OperateResult.Failed, "锚点信息不存在"));
                if (request.Method == "DELETE") Data.ModelPinInfos.Remove(info);
                return Json(request, Ok(info));
            }
            // 锚点信息的照片：保存为文件，文件Id记入第一个空的PhotoFileIdN
            if (Route(request, "POST", "ModelPinInfoPhoto"))
            {
                ModelPinInfoAddModel body = request.BodyAs<ModelPinInfoAddModel>();
                mClientModelPinInfo info = Data.ModelPinInfos.FirstOrDefault(i => i.MIID.ToString() == body.Id);
                if (info == null) return Json(request, Fail<mClientModelPinInfo>((eResultCode)OperateResult.Failed, "锚点信息不存在"));
                var field = Enumerable.Range(1, 8).Select(n => typeof(mClientModelPinInfo).GetProperty("PhotoFileId" + n)).FirstOrDefault(p => string.IsNullOrEmpty((string)p.GetValue(info, null)));
                if (field == null) return Json(request, Fail<mClientModelPinInfo>((eResultCode)OperateResult.Failed, "照片已满"));
                string fileKey = Guid.NewGuid().ToString("N") + ".jpg";
                string path = StoredFile(PhotoBucket, fileKey);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, Convert.FromBase64String(body.PhotoContent));
                field.SetValue(info, fileKey, null);
                return Json(request, Ok(info));
            }
            if (Route(request, "DELETE", "ModelPinInfoPhoto/{}/{}", out v))
            {
                mClientModelPinInfo info = Data.ModelPinInfos.FirstOrDefault(i => i.MIID.ToString() == v[0]);
                var field = typeof(mClientModelPinInfo).GetProperty(v[1]);
                if (info == null || field == null || !v[1].StartsWith("PhotoFileId")) return Json(request, Fail<mClientModelPinInfo>((eResultCode)OperateResult.Failed, "照片不存在"));
                File.Delete(StoredFile(PhotoBucket, (string)field.GetValue(info, null) ?? "none"));
                field.SetValue(info, null, null);
                return Json(request, Ok(info));
            }

            // 二维码：登记后返回访问地址
            if (Route(request, "POST", "ModelQRCode"))
            {
                mModelQRCode qrCode = request.BodyAs<mModelQRCode>();
                qrCode.QRCodeID = Data.QRCodes.Select(x => x.QRCodeID ?? 0).DefaultIfEmpty(0).Max() + 1;
                qrCode.AddTime = DateTime.Now;
                Data.QRCodes.Add(qrCode);
                return Json(request, Ok(BaseUrl + "qrcode/" + qrCode.QRCodeID));
            }
            if (Route(request, "POST", "ModelReuse"))
            {
                Data.ModelReuses.AddRange(request.BodyAs<mModelReuseExt[]>());
                return Json(request, Ok(true));
            }
            return HandleClientApi(request, session);
        }

        private mClientModelPin WithInfos(mClientModelPin pin)
        {
            mClientModelPin copy = Copy<mClientModelPin>(pin);
            copy.PinInfos = Data.ModelPinInfos.Where(i => i.MPID == pin.MPID).Select(i => Copy<mModelPinInfo>(i)).ToList();
            return copy;
        }
    }
}

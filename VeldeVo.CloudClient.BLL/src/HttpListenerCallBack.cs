using System.Net;

namespace VeldeVo.CloudClient.BLL {
    /// <summary>
    /// HTTP监听回调
    /// </summary>
    public delegate string HttpListenerCallBack(HttpListenerRequest request, HttpListenerResponse response);
}

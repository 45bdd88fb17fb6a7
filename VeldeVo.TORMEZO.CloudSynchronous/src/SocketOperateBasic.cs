/*
 * Holds one TCP connection to the cloud server through SuperSocket's EasyClient and writes the
 * binary framing that CloudReceiveFilter reads. The constructor connects synchronously and records
 * the outcome in connected. Send frames and writes a protobuf-serialized object only while that
 * flag is set. Received packages and socket errors go to the virtual ResolveResp and
 * OnSessionError hooks, both empty here, so subclasses supply the handling. ResolveCommonResp
 * turns a protobuf reply into T and throws for any OperResult other than Success.
 */
using VeldeVo.Log;
using SuperSocket.ClientEngine;
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using SuperSocket.ProtoBase;
using System.IO;
using VeldeVo.TORMEZO.CloudCommon.CommonFunction;
using VeldeVo.TORMEZO.CloudCommon.CommonClass;
using VeldeVo.TORMEZO.CloudCommon.EnumObject;
using Newtonsoft.Json;
using System.Reflection;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    /// <summary>
    /// 类名：SocketOperateBasic   
    /// 初始化类
    /// </summary>
    public class SocketOperateBasic
    {
        #region 字段定义
        /// <summary>
        /// socket连接标志
        /// </summary>
        protected bool connected = false;
        /// <summary>
        /// Created in InitConnect; Close checks it for null before use.
        /// </summary>
        protected EasyClient client = null;
        
        #endregion

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="serverIP">服务端的服务器地址</param>
        /// <param name="port">服务端的监听端口号</param>
        public SocketOperateBasic(String serverIP, int port)
        {
            try
            {
                InitConnect(serverIP, port);
            }
            catch(Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #region 连接
        protected void InitConnect(String serverIP, int port)
        {
            try
            {
                //初始化socket
                client = new EasyClient();
                // Every complete package the filter decodes is passed to ResolveResp on the
                // client's receive path.
                client.Initialize(new CloudReceiveFilter(), (request) =>
                {
                    ResolveResp(request);
                });
                client.Error += new EventHandler<SuperSocket.ClientEngine.ErrorEventArgs>(OnSessionError);

                //连接
                var task = client.ConnectAsync(new IPEndPoint(IPAddress.Parse(serverIP), port));
                // Blocks the constructor until the connection attempt ends. IPAddress.Parse above
                // accepts only a literal address, so a host name throws before any connection is
                // tried.
                task.Wait();
                // A false result leaves connected false, and Send then drops every message without
                // raising an error.
                connected = task.Result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 服务器通信错误事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void OnSessionError(object sender, SuperSocket.ClientEngine.ErrorEventArgs e)
        {
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Close()
        {
            // Skips closing when the client was never created or is no longer connected.
            if (client != null && client.IsConnected)
            {
                client.Close();
            }
        }

        /// <summary>
        /// 接收的数据处理
        /// </summary>
        /// <param name="request"></param>
        protected virtual void ResolveResp(CloudPackageInfo request)
        {

        }

        /// <summary>
        /// 解析公共回应
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        protected async Task<T> ResolveCommonResp<T>(Byte[] data)
        {
            try
            {
                T result = default(T); ;
                OperResult operResult = OperResult.Success;

                // Deserialization and the status check run on a pool thread. result and operResult
                // are captured locals, written there and read after the await.
                await Task.Run(() =>
                {
                    result = JsonHelper.ProtoDeserializeData<T>(data);
                    // T must expose a public OperResult property. If it does not, GetProperty
                    // returns null and the next line throws NullReferenceException, which is
                    // handled like any other failure.
                    PropertyInfo propertyInfo = typeof(T).GetProperty("OperResult");
                    operResult = (OperResult)propertyInfo.GetValue(result, null);

                    // Case order does not matter in a C# switch. Success breaks out, the four
                    // named codes throw a message that starts with the code name, and every other
                    // code throws a generic message.
                    switch (operResult)
                    {
                        case OperResult.DbException:
                        case OperResult.IGException:
                        case OperResult.TimeoutException:
                        case OperResult.TokenException:
                            throw new Exception(String.Format("{0},请尝试重新操作！", operResult.ToString()));
                        default:
                            throw new Exception("同步请求失败,请尝试重新操作！");
                        case OperResult.Success:
                            break;
                    }
                }).ContinueWith((tsk) =>
                {
                    // A fault is logged and rethrown with its first inner message. await then
                    // rethrows that exception, so result is returned only on Success.
                    if (tsk.IsFaulted)
                    {
                        // operResult still reads Success here if deserialization itself failed
                        // before it was assigned.
                        PmLog.Instance.Error(typeof(SocketOperateBasic), "业务库数据同步错误：" + operResult.ToString());
                        throw new Exception(tsk.Exception.InnerExceptions.First().Message);
                    }
                });

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="requestType"></param>
        protected void Send<T>(T obj, RequestType requestType)
        {
            try
            {
                // Nothing is sent, and no error is raised, when the connection was not
                // established.
                if (connected == true)
                {
                    byte[] type = Encoding.UTF8.GetBytes(Enum.GetName(typeof(RequestType), requestType));
                    byte[] data = JsonHelper.ProtoSerialize<T>(obj);
                    byte[] dataSize = BitConverter.GetBytes(data.Length);

                    byte[] src = null;
                    src = new byte[CloudPackageInfo.HeaderFullSize + data.Length];
                    // Frame layout: bytes 0–3 are the first four UTF-8 bytes of the enum name,
                    // bytes 4–7 are the body length, then the body follows. For a 300-byte body,
                    // src is 308 bytes, and bytes 4–7 are 2C 01 00 00 on a little-endian machine.
                    Array.ConstrainedCopy(type, 0, src, 0, CloudPackageInfo.HeaderSize);
                    Array.ConstrainedCopy(dataSize, 0, src, CloudPackageInfo.HeaderSize, CloudPackageInfo.HeaderFullSize - CloudPackageInfo.HeaderSize);
                    Array.ConstrainedCopy(data, 0, src, CloudPackageInfo.HeaderFullSize, data.Length);
                    
                    client.Send(src);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion
    }
}

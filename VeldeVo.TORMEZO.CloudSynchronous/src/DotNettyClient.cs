using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using DotNetty.Buffers;
using DotNetty.Codecs;
using DotNetty.Transport.Bootstrapping;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Sockets;
using VeldeVo.Log;
using VeldeVo.TORMEZO.CloudSynchronous.DotNetty.Model;
using static VeldeVo.TORMEZO.CloudSynchronous.DataResolve.ModelDal;

namespace VeldeVo.TORMEZO.CloudSynchronous
{
    /// <summary>
    /// 同步 Socket 客户端：连接服务器，发送开始同步请求，把服务器的响应交给 ResolveSocket。
    /// 帧：4字节长度 + 4字节命令类型 + UTF-8 JSON 数据
    /// </summary>
    public class DotNettyClient : ChannelHandlerAdapter
    {
        private readonly ResolveSocket _resolveSocket;
        private readonly string _userId;
        private readonly string _proGuid;
        private readonly int _localVer;
        private readonly IEventLoopGroup _group = new MultithreadEventLoopGroup(1);
        /// <summary>ResolveSocket 在同步结束（完成、取消、中断）时置位</summary>
        private readonly ManualResetEvent _syncEnded = new ManualResetEvent(false);

        public DotNettyClient(string dbPath, string serverIp, int port, string userId, string proGuid, int localVer, double clientPackageVer,
            EventWaitHandle synchSuccessHandle, int waitTimeOut, string tempDirectoryPath, List<ConstraintTableInfo> cons, IDal dal, int pageSize)
        {
            _userId = userId;
            _proGuid = proGuid;
            _localVer = localVer;
            _resolveSocket = new ResolveSocket(dbPath, localVer, clientPackageVer, _syncEnded, waitTimeOut, tempDirectoryPath, cons, dal, pageSize);
            //同步结束只通知调用方一次
            ThreadPool.RegisterWaitForSingleObject(_syncEnded, (state, timedOut) => synchSuccessHandle.Set(), null, Timeout.Infinite, true);
            try
            {
                new Bootstrap().Group(_group).Channel<TcpSocketChannel>().Option(ChannelOption.TcpNodelay, true)
                    .Handler(new ActionChannelInitializer<ISocketChannel>(channel => channel.Pipeline.AddLast(
                        new LengthFieldPrepender(4), new LengthFieldBasedFrameDecoder(int.MaxValue, 0, 4, 0, 4), new MessageBaseCodec(), this)))
                    .ConnectAsync(new IPEndPoint(IPAddress.Parse(serverIp), port)).Wait();
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(DotNettyClient), "连接同步服务器失败：" + ex.Message);
                //释放等待并发布失败结果
                _resolveSocket.Dispose();
                _group.ShutdownGracefullyAsync(TimeSpan.Zero, TimeSpan.Zero);
            }
        }

        public override void ChannelActive(IChannelHandlerContext context)
        {
            _resolveSocket.SetChannelHandlerContext(context);
            _resolveSocket.StartAsync(_userId, _proGuid, _localVer);
        }

        public override void ChannelRead(IChannelHandlerContext context, object message)
        {
            var mb = (MessageBase)message;
            switch ((RequestType)mb.CommandType)
            {
                case RequestType.STAR: _resolveSocket.ResolveStar(mb.GetData<StartAsyncResponse>()); break;
                case RequestType.DOWN: _resolveSocket.ResolveDownModify(mb.GetData<DownDataResponse<Dictionary<OperType, List<List<object>>>>>()); break;
                case RequestType.DELE: _resolveSocket.ResolveDownDelete(mb.GetData<DownDataResponse<List<string>>>()); break;
                case RequestType.UPUP: _resolveSocket.ResolveUpModify(mb.GetData<CompleteAsyncResponse>()); break;
                case RequestType.UPDE: _resolveSocket.ResolveUpDelete(mb.GetData<CompleteAsyncResponse>()); break;
                case RequestType.DONE: _resolveSocket.ResolveDone(mb.GetData<CompleteAsyncResponse>()); break;
                case RequestType.CANC: _resolveSocket.ResolveCancel(mb.GetData<CompleteAsyncResponse>()); break;
            }
        }

        public override void ExceptionCaught(IChannelHandlerContext context, Exception exception)
        {
            PmLog.Instance.Error(typeof(DotNettyClient), "业务库数据同步错误：" + exception.Message);
            _resolveSocket.ResolveHandlerException();
        }

        /// <summary>
        /// 连接关闭：事件循环退出后，若同步尚未结束（连接中断），回滚并发布失败
        /// </summary>
        public override void ChannelInactive(IChannelHandlerContext context)
        {
            _group.ShutdownGracefullyAsync(TimeSpan.Zero, TimeSpan.Zero).ContinueWith(t => { if (!_syncEnded.WaitOne(0)) _resolveSocket.Dispose(); }, System.Threading.Tasks.TaskScheduler.Default);
        }

        private class MessageBaseCodec : MessageToMessageCodec<IByteBuffer, MessageBase>
        {
            protected override void Encode(IChannelHandlerContext ctx, MessageBase msg, List<object> output)
            {
                var body = Encoding.UTF8.GetBytes(msg.Data ?? string.Empty);
                output.Add(ctx.Allocator.Buffer(4 + body.Length).WriteInt(msg.CommandType).WriteBytes(body));
            }

            protected override void Decode(IChannelHandlerContext ctx, IByteBuffer msg, List<object> output)
            {
                output.Add(new MessageBase { CommandType = msg.ReadInt(), Data = msg.ToString(Encoding.UTF8) });
            }
        }
    }
}

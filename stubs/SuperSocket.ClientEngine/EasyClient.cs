// Stand-in for SuperSocket.ClientEngine: a TCP client that sends bytes and hands each packet its receive filter cuts from the reply stream to a handler.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SuperSocket.ProtoBase;

namespace SuperSocket.ClientEngine
{
    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
    }

    public class EasyClient
    {
        private Socket _socket;
        private Action<byte[], int> _receive;

        public event EventHandler<ErrorEventArgs> Error;

        public bool IsConnected { get { return _socket != null && _socket.Connected; } }

        public void Initialize<TPackageInfo>(IReceiveFilter<TPackageInfo> receiveFilter, Action<TPackageInfo> handler) where TPackageInfo : IPackageInfo
        {
            var buffer = new MemoryStream();
            _receive = (data, count) =>
            {
                buffer.Write(data, 0, count);
                int used;
                TPackageInfo package;
                while ((used = receiveFilter.Filter(buffer.GetBuffer(), (int)buffer.Length, out package)) > 0)
                {
                    var rest = buffer.ToArray();
                    buffer.SetLength(0);
                    buffer.Write(rest, used, rest.Length - used);
                    handler(package);
                }
            };
        }

        public Task<bool> ConnectAsync(EndPoint remoteEndPoint)
        {
            return Task.Run(() =>
            {
                try
                {
                    _socket = new Socket(remoteEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                    _socket.Connect(remoteEndPoint);
                    new Thread(ReceiveLoop) { IsBackground = true }.Start();
                    return true;
                }
                catch (Exception ex)
                {
                    Error?.Invoke(this, new ErrorEventArgs(ex));
                    return false;
                }
            });
        }

        private void ReceiveLoop()
        {
            var data = new byte[8192];
            try
            {
                int count;
                while ((count = _socket.Receive(data)) > 0)
                    _receive?.Invoke(data, count);
            }
            catch (Exception ex)
            {
                if (_socket != null) Error?.Invoke(this, new ErrorEventArgs(ex));
            }
        }

        public void Send(byte[] data)
        {
            _socket.Send(data);
        }

        public void Close()
        {
            var socket = _socket;
            _socket = null;
            socket?.Close();
        }
    }
}

using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Core.Log;

namespace VeldeVo.Cloud.Logger.Constant
{
    public static class Constant
    {
        public static class MessageTokens
        {
            /// <summary>
            /// 用户操作日志消息
            /// </summary>
            public static string LoggerMessageToken = "LoggerMessageToken";
        }
    }
}

namespace VeldeVo.Cloud.Logger
{
    /// <summary>
    /// 用户操作类别
    /// </summary>
    public enum OperationUserAction
    {
        Pack
    }

    /// <summary>
    /// 用户操作日志消息
    /// </summary>
    public class UserLogMessage
    {
        public UserLogMessage(OperationUserAction action, string message)
        {
            Action = action;
            Message = message;
        }

        public OperationUserAction Action { get; }

        public string Message { get; }
    }

    /// <summary>
    /// 用户操作日志：记入程序日志，并发给日志消息的接收者
    /// </summary>
    public static class UserLogManager
    {
        public static void SendProjectLogMessage(OperationUserAction action, string message)
        {
            PmLogFactory.Instance.Info($"{action}: {message}");
            Messenger.Default.Send(new UserLogMessage(action, message), Constant.Constant.MessageTokens.LoggerMessageToken);
        }
    }
}

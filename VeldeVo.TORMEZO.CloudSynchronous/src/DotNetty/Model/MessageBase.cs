using Newtonsoft.Json;

namespace VeldeVo.TORMEZO.CloudSynchronous.DotNetty.Model
{
    /// <summary>
    /// Socket 消息：命令类型（RequestType）加 JSON 数据
    /// </summary>
    public class MessageBase
    {
        public int CommandType { get; set; }
        public string Data { get; set; }

        public void SetCommandType(int commandType)
        {
            CommandType = commandType;
        }

        public void SetData(object data)
        {
            Data = JsonConvert.SerializeObject(data);
        }

        public T GetData<T>()
        {
            return JsonConvert.DeserializeObject<T>(Data);
        }
    }
}

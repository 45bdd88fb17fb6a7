/*
 * Publishes and receives conversion results over an ActiveMQ topic, using the connection setup
 * inherited from MqTopicBase. Sending copies each non-null public property of the given object
 * into a string property of a text message. On the receiving side, each incoming message raises
 * MessageEvent, and ConvertMsgTConvertResultInfo parses those properties back into a
 * ConvertResultInfo. InitProducerMQ must succeed before sending, and InitConsumerMQ must succeed
 * before events arrive. Send and parse failures are logged and reported as false or null rather
 * than thrown.
 */
using System;
using Apache.NMS;
using VeldeVo.Log;
using System.Reflection;

namespace ConvertResultMQ
{
    public class ConvertResultTopicMQ : MqTopicBase
    {
        public delegate void MessageHandle(IMessage message);

        public event MessageHandle MessageEvent;
        /// <summary>
        /// 发送转换结果
        /// </summary>
        /// <param name="convertResultInfo"></param>
        /// <returns></returns>
        public virtual bool SendConvertMessage<T>(T convertResultInfo)
        {
            // Producer is set only by InitProducerMQ, so an instance set up with InitConsumerMQ,
            // or one that has been stopped, returns false here without sending.
            if (Session == null || Producer == null)
            {
                PmLog.Instance.Warn(this.GetType(), string.Format("SendConvertMessage(TopicName:{0}) Failed because Session or _producer is null", TopicName));

                return false;
            }

            try
            {
                // Properties come from the static type T, not the runtime type, so an object
                // passed as its base type sends only the base type's properties.
                PropertyInfo[] props = typeof(T).GetProperties();
                ITextMessage message = Session.CreateTextMessage();

               foreach (PropertyInfo prop in props)
               {
                    // Null values are skipped rather than sent. Other values travel as their
                    // ToString text, for example ConvertStatus 2 becomes "2" and FileID becomes
                    // its hyphenated Guid text, which the parser below converts back.
                    if (prop.GetValue(convertResultInfo) != null)
                  {
                    message.Properties[prop.Name] = prop.GetValue(convertResultInfo).ToString();
                  }
               }


                Producer.Send(message);
                PmLog.Instance.Debug(GetType(), "Send Message(TopicName:{0}),Time:{1}", TopicName, DateTime.Now.ToString());

                return true;

            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(GetType(), "Exception in SendConvertMessage(TopicName:{0}),message:{1}",TopicName, ex);
                return false;
            }


        }

        /// <summary>
        /// Called for each delivered message. With no subscriber attached, the message is simply
        /// ignored.
        /// </summary>
        protected override void consumer_Listener(IMessage message)
        {
            if (MessageEvent != null)
            {
                //处理消息
                MessageEvent(message);
            }
        }

        /// <summary>
        /// 将NMS消息格式化成ConvertResultInfo
        /// </summary>
        /// <param name="receivedMsg"></param>
        /// <returns></returns>
        public ConvertResultInfo ConvertMsgTConvertResultInfo(IMessage receivedMsg)
        {
            try
            {
                // Only text messages are accepted; any other message type is logged and yields
                // null.
                ITextMessage message = receivedMsg as ITextMessage;
                if (message == null)
                {
                    PmLog.Instance.Error(GetType(),"Invalid Message in ConvertMsgTConvertResultInfo,TopicName:{0}", TopicName);
                    return null;

                }

                // Reads the three properties written by SendConvertMessage. A malformed FileID
                // makes Guid.Parse throw, and the catch below turns that into null.
                ConvertResultInfo convertResultInfo = new ConvertResultInfo
                {
                    FileID = Guid.Parse(Convert.ToString(message.Properties["FileID"])),
                    ConvertStatus=Convert.ToInt32(message.Properties["ConvertStatus"]),
                    ConvertReusltDesc=Convert.ToString(message.Properties["ConvertReusltDesc"]),
                };

                PmLog.Instance.Debug(GetType(), "ConvertMessageToNotifyInfo(TopicName:{0}),FileId:{1},ConvertStatus:{2},ConvertReusltDesc:{3}", TopicName, convertResultInfo.FileID, convertResultInfo.ConvertStatus, convertResultInfo.ConvertReusltDesc);

                return convertResultInfo;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(GetType(), "Exception in ConvertMessageToNotifyInfo(TopicName:{0}),message:{1}",TopicName, ex);
                return null;
            }
        }
    }
}

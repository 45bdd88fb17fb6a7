/*
 * Provides a base for one ActiveMQ topic endpoint via Apache NMS. Each Init method builds a
 * connection factory from the broker URL, opens a connection and session, and attaches either a
 * persistent producer or a listening consumer to the named topic. Derived classes override
 * consumer_Listener to receive messages and use the protected Session and Producer to send. The
 * fields hold one connection and session at a time, so a second Init call overwrites them. Stop
 * closes whatever is open and nulls it, and the finalizer also calls Stop.
 */
using System;
using Apache.NMS;
using VeldeVo.Log;


namespace ConvertResultMQ
{
    public class MqTopicBase
    {
        private Apache.NMS.ActiveMQ.ConnectionFactory _connFac; //MQ工厂
        private IConnection _connection; //MQ连接

        protected ISession Session; //会话模式
        protected string TopicName;//Topic名称
        protected IMessageProducer Producer; //发送消息队列
        protected IMessageConsumer Consumer;//消费消息队列

        #region 初始化连接工厂
        /// <summary>
        /// A construction failure is only logged and leaves _connFac as it was (null on first use).
        /// The caller's next use of _connFac then throws inside its own try block and returns
        /// false.
        /// </summary>
        private void InitProducer(string brokerUrl)
        {
            try
            {
                this._connFac = new Apache.NMS.ActiveMQ.ConnectionFactory(brokerUrl);

            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(this.GetType(), "初始化连接工厂失败！ ,message:{0}",ex);
            }
        }
        #endregion


        public bool InitProducerMQ(string brokerUrl, string TopicName, string MqUserName = null, string MqPassword = null)
        {

            // TopicName is stored before anything can fail, so log lines carry it even when
            // initialisation returns false.
            this.TopicName = TopicName;
            //初始化连接工厂
            InitProducer(brokerUrl);



            try
            {
                //设置确认模式
                _connFac.PrefetchPolicy.TopicPrefetch = 100;
                _connFac.OptimizeAcknowledgeTimeOut = 10000;
                //MQ连接
                if (MqUserName == null || MqPassword == null)
                {
                    // Credentials are used only when both are given; supplying only one falls back
                    // to a connection without credentials.
                    this._connection = _connFac.CreateConnection();
                }
                else
                {
                    this._connection = _connFac.CreateConnection(MqUserName, MqPassword);
                }
                // The acknowledgement mode only governs messages consumed on this session, so it
                // has no effect on sending.
                this.Session = this._connection.CreateSession(AcknowledgementMode.ClientAcknowledge);

                this.Producer = Session.CreateProducer(Apache.NMS.Util.SessionUtil.GetTopic(Session, TopicName));
                this.Producer.DeliveryMode = MsgDeliveryMode.Persistent;


            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(this.GetType(), "Exception in InitTaskMQ(TopicName:{0}) when Create Product,message:{1}",TopicName, ex);
                return false;
            }


            return true;
        }



        public bool InitConsumerMQ(string brokerUrl, string TopicName, string MqUserName = null, string MqPassword = null)
        {
            this.TopicName = TopicName;
            //初始化连接工厂
            InitProducer(brokerUrl);
            try
            {
                //MQ连接
                if (MqUserName == null || MqPassword == null)
                {
                    this._connection = _connFac.CreateConnection();
                }
                else
                {
                    this._connection = _connFac.CreateConnection(MqUserName, MqPassword);
                }
                // Under AutoAcknowledge, each message counts as acknowledged once
                // consumer_Listener returns, so handlers get no chance to reject it.
                this.Session = this._connection.CreateSession(AcknowledgementMode.AutoAcknowledge);

                this.Consumer = Session.CreateConsumer(Apache.NMS.Util.SessionUtil.GetTopic(Session, TopicName));
                this.Consumer.Listener += new MessageListener(consumer_Listener);


                // Only the consumer path starts the connection, because delivery to listeners
                // waits for Start while sending does not. The listener is attached just before
                // this, so no message can arrive before a handler exists.
                this._connection.Start();

            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(this.GetType(), "Exception in InitTaskMQ(TopicName:{0}) when Create Product,message:{1}", TopicName, ex);
                return false;
            }


            return true;
        }


        #region 监听事件
        /// <summary>
        /// 监听事件
        /// </summary>
        /// <param name="message"></param>
        protected virtual void consumer_Listener(IMessage message)
        {

        }
        #endregion


        #region 析构函数
        /// <summary>
        /// Runs Stop when the object is collected. Any error while closing is only logged, because
        /// nothing can catch it here.
        /// </summary>
        ~MqTopicBase()
        {
            try
            {
                Stop();
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(GetType(), "Exception in ~TaskQueueBase(TopicName:{0}),message:{1}", TopicName, ex.Message);

            }

        }
        #endregion


        #region Dispose
        /// <summary>
        /// Closes the session, producer, consumer and then the connection, setting each to null so
        /// that a repeated call skips them. If a Close throws, the remaining steps are skipped and
        /// the error is only logged.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (Session != null)
                {
                    Session.Close();
                    Session = null;
                }

                if (Producer != null)
                {
                    Producer.Close();
                    Producer = null;
                }

                if (Consumer != null)
                {
                    Consumer.Close();
                    Consumer = null;
                }

                if (_connection != null)
                {
                    _connection.Close();
                    _connection = null;
                }

            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(GetType(), "Exception in Stop(TopicName:{0}),message:{1}", TopicName, ex.Message);

            }
        }
        #endregion

        
    }
}

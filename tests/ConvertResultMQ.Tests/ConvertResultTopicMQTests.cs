using System;
using System.Threading;
using Xunit;

namespace ConvertResultMQ.Tests
{
    public class ConvertResultTopicMQTests
    {
        const string Broker = "tcp://127.0.0.1:61616";

        [Fact]
        public void AConvertResultSentByTheProducerReachesTheConsumer()
        {
            var consumer = new ConvertResultTopicMQ();
            var producer = new ConvertResultTopicMQ();
            ConvertResultInfo received = null;
            var arrived = new ManualResetEventSlim();
            consumer.MessageEvent += m => { received = consumer.ConvertMsgTConvertResultInfo(m); arrived.Set(); };
            Assert.True(consumer.InitConsumerMQ(Broker, "ConvertResult"));
            Assert.True(producer.InitProducerMQ(Broker, "ConvertResult", "user", "pass"));
            var sent = new ConvertResultInfo { FileID = Guid.NewGuid(), ConvertStatus = 3, ConvertReusltDesc = "done" };

            Assert.True(producer.SendConvertMessage(sent));

            Assert.True(arrived.Wait(5000));
            Assert.Equal(sent.FileID, received.FileID);
            Assert.Equal(3, received.ConvertStatus);
            Assert.Equal("done", received.ConvertReusltDesc);
            producer.Stop();
            consumer.Stop();
        }

        [Fact]
        public void NothingIsSentWithoutAProducerOrAfterStop()
        {
            var producer = new ConvertResultTopicMQ();
            var info = new ConvertResultInfo { FileID = Guid.NewGuid() };
            Assert.False(producer.SendConvertMessage(info));

            Assert.True(producer.InitProducerMQ(Broker, "Other"));
            producer.Stop();
            Assert.False(producer.SendConvertMessage(info));
        }
    }
}

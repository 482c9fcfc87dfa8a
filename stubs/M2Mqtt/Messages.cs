// Replacement for M2Mqtt's MqttMsgBase and MqttMsgPublishEventArgs (M2Mqtt is absent): the QoS level
// constants of MQTT, and the payload of a PUBLISH the broker delivered, as MqttClient raises it.
using System;

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public abstract class MqttMsgBase
    {
        public const byte QOS_LEVEL_AT_MOST_ONCE = 0;
        public const byte QOS_LEVEL_AT_LEAST_ONCE = 1;
        public const byte QOS_LEVEL_EXACTLY_ONCE = 2;
    }

    public class MqttMsgPublishEventArgs : EventArgs
    {
        public byte[] Message { get; private set; }

        internal MqttMsgPublishEventArgs(byte[] message)
        {
            Message = message;
        }
    }
}

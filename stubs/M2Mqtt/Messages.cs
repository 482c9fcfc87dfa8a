// Replacement for M2Mqtt's MqttMsgBase and MqttMsgPublishEventArgs (M2Mqtt is absent): the QoS level
// constant the game subscribes at, and the payload of a PUBLISH the broker delivered, as MqttClient raises it.
using System;

namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public abstract class MqttMsgBase
    {
        public const byte QOS_LEVEL_AT_LEAST_ONCE = 1;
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

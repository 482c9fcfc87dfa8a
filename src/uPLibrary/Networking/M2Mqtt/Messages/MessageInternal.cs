namespace uPLibrary.Networking.M2Mqtt.Messages
{
    public enum MqttMsgFlow
    {
        /// <summary>
        /// Direction of a queued message, outgoing publish or ack to send.
        /// </summary>
        ToPublish, //Message to publish
        ToAcknowledge // Message to acknowledge
    }

    public enum MqttMsgState
    {
        /// <summary>
        /// Queued states come first, then the wait-for-ack states, then the send-reply states.
        /// </summary>
        QueuedQos0,//设置Publish前用此状态

        QueuedQos1,//Qos1,超时重发需要用到QueuedQos1状态

        QueuedQos2,//Qos2发送

        WaitForPuback,//Qos1的等待ack

        WaitForPubrec,//Qos2的等待pubrec

        WaitForPubrel,//Qos2的等待pubrel

        WaitForPubcomp,//Qos2的等待pubcomp

        SendPubrec,//接收Qos2，回发pubrec

        SendPubrel,//接收Qos2，回发pubrel

        SendPubcomp,//接收Qos2，回发pubcomp

        /// <summary>
        /// These last entries handle the QoS1 ack and subscribe or unsubscribe traffic.
        /// </summary>
        SendPuback,

        SendSubscribe,

        SendUnsubscribe,

        WaitForSuback,

        WaitForUnsuback,
    }

}

/*
 * Wraps one static MQTT client for chat: InitMqtt creates it, Connection connects and starts a
 * coroutine that waits for the link, and SubscribeMqtt and PublicMsg talk to the broker. Incoming
 * messages are decoded as UTF-8 and queued in the receive handler. DispatchMessage then drains
 * them on a main-thread coroutine into the Lua function ChatMqttControl.ReceiveMqttMsg. The queue
 * is the state shared between the handler and the coroutine, and every access to it takes its
 * lock.
 */
using Plugins.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using uPLibrary.Networking.M2Mqtt;
using uPLibrary.Networking.M2Mqtt.Messages;

namespace Zero.ZeroEngine.Base
{
    public class ChatMqttAPI
    {
        private static MqttClient mqttClient;
        private static Action connectComplete;
        static Queue<string> msgQueue = new Queue<string>();

        /// <summary>
        /// 创建初始化 mqtt 连接
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        public static void InitMqtt(string ip, int port)
        {
            // Tearing down a connected client also drops the pending callback and any undelivered
            // messages, so nothing from the old session reaches Lua.
            if (mqttClient != null && mqttClient.IsConnected)
            {
                mqttClient.Disconnect();
                mqttClient = null;
                ChatMqttAPI.connectComplete = null;
                lock (msgQueue)
                {
                    msgQueue.Clear();
                }
            }

            // IPAddress.Parse needs a literal IP address and throws FormatException on a host
            // name; the client is created without TLS.
            mqttClient = new MqttClient(System.Net.IPAddress.Parse(ip), port, false, null, null, MqttSslProtocols.None);
            mqttClient.MqttMsgPublishReceived += Client_MqttMsgPublishReceived;
            mqttClient.ConnectionClosed += Client_MqttMsgDisconnect;
        }


        /// <summary>
        /// 请求连接
        /// </summary>
        /// <param name="uuid"></param>
        /// <param name="connectComplete"></param>
        public static void Connection(string uuid, Action connectComplete)
        {
            // Does nothing unless InitMqtt has created a client that is not yet connected, so a
            // call while connected is ignored.
            if (mqttClient != null && !mqttClient.IsConnected)
            {
                ChatMqttAPI.connectComplete = connectComplete;
                // The uuid is both client id and username, with no password, clean session off and
                // a 60-second keep-alive.
                mqttClient.Connect(uuid, uuid, null, false, 60);
                CoroutineManager.StartCoroutine(CheckConnected(), isMainThread: true);
            }
        }

        #region 收到服务器回复
        /// <summary>
        /// Only queues the text; Lua is called later from DispatchMessage on the main thread.
        /// </summary>
        public static void Client_MqttMsgPublishReceived(object sender, MqttMsgPublishEventArgs e)
        {
            string msg = Encoding.UTF8.GetString(e.Message);
            UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~~~收到服务端回复 msg = " + msg);
            lock (msgQueue)
            {
                msgQueue.Enqueue(msg);
            }
        }


        public static void Client_MqttMsgDisconnect(object sender, EventArgs e)
        {
            XLogger.Info("断开连接");
        }

        #endregion

        /// <summary>
        /// 订阅主题
        /// </summary>
        /// <param name="topic"></param>
        public static void SubscribeMqtt(string[] topic)
        {
            if (mqttClient != null)
            {
                // QoS 1 (at least once) means a message can be delivered more than once.
                mqttClient.Subscribe(topic, new byte[] { MqttMsgBase.QOS_LEVEL_AT_LEAST_ONCE });
            }
        }

        /// <summary>
        /// 发布消息
        /// </summary>
        /// <param name="topic"></param>
        /// <param name="msg"></param>
        public static void PublicMsg(string topic, string msg)
        {
            if (mqttClient != null)
            {
                mqttClient.Publish(topic, Encoding.UTF8.GetBytes(msg));
                UnityEngine.Debug.Log(string.Format("发送数据成功~~~~~~topic = {0}, msg = {1}",topic,msg));
            }
        }

        /// <summary>
        /// 关闭 mqtt 连接
        /// </summary>
        public static void CloseConnection()
        {
            if (mqttClient != null)
            {
                mqttClient.Close();
                UnityEngine.Debug.Log("关闭mqtt");
            }
        }

        /// <summary>
        /// 检查是否连接
        /// </summary>
        /// <returns></returns>
        static IEnumerator CheckConnected()
        {
            // Time.time is scaled game time, so the 60-second limit stretches with Time.timeScale
            // and stops advancing while it is 0.
            float startTime = UnityEngine.Time.time;
            while (true)
            {
                if (mqttClient.IsConnected)
                {
                    UnityEngine.Debug.Log("Mqtt连接成功");
                    // The dispatcher starts only after a successful connect and stops by itself
                    // once IsConnected turns false.
                    CoroutineManager.StartCoroutine(DispatchMessage(), isMainThread: true);
                    if (connectComplete != null)
                    {
                        connectComplete();
                    }
                    break;
                }

                if (UnityEngine.Time.time - startTime> 60)
                {
                    UnityEngine.Debug.Log("Mqtt连接失败，自动关闭连接");
                    mqttClient.Close();
                    break;
                }

                yield return null;
            }
        }

        static IEnumerator DispatchMessage()
        {
            // Messages still queued when the connection drops stay there until InitMqtt clears
            // them or a later dispatcher drains them.
            while (mqttClient.IsConnected)
            {
                int msgCount;
                lock (msgQueue)
                {
                    // At most three messages go to Lua per frame; with 10 queued, delivery takes
                    // four frames (3, 3, 3, 1). Messages arriving after this count wait for the
                    // next frame.
                    msgCount = UnityEngine.Mathf.Min(3, msgQueue.Count);
                }
                for (int i = 0; i < msgCount; i++)
                {
                    string msg;
                    lock (msgQueue)
                    {
                        msg = msgQueue.Dequeue();
                    }
                    LuaScriptMgr.Instance.CallLuaFunction("ChatMqttControl.ReceiveMqttMsg", msg);
                }
                yield return null;
            }
        }

    }
}

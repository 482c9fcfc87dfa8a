/*
 * Wraps one received message body and encodes outgoing messages. A received body holds a frame
 * byte, a way byte, a compression flag and the payload. GetCMD names the command from the first
 * two bytes, and GetSerialize extracts the payload, inflating it with zlib when the flag is
 * nonzero. Encode builds the outgoing form: a 2-byte length, a 2-byte unique id, frame, way and
 * then the body.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Zero.ZeroEngine.Base;

namespace Base.Net
{
    public class NetData
    {
        //暴露出去的序列化的数据
        const int HEADINFO_LEN = 2;
        const int UNIQINFO_LEN = 2;
        const int FRAMINFO_LEN = 1;
        const int WAYINFO_LEN = 1;
        const int ISZIP_LEN = 1;
        const int HEADDATA_LEN = HEADINFO_LEN + UNIQINFO_LEN + FRAMINFO_LEN + WAYINFO_LEN;

        public byte[] _bodyBuffer;

        public NetData(byte[] data)
        {
            _bodyBuffer = data;
        }
        public static bool IsShowNetLog = false;
        static Dictionary<int, string> _cmdStrDict = new Dictionary<int, string>();

        /// <summary>
        /// With IsShowNetLog on, the whole body is first logged as _xx hex pairs, and then the
        /// command bytes are read.
        /// </summary>
        public string GetCMD()
        {
            if (IsShowNetLog)
            {
                string content = "";
                for (int i = 0; i < _bodyBuffer.Length; i++)
                {
                    content += string.Format("_{0:x2}", _bodyBuffer[i]);
                }
                XLogger.Warning("receive:" + content);
            }
            int _frameNum = _bodyBuffer[0];
            int _wayNum = _bodyBuffer[1];
            return GetCmdStr(_frameNum, _wayNum);
        }

        private string GetCmdStr(int frameNum, int wayNum)
        {
            // The cache key combines both bytes. For example, frame 20 and way 21 give key 20021
            // and the string "20_21", so each pair is formatted once and later calls reuse the
            // cached string.
            int key = frameNum * 1000 + wayNum;
            if (!_cmdStrDict.ContainsKey(key))
            {
                string value = string.Format("{0}_{1}", frameNum, wayNum); // 20_21 形式 
                _cmdStrDict.Add(key, value);
            }
            return _cmdStrDict[key];
        }

        public LuaStringBuffer GetSerialize()
        {
            int offset = FRAMINFO_LEN + WAYINFO_LEN;
            // The payload size leaves out the frame, way and flag bytes. For example, a 10-byte
            // body gives 7 payload bytes, copied from index 3.
            int msgLen = _bodyBuffer.Length - ISZIP_LEN - offset;
            byte[] msg = new byte[msgLen];
            System.Array.Copy(_bodyBuffer, offset + ISZIP_LEN, msg, 0, msg.Length);

            byte isZip = _bodyBuffer[offset];
            if (isZip > 0)
            {
                byte[] unZipData = Pathfinding.Ionic.Zlib.ZlibStream.UncompressBuffer(msg);
                return new LuaStringBuffer(unZipData);
            }
            return new LuaStringBuffer(msg);
        }

        public static byte[] Encode(LuaStringBuffer msdata, byte framNum, byte wayNum)
        {
            byte[] charBuffer = msdata.buffer;
            int bodyLen = msdata.buffer.Length;
            // The length field counts everything after itself. For example, a 5-byte body gives
            // len 9, while msgBuf is 11 bytes.
            int len = UNIQINFO_LEN + FRAMINFO_LEN + WAYINFO_LEN + bodyLen;

            const int MAX_LEN = ushort.MaxValue; // 65535值 
            // A value above 65535 cannot fit the 2-byte length, so the message is logged and null
            // is returned; NetSocket's byte-array send ignores null.
            if (len > MAX_LEN)
            {
                XLogger.Error("{0}:{1} is too long({2}), not send", framNum, wayNum, len);
                return null;
            }

            int uniq = AppNet.genUnique();
            byte[] msgBuf = new byte[HEADINFO_LEN + UNIQINFO_LEN + FRAMINFO_LEN + WAYINFO_LEN + bodyLen];

            //写入头部区 
            ByteUtil.Number2Bytes(len, msgBuf, 0, 2);
            ByteUtil.Number2Bytes(uniq, msgBuf, HEADINFO_LEN, UNIQINFO_LEN);
            msgBuf[HEADINFO_LEN + UNIQINFO_LEN] = framNum;
            msgBuf[HEADINFO_LEN + UNIQINFO_LEN + FRAMINFO_LEN] = wayNum;

            //写入消息内容 
            System.Array.Copy(charBuffer, 0, msgBuf, HEADINFO_LEN + UNIQINFO_LEN + FRAMINFO_LEN + WAYINFO_LEN, bodyLen);

            if (IsShowNetLog)
            {
                string content = "";
                for (int i = 0; i < msgBuf.Length; i++)
                {
                    content += string.Format("_{0:x2}", msgBuf[i]);
                }
                XLogger.Warning("send:" + content);
            }
            return msgBuf;
        }
    }
}

/*
 * Reassembles a stream of length-prefixed messages, where each message is a 2-byte big-endian
 * length followed by that many body bytes. MessageReader.ProcessMsg copies incoming chunks into a
 * MyBuffer and switches between reading the head and reading the body. It hands each finished body
 * to callback, wrapped in a NetData. The buffer and state persist between calls, so a message
 * split over several chunks is finished on a later call. For UDP input, a partial message left at
 * the end of a call is dropped instead.
 */
using System;
using Zero.ZeroEngine.Base;

namespace Base.Net
{
    public class MyBuffer
    {
        public byte[] readBuffer = new byte[65535];
        public int rpos, wpos;

        /// <summary>
        /// Reads the two bytes at rpos as a big-endian value. On little-endian hosts those two
        /// bytes are first swapped in place inside readBuffer, so they are left altered and must
        /// not be read a second time.
        /// </summary>
        public int ReadUint16()
        {
            rpos += 2;
            if (BitConverter.IsLittleEndian)//是否小端模式
            {
                Array.Reverse(readBuffer, rpos - 2, 2);
            }
            return BitConverter.ToUInt16(readBuffer, rpos - 2);
        }

        public void Clear()
        {
            rpos = wpos = 0;
        }

        public Int32 OpSize()
        {
            return wpos - rpos;
        }

        /// <summary>
        /// Returns a copy of the unread bytes between rpos and wpos, so the caller keeps its data
        /// after Clear lets readBuffer be overwritten.
        /// </summary>
        public byte[] GetBuffer()
        {
            byte[] tmpBuffer = new byte[OpSize()];
            Array.Copy(readBuffer, rpos, tmpBuffer, 0, OpSize());
            return tmpBuffer;
        }
    }

    public class MessageReader
    {
        /// <summary>
        /// Bytes still missing for the part being read; it starts at 2 for the length head.
        /// </summary>
        Int32 expectSize = 2;
        MyBuffer myBuffer = new MyBuffer();
        private MsgState state;
        private Int32 msgLen;
        public Action<NetData> callback;
        bool SendYet = false;

        public void ProcessMsg(Int32 length, byte[] datas, bool isUDP = false)
        {
            Int32 offset = 0;
            Int32 tmp = length;
            while (length > 0 && expectSize > 0)
            {
                if (state == MsgState.Head)
                {
                    if (length >= expectSize)
                    {
                        Array.Copy(datas, offset, myBuffer.readBuffer, myBuffer.wpos, expectSize);
                        offset += expectSize;
                        myBuffer.wpos += expectSize;
                        length -= expectSize;

                        // Example: head bytes 0x01 0x2C give msgLen 300, so the next 300 bytes
                        // form the body.
                        msgLen = (int)myBuffer.ReadUint16();

                        myBuffer.Clear();
                        state = MsgState.Body;
                        expectSize = msgLen;
                    }
                    else
                    {
                        // A chunk that ends inside the head keeps its bytes and waits. For
                        // example, a 1-byte chunk leaves expectSize at 1, and the next call
                        // completes the head by writing at wpos 1.
                        Array.Copy(datas, offset, myBuffer.readBuffer, myBuffer.wpos, length);
                        myBuffer.wpos += length;
                        expectSize -= length;
                        break;
                    }
                }
                else if (state == MsgState.Body)
                {
                    if (length >= expectSize)
                    {
                        Array.Copy(datas, offset, myBuffer.readBuffer, myBuffer.wpos, expectSize);
                        offset += expectSize;
                        myBuffer.wpos += expectSize;
                        length -= expectSize;

                        NetData data = new NetData(myBuffer.GetBuffer());
                        if (callback != null)
                        {
                            callback(data);
                        }

                        myBuffer.Clear();
                        state = MsgState.Head;
                        expectSize = 2;
                    }
                    else
                    {
                        Array.Copy(datas, offset, myBuffer.readBuffer, myBuffer.wpos, length);
                        myBuffer.wpos += length;
                        expectSize -= length;
                        break;
                    }
                }
            }
            // Each datagram must carry whole messages. Leftover head or body state is reported
            // once per reader through SendYet and is then reset.
            if (isUDP)
            {
                if (state != MsgState.Head || expectSize != 2)
                {//不完整的数据
                    if (!SendYet)
                    {
                        SendYet = true;
                        SDKProxy.instance.sdkCall("reportException&"+ "MsgProcessUDP Truncated Data&" + tmp + ":" + msgLen);
                    }
                    myBuffer.Clear();
                    state = MsgState.Head;
                    expectSize = 2;
                }
            }
        }
    }
}

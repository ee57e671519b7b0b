/*
 * Hands PACKET values between threads through two FIFO queues, one for received and one for
 * outgoing packets, each guarded by its own lock object. It also converts structs to and from raw
 * bytes with Marshal. Producers call AddRecvPacket or AddSendPacket, while consumers poll
 * GetRecvPacket or GetSendPacket and must check the out flag, because an empty queue returns a
 * default PACKET instead of blocking.
 */
using UnityEngine;
using System.Collections;
using NETWORK;
using System;
using System.Collections.Generic;
using NETWORK;
namespace NETWORK.Util
{
    public class NetUtil
    {
        public Queue RecvQueue = new Queue();
        public Queue SendQueue = new Queue();
        public System.Object RecvLock = new System.Object();
        public System.Object SendLock = new System.Object();

        public PACKET GetRecvPacket(out bool b)
        {
            // The unlocked Count test skips the lock when nothing is queued; Count is tested again
            // inside the lock because another consumer may have taken the last item in between.
            if (RecvQueue.Count > 0)
            {
                lock (RecvLock)
                {
                    if (RecvQueue.Count > 0)
                    {
                        b = true;
                        return (PACKET)RecvQueue.Dequeue();
                    }
                }
            }

            b = false;
            return new PACKET();
        }
        public void AddRecvPacket(PACKET p)
        {
            lock (RecvLock)
            {
                RecvQueue.Enqueue(p);
            }
        }
        public PACKET GetSendPacket(out bool b)
        {
            if (SendQueue.Count > 0)
            {
                lock (SendLock)
                {
                    if (SendQueue.Count > 0)
                    {
                        b = true;
                        return (PACKET)SendQueue.Dequeue();
                    }
                }
            }

            b = false;
            return new PACKET();
        }
        public void AddSendPacket(PACKET p)
        {
            lock (SendLock)
            {
                SendQueue.Enqueue(p);
            }
        }

        //어떤 구조체인지만 알고있으면 바이트 배열로 만들어줌
        public static T PACKET<T>(byte[] arr)
        {
            // Casts ByteToObject's result to T; when conversion fails, the returned null cannot be
            // unboxed to a struct T and the cast throws.
            return (T)ByteToObject(arr, typeof(T));
        }

        /// <summary>
        /// Resizes arr to the marshaled size of obj, copies the struct image through a temporary
        /// unmanaged buffer and returns that size; any exception is logged and 0 is returned, so
        /// callers must treat 0 as failure.
        /// </summary>
        public static int ObjectToByte(ref byte[] arr, System.Object obj)
        {

            try
            {
                int nSize = System.Runtime.InteropServices.Marshal.SizeOf(obj);
                arr = new byte[nSize];
                IntPtr ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(nSize);
                System.Runtime.InteropServices.Marshal.StructureToPtr(obj, ptr, false);
                System.Runtime.InteropServices.Marshal.Copy(ptr, arr, 0, nSize);
                System.Runtime.InteropServices.Marshal.FreeHGlobal(ptr);

                return nSize;
            }
            catch (Exception e)
            {
                CpDebug.Log(e.ToString());
                return 0;
            }
        }
        //받은 바이트 배열을 어떤 구조체인지 알려주면 그 구조체로 만들어줌
        public static System.Object ByteToObject(byte[] srcBuff, System.Type objType)
        {
            try
            {
                int nSize = System.Runtime.InteropServices.Marshal.SizeOf(objType);
                IntPtr pStructFormat = System.Runtime.InteropServices.Marshal.AllocHGlobal(nSize);
                // The unmanaged buffer is zero-filled first because AllocHGlobal does not clear
                // memory; a short source then leaves its missing trailing fields as zeros.
                System.Runtime.InteropServices.Marshal.Copy(new byte[nSize], 0, pStructFormat, nSize);

                // Only min(srcBuff.Length, struct size) bytes are copied: for a 52-byte struct, a
                // 40-byte buffer fills bytes 0 to 39 and leaves 40 to 51 zero, while bytes past 52
                // in a longer buffer are ignored.
                if (srcBuff.Length < nSize)
                    nSize = srcBuff.Length;
                System.Runtime.InteropServices.Marshal.Copy(srcBuff, 0, pStructFormat, nSize);
                System.Object obj = System.Runtime.InteropServices.Marshal.PtrToStructure(pStructFormat, objType);

                System.Runtime.InteropServices.Marshal.FreeHGlobal(pStructFormat);
                return obj;
            }
            catch (Exception e)
            {
                CpDebug.Log("ByteToObject : " + e.ToString());
            }
            // null comes back only when an exception was caught and logged.
            return null;
        }
    }



}

/*
 * Sends serialized messages to a game server over HTTP POST and hands decoded replies to
 * subscribed processors. SendObject serializes content and SendMessage puts a 16-byte client GUID
 * and an 8-byte checksum in front of it before posting. The reply goes through OnBytesDownloaded
 * to DispatchAndDeserialize, which drops a 16-byte prefix, reads a header, builds the message from
 * the topic id and passes it to distributeReceivedObject. Subscribers are held per topic in
 * listenerDictionary, and the last reply is also kept for polling through getReceiveObject.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using DataObject;
using Ucss;

public class HttpSocketHelper
{
    private string hostName = "203.0.113.4";

    private string defaultServerKey = string.Empty;

    /// <summary>
    /// Written as 8 bytes with BitConverter, so its byte order follows the machine's endianness,
    /// and placed in front of every payload in SendMessage.
    /// </summary>
    private long serverCheckSum = 12345678987654321L;

    private int timeoutSecond = 10;

    /// <summary>
    /// Last decoded message. It is kept after dispatch so code can poll it through
    /// getReceiveObject, with receivedMessage as the flag.
    /// </summary>
    private IContent receiveObject;

    /// <summary>
    /// Maps a topic id to the processors waiting on it. Each list is emptied after one delivery.
    /// </summary>
    private Dictionary<long, List<IProcessor>> listenerDictionary = new Dictionary<long, List<IProcessor>>();

    private int portNumber = 30319;

    public bool receivedMessage;

    private object sharedLock = new object();

    /// <summary>
    /// Set by the Subscribe and UnSubscribe overloads. It holds -100 whenever no positive layer id
    /// is given.
    /// </summary>
    private int layerReset = -100;

    public delegate void DispatchAfterDelegate();

    /// <summary>
    /// The resend fields and start are filled by SendObject with the last content, its topic and
    /// the Network.time at sending.
    /// </summary>
    private IContent resendContent;

    private long resendTopicId;

    private int retryCounter;

    private double start;

    private HttpSocketHelper() {
        listenerDictionary = new Dictionary<long, List<IProcessor>>();
    }

    /// <summary>
    /// Created when the class is first used. GetInstance hands out this same object each time, so
    /// all callers share one listener table.
    /// </summary>
    private static HttpSocketHelper socketHelper = new HttpSocketHelper();

    public static HttpSocketHelper GetInstance()
    {
        return socketHelper;
    }

    private void OnBytesDownloaded(byte[] bytes, string transactionId)
    {
        // Empty responses are dropped without dispatch.
        if (bytes.Length == 0) return;
        byte[] checkValue = bytes;
        DispatchAndDeserialize(checkValue);
    }

    private void TestError()
    {
        UCSS.HTTP.GetString("http://" + "ucss"+ ".webjema.com/tests/NoT-ExistS/http/timeout.php", OnTextDownloaded, OnHTTPError, null, 0);
    }
    
    private void OnTextDownloaded(string text, string transactionId)
    {
        UCSS.HTTP.RemoveTransaction(transactionId);
    }

    private void OnHTTPError(string error, string transactionId)
    {
        UCSS.HTTP.RemoveTransaction(transactionId);
    }

    private void OnHTTPTimeOut(string transactionId)
    {
        UCSS.HTTP.RemoveTransaction(transactionId);
    }

    private void DispatchAndDeserialize(byte[] array)
    {
        // Removes the first 16 bytes of the response. This slice comes before the try block, so
        // the response must hold at least 16 bytes.
        byte[] _array = SubArray(array, 16, array.Length - 16);
        try
        {
            PlayerPrefs.SetString("HAS_EXCHANGED_KEY", "OK");
            // Both branches read the same layout in the same order.
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                BinaryReader reader = new BinaryReader(new MemoryStream(_array));
                // The header is three Int64 values and one Int32, 28 bytes in all, and it comes
                // before the message body.
                long clientVersion = reader.ReadInt64();
                long topicMessageId = reader.ReadInt64();
                long guid = reader.ReadInt64();
                long messageLength = reader.ReadInt32();
                // The topic id selects a prototype whose NewInstance creates the object to fill.
                // An unknown id throws KeyNotFoundException, and the catch below takes it.
                IContent receivedPDU = TopicFactory.factoryMap[topicMessageId];
                IContent newObject = (IContent)receivedPDU.NewInstance();
                newObject.deserialize(reader);
                reader.Close();
                distributeReceivedObject(newObject, topicMessageId);
            }
            else
            {
                BinaryReader reader = new BinaryReader(new MemoryStream(_array));
                long clientVersion = reader.ReadInt64();
                long topicMessageId = reader.ReadInt64();
                long guid = reader.ReadInt64();
                long messageLength = reader.ReadInt32();
                IContent receivedPDU = TopicFactory.factoryMap[topicMessageId];
                IContent newObject = (IContent)receivedPDU.NewInstance();
                newObject.deserialize(reader);
                reader.Close();
                distributeReceivedObject(newObject, topicMessageId);
            }
        }
        catch (Exception)
        {
        }
    }


    private void distributeReceivedObject(IContent newObject, long topicId)
    {
        if (listenerDictionary.ContainsKey(topicId))
        {
            List<IProcessor> processorSet = listenerDictionary[topicId];
            // Each processor gets its own copy made with NewInstance and copyFrom, so changes one
            // handler makes do not reach the next handler.
            foreach (IProcessor enumKey in processorSet)
            {
                IContent cloneObject = (IContent)newObject.NewInstance();
                cloneObject.copyFrom(newObject);
                try
                {
                    enumKey.onMessage(cloneObject);
                }
                catch (Exception exc1)
                {
                }
            }
            // Clearing the list makes every subscription one-shot: a processor must call Subscribe
            // again to get the next message on this topic.
            processorSet.Clear();
        }

        receiveObject = newObject;
        receivedMessage = true;
    }

    /// <summary>
    /// Reading the object also resets receivedMessage, so a poll loop sees each arrival once.
    /// </summary>
    public IContent getReceiveObject()
    {
        receivedMessage = false;
        return receiveObject;
    }

    public void UnSubscribe(long topicId, IProcessor processor)
    {
        try
        {
            // Removal runs 0.2 s later on the processor's MonoBehaviour. The cast throws if the
            // processor is not a MonoBehaviour; this overload catches that, and the callback
            // overload does not.
            StaticHelper.DispatchAfter((MonoBehaviour)processor, () =>
            {
                removeListenerFromList(topicId, processor);
            }, 0.2f);
        }
        catch (Exception exc) { }

        layerReset = -100;
    }

    public void UnSubscribe(long topicId, IProcessor processor, DispatchAfterDelegate callbackAction)
    {
        StaticHelper.DispatchAfter((MonoBehaviour)processor, () =>
        {
            removeListenerFromList(topicId, processor);
            callbackAction();
        }, 0.2f);

        layerReset = -100;
    }

    private void removeListenerFromList(long topicId, IProcessor processor)
    {
        if (listenerDictionary.ContainsKey(topicId))
        {
            List<IProcessor> processorList = listenerDictionary[topicId];
        }
    }

    public void Subscribe(long topicId, IProcessor processor)
    {
        layerReset = -100;
        Subscribe(topicId, processor, true);
    }

    public void Subscribe(long topicId, IProcessor processor, int layerID)
    {
        // Only positive ids are stored. For example, 3 becomes 3, while 0 or -1 become -100.
        if (layerID > 0)
            layerReset = layerID;
        else
            layerReset = -100;
        Subscribe(topicId, processor, true);
    }

   public void Subscribe(long topicId, IProcessor processor, bool needNetworkNotice)
    {
        
        if (needNetworkNotice)
        {
        }

        if (listenerDictionary.ContainsKey(topicId))
        {
            List<IProcessor> processorList = listenerDictionary[topicId];
            
            // The list is locked only when appending to a list that already exists.
            lock (processorList)
            {
                processorList.Add(processor);
            }
        }
        else
        {
            List<IProcessor> processorList = new List<IProcessor>();
            listenerDictionary.Add(topicId, processorList);
            processorList.Add(processor);
        }
        retryCounter = 0;
    }

    public void SendObject(IContent content, long topicId)
    {
        resendContent = null;
        resendTopicId = 0;
        resendContent = content;
        resendTopicId = topicId;
        start = Network.time;
        content.setTopic(topicId);
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream);
        content.serializeHeader(writer);
        content.serialize(writer);
        byte[] _byte = stream.ToArray();
        SendMessage(_byte);
    }

    public void SendMessage(byte[] msg)
    {
        try
        {
            // After this line and the GUID step below, the posted bytes are a 16-byte GUID, the
            // 8-byte checksum and then the payload. For example, a 40-byte payload is posted as 64
            // bytes.
            msg = Combine(BitConverter.GetBytes(serverCheckSum), msg);
            // The client GUID is created once and saved in PlayerPrefs, so later sends reuse it.
            if (PlayerPrefs.GetString("USER_UNIQUE_ID") == string.Empty)
            {
                System.Guid sessionGUIDGenerator = System.Guid.NewGuid();
                PlayerPrefs.SetString("USER_UNIQUE_ID", sessionGUIDGenerator.ToString());
                PlayerPrefs.Save();
            }
            string GuidString = PlayerPrefs.GetString("USER_UNIQUE_ID");
            System.Guid sessionGUID = new System.Guid(GuidString);
            msg = Combine(sessionGUID.ToByteArray(), msg);
            // The GAME_SERVER_HOST and GAME_SERVER_PORT environment variables take priority over
            // the fields. A successful reply goes to OnBytesDownloaded, and the request stops
            // after timeoutSecond seconds.
            UCSS.HTTP.PostBytes("http://" + (Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? hostName) + ":" + (Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? portNumber.ToString()) + "/", msg, null, OnBytesDownloaded, OnHTTPError, OnHTTPTimeOut, timeoutSecond);
        }
        catch(Exception exc)
        {
        }
    }

    /// <summary>
    /// First adds up the lengths to size one buffer, then copies each array in argument order. For
    /// example, 16 + 8 + n bytes gives one buffer of 24 + n bytes.
    /// </summary>
    private byte[] Combine(params byte[][] arrays)
    {
        int length = 0;
        foreach (byte[] array in arrays)
        {
            length += array.Length;
        }
        byte[] combined = new byte[length];
        int offset = 0;
        foreach (byte[] array in arrays)
        {
            System.Buffer.BlockCopy(array, 0, combined, offset, array.Length);
            offset += array.Length;
        }
        return combined;
    }

    private static byte[] SubArray(byte[] data, int index, int length)
    {
        byte[] result = new byte[length];
        Array.Copy(data, index, result, 0, length);
        return result;
    }

    /// <summary>
    /// Reverses bytes 0–3 and swaps the pairs 4–5 and 6–7, leaving 8–15 as they are. For example, a
    /// leading 01 02 03 04 becomes 04 03 02 01.
    /// </summary>
    public static Guid ToBigEndian(Guid netGuid)
    {
        byte[] bytes = new byte[16];
        byte[] old = netGuid.ToByteArray();
        for (int i = 8; i < 16; i++)
        {
            bytes[i] = old[i];
        }
        bytes[0] = old[3];
        bytes[1] = old[2];
        bytes[2] = old[1];
        bytes[3] = old[0];
        bytes[4] = old[5];
        bytes[5] = old[4];
        bytes[6] = old[7];
        bytes[7] = old[6];

        Guid toRet = new Guid(bytes);
        return toRet;
    }

    public string getHostName()
    {
        return hostName;
    }
}

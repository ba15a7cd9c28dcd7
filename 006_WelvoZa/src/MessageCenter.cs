/*
 * A message bus keyed by message name. Handlers register under a name, and those for one name are
 * combined into a single multicast delegate. A message is either handled at once on the caller's
 * thread, or queued and handled in Update on the main thread. A message whose name has no handlers
 * is logged as an error and dropped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

public class MessageCenter : SingletonMono<MessageCenter>
{
    /// <summary>
    /// Maps each message name to the combined delegate of all its handlers.
    /// </summary>
    Dictionary<string, System.Action<AbstractMessage>> messageDic = new Dictionary<string, System.Action<AbstractMessage>>();
    // Worker threads add to it too (AddMessage), so it takes concurrent adds.
    System.Collections.Concurrent.ConcurrentQueue<AbstractMessage> messageQueue = new System.Collections.Concurrent.ConcurrentQueue<AbstractMessage>();

    void Update()
    {
        // Drains the whole queue each frame, including messages that handlers enqueue during the
        // drain.
        while (messageQueue.TryDequeue(out AbstractMessage message))
        {
            if (message != null)
            {
                HandleMessage(message);
            }
        }
    }

    void HandleMessage(AbstractMessage message)
    {
        string messageName = message.messageName;
        if (messageDic.ContainsKey(messageName))
        {
            // Calls every handler combined under the name, in registration order.
            messageDic[messageName](message);
        }
        else
        {
            UnityEngine.Debug.LogError("This message has not registed : " + message.messageName);
        }

    }

    public void RegistMessage(string messageName, System.Action<AbstractMessage> handler)
    {
        if (messageDic.ContainsKey(messageName))
        {
            // Registering the same handler twice adds it twice, so it then runs twice per message.
            messageDic[messageName] += handler;
        }
        else
        {
            messageDic[messageName] = handler;
        }
    }

    public void UnRegistMessage(string messageName, System.Action<AbstractMessage> handler)
    {
        if (messageDic.ContainsKey(messageName))
        {
            // With more than one handler, only the given one is removed; with a single handler
            // left, the name's whole entry is removed.
            if (messageDic[messageName].GetInvocationList().Length > 1)
            {
                messageDic[messageName] -= handler;
            }
            else
            {
                messageDic.Remove(messageName);
            }

        }
        else
        {
            Debug.LogError("This Message Not Registed : " + messageName);
        }
    }

    /// <summary>
    /// 放入队列，在主线程的 Update 中处理 (可在其它线程调用)
    /// </summary>
    public void AddMessage(AbstractMessage message)
    {
        DispatchMessage(message, DispatchMessageType.Queued);
    }

    /// <summary>
    /// Immediate runs the handlers on the calling thread before returning; Queued defers them to
    /// Update; any other value is ignored.
    /// </summary>
    public void DispatchMessage(AbstractMessage message, DispatchMessageType typeEnum = DispatchMessageType.Queued)
    {
        switch (typeEnum)
        {
            case DispatchMessageType.Immediate:
                HandleMessage(message);
                break;
            case DispatchMessageType.Queued:
                messageQueue.Enqueue(message);
                break;
            default:
                break;
        }
    }
}

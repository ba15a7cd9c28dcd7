/*
 * Publish/subscribe hub keyed by message name. AddObsever and RemoveObsever keep one combined
 * delegate per name. PostNotification either invokes the matching delegate at once or queues the
 * message for this component's next Update, which drains the whole queue in order. Dispatch goes
 * only by the messageName field, so every handler for that name receives each message carrying it.
 * A name with no handler is dropped silently.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;

namespace IxvoRa.Class
{
    /// <summary>
    /// 消息体，承载具体消息
    /// </summary>
    public abstract class AbstractNotificationMessage
    {
        /// <summary>
        /// 消息名
        /// </summary>
        public string messageName;
    }

    public class NotificationCenter : SingletonSuperMono<NotificationCenter>
    {


        /// <summary>
        /// 消息与其监听体对应列表
        /// </summary>
        private Dictionary<string, Action<AbstractNotificationMessage>> messageDic = new Dictionary<string, Action<AbstractNotificationMessage>>();

        /// <summary>
        /// 消息队列，按照PostMessageType.Queued的方式发出的消息，会被先放在队列里，
        /// 等待以后的某个时间点每帧按顺序执行
        /// </summary>
        private Queue<AbstractNotificationMessage> messageQueue = new Queue<AbstractNotificationMessage>();

        void Update()
        {
            //本帧没有消息，就友好的把CPU留给下一帧吧
            if (this.messageQueue.Count == 0)
            {
                return;
            }

            //遍历整个消息队列，发送所有消息
            while (this.messageQueue.Count != 0)
            {
                // A handler that posts another Queued message during the drain adds it to this
                // same queue, so it is also handled in this frame.
                AbstractNotificationMessage message = this.messageQueue.Dequeue();
                // Null entries are skipped here because HandleMessage reads messageName.
                if (message != null)
                {
                    // Uses the default Immediate type, so a drained message is delivered rather
                    // than queued again.
                    this.PostNotification(message);
                }
            }

        }

        /// <summary>
        /// 添加侦听方法
        /// </summary>
        /// <param name="messageName"></param>
        /// <param name="handler"></param>
        public void AddObsever(string messageName, Action<AbstractNotificationMessage> handler)
        {
            // Adding the same handler twice combines it twice. It then runs twice per message
            // until removed twice.
            if (this.messageDic.ContainsKey(messageName))
            {
                this.messageDic[messageName] += handler;
            }
            else this.messageDic[messageName] = handler;
        }

        /// <summary>
        /// 移除侦听方法
        /// </summary>
        public void RemoveObsever(string messageName, Action<AbstractNotificationMessage> handler)
        {
            if (this.messageDic.ContainsKey(messageName))
            {
                // When the last handler is removed, the whole key is dropped and hasEvent then
                // returns false.
                this.messageDic[messageName] -= handler;
                if (this.messageDic[messageName] == null) this.messageDic.Remove(messageName);
            }
        }

        /// <summary>
        /// 发送“消息囊”，“消息囊”可以携带消息与参数
        /// </summary>
        /// <param name="message">要发送的消息囊</param>
        /// <param name="typeEnum">This enum determines how the message should be squeezed out</param>
        public void PostNotification(AbstractNotificationMessage message,
                                                       PostMessageType typeEnum = PostMessageType.Immediate)
        {
            // Any PostMessageType value other than these two does nothing.
            switch (typeEnum)
            {
                //立发模式：这样能保证turn off的灯一定在volume change之前就关了，这种做法的实质就是push，消息加入队列并没有延迟，只是发送指令而已
                case PostMessageType.Immediate:
                    HandleMessage(message);
                    break;

                //队列模式：这种做法实质就是队列的形式，消息队列中的消息依次执行。
                case PostMessageType.Queued:
                    this.messageQueue.Enqueue(message);
                    break;
            }
        }

        private void HandleMessage(AbstractNotificationMessage message)
        {
            // An Immediate post of null fails here, since message is read without a check.
            var name = message.messageName;

            //判断该消息的监听对象是否存在
            if (this.messageDic.ContainsKey(name))
            {
                //调用消息的监听对象的回调，让监听对象可以根据传进来的message做出相应处理
                this.messageDic[name](message);
            }
        }

        /// <summary>
        /// 是否存在Listener监听
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool hasEvent(string name)
        {
            return messageDic.ContainsKey(name);
        }

    }
}

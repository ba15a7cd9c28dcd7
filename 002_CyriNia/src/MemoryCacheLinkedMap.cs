/*
 * Dictionary plus doubly linked list, giving MemoryCache constant-time lookup, move-to-front and
 * eviction. The head is the most recently used node and the tail the least. totalCost and
 * totalCount track the nodes currently linked. The map takes no locks, so MemoryCache wraps every
 * call in its own lock, and callers must pass only nodes that belong to this map.
 */
using IxvoRa.Method;
using IxvoRa.Class;
using System.Collections.Generic;

namespace CyriNia
{
    public class MemoryCacheLinkedMap
    {
        // cache的量(byte)
        public long totalCost;
        public Dictionary<string, MemoryCacheNode> _dict = new Dictionary<string, MemoryCacheNode>();
        public MemoryCacheNode _head;
        public MemoryCacheNode _tail;

        public long totalCount { get; private set; }

        public MemoryCacheLinkedMap()
        {
            this._dict = new Dictionary<string, MemoryCacheNode>();
            this.totalCost = 0;
            this.totalCount = 0;
        }

        public void InsertNodeAtHead(MemoryCacheNode node)
        {
            // Dictionary.Add throws on a duplicate key, so MemoryCache looks the key up first and
            // updates an existing node in place.
            this._dict.Add(node.key, node);
            this.totalCost += node.cost;
            this.totalCount += 1;
            if (this._head != null)
            {
                // 表示添加到头部
                node.next = this._head;
                this._head.prev = node;
                this._head = node;
            }
            else
            {
                // The first node is both head and tail.
                this._head = this._tail = node;
            }
        }

        public void BringNodeToHead(MemoryCacheNode node)
        {
            if (this._head == node)
            {
                return;
            }

            // A tail that is not the head means there are at least two nodes, so node.prev is
            // non-null here.
            if (this._tail == node)
            {
                // 表示将尾部的直接移动到头部
                this._tail = node.prev;
                this._tail.next = null;
            }
            else
            {
                // 表示将中间的结点移动到头部
                // 移除当前节点的连接
                node.next.prev = node.prev;
                // A node that is neither head nor tail has both neighbours.
                node.prev.next = node.next;
            }

            // 添加到头部
            node.next = this._head;
            // Clearing prev is needed because the node may have come from mid-list or from the
            // tail.
            node.prev = null;
            this._head.prev = node;
            this._head = node;
        }

        public void RemoveNode(MemoryCacheNode node)
        {
            // Counters are adjusted before unlinking, and the removed node keeps its own prev and
            // next references.
            this._dict.Remove(node.key);
            this.totalCost -= node.cost;
            this.totalCount -= 1;
            if (node.next != null)
            {
                node.next.prev = node.prev;
            }

            if (node.prev != null)
            {
                node.prev.next = node.next;
            }

            if (this._head == node)
            {
                this._head = node.next;
            }

            if (this._tail == node)
            {
                this._tail = node.prev;
            }
        }

        public MemoryCacheNode RemoveTailNode()
        {
            if (this._tail == null)
            {
                return null;
            }
            MemoryCacheNode node = this._tail;
            this._dict.Remove(this._tail.key);
            this.totalCost -= this._tail.cost;
            this.totalCount -= 1;
            // A single node is both head and tail, so removing it empties the list.
            if (this._head == this._tail)
            {
                // 表示最后一个节点被移除
                this._head = this._tail = null;
            }
            else
            {
                // 表示移除最尾部的节点
                this._tail = this._tail.prev;
                this._tail.next = null;
            }
            // Returns the evicted node, or null when the map was empty; MemoryCache ignores the
            // return value.
            return node;
        }

        public void RemoveAll()
        {
            this.totalCost = 0;
            this.totalCount = 0;
            this._head = null;
            this._tail = null;
            // Replacing the dictionary and dropping head and tail releases all nodes without
            // walking the list.
            this._dict = new Dictionary<string, MemoryCacheNode>();
        }
    }
}

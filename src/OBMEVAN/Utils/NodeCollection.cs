/*
 * Holds the child nodes of one owning node, keyed by ID, and sets that owner as Parent on every
 * node it accepts. Add returns false for a null node, an empty ID or an ID already present. Remove
 * and GetMenuIDde work by ID. The indexer maps a position onto the dictionary's current key order
 * by copying all keys on every access.
 */
using System.Linq;


namespace OBMEVAN.Utils
{
    /// <summary>
    /// 泛型集合
    /// </summary>
    /// <typeparam name="T"></typeparam>

    public class NodeCollection<T> where T : INode //规定集合中泛型，必须是继承INode接口的类型
    {
        /// <summary>
        /// Holds the owner passed to the constructor. It stays default(T) with the parameterless
        /// constructor or a null argument, and accepted nodes then get that default as their
        /// Parent.
        /// </summary>
        private T _parantNode;
        private System.Collections.Generic.Dictionary<string, T> _nodes = new System.Collections.Generic.Dictionary<string, T>();

        /// <summary>
        /// 集合是以一个节点开始，此节点拥有的子节点都将添加到此集合中
        /// </summary>
        /// <param name="createNode"></param>
        public NodeCollection(T createNode)
        {
            if (createNode != null)
            {
                _parantNode = createNode;
            }
        }
        public NodeCollection()
        {
        }

        #region public Methods

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool Add(T node)
        {
            if (node != null && !string.IsNullOrEmpty(node.ID))
            {
                if (!_nodes.ContainsKey(node.ID))
                {                 
                    _nodes.Add(node.ID, node);
                    // Parent is reassigned only when the node is accepted. A rejected duplicate
                    // keeps whatever Parent it had before.
                    node.Parent = _parantNode;                  
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 通过节点ID移除节点
        /// </summary>
        /// <param name="id">节点ID</param>
        /// <returns></returns>
        public bool Remove(string id)
        {
            if (_nodes.ContainsKey(id))
            {
                // Removing a node does not reset its Parent.
                _nodes.Remove(id);
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 通过节点Id查找节点
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public T GetMenuIDde(string id)
        {
            if (_nodes.ContainsKey(id))
            {
                return _nodes[id];
            }
            else
            {
                // A missing ID returns default(T), which is null for reference types, instead of
                // throwing.
                return default(T);
            }
        }
        /// <summary>
        /// 通过节点序号查找节点
        /// </summary>
        /// <param name="index">序号</param>
        /// <returns>如果找到则返回节点否则返回null</returns>
        public T this[int index]
        {
            get
            {
                // Position N is resolved by copying all keys and taking the Nth one, so a loop
                // over every position copies the keys once per item.
                if (index >= 0 && index < _nodes.Count)
                {
                    string[] ids = new string[_nodes.Count];
                    _nodes.Keys.CopyTo(ids, 0);
                    return _nodes[ids[index]];
                }
                else
                {
                    return default(T);
                }
            }
        }
        /// <summary>
        /// 获取本集合包含的节点数量
        /// </summary>
        public int Count
        {
            get
            {
                return _nodes.Count;
            }
        }
        /// <summary>
        /// 判断是否集合中是否已包含节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool ContainsNode(T node)
        {
            if (node != null)
            {
                // A node counts as contained if it equals a stored value or if its ID is already a
                // key. A different object with a taken ID therefore also returns true, which is
                // the same case Add rejects.
                if (_nodes.ContainsValue(node))
                {
                    return true;
                }
                else if (!string.IsNullOrEmpty(node.ID))
                {
                    if (_nodes.ContainsKey(node.ID))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}

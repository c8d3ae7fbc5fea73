/*
 * Keeps items that carry a Name in a dictionary keyed by that name, and offers lookup both by name
 * and by position. For every positional call, positions are rebuilt from the dictionary's current
 * key order through GetAllNames. An index therefore means whatever key sits at that spot at that
 * moment, and adding or removing items can shift the positions of other items.
 */
using System;
using System.Collections.Generic;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 泛型集合
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MyCollections<T> where T : INameProvider //规定集合中泛型，必须是继承INameProvider接口的类型
    {


        public void Add(T e)
        {
            // An item whose Name is already present is ignored without an error, so the first item
            // with that name is kept.
            if (!_collection.ContainsKey(e.Name))
                _collection.Add(e.Name, e);          
        }
        public void RemoveAt(int index)
        {
            // Out-of-range indexes are ignored. The range check also guarantees Count is above
            // zero here, so GetAllNames cannot return null.
            if (index >= 0 && index < _collection.Count)
            {
                string[] Names = GetAllNames();
                _collection.Remove(Names[index]);
            }
        }
        public void Remove(string name)
        {
            if (_collection.ContainsKey(name))
                _collection.Remove(name);
        }
        public void Clear()
        {
            _collection.Clear();
        }
        public T this[string name]
        {
            get
            {
                if (_collection.ContainsKey(name))
                    return _collection[name];
                else
                    return default(T);
            }
        }
        public bool ContainsKey(string name)
        {
            return _collection.ContainsKey(name);
        }
        public bool ContainsValue(T value)
        {
            return _collection.ContainsValue(value);
        }
        public int IndexOf(T e)
        {
            int index = -1;
            // ContainsValue uses the type's default equality. The position is then found by
            // comparing names, and -1 means the item is absent.
            if (_collection.Count > 0 && _collection.ContainsValue(e))
            {
                string[] Names = GetAllNames();
                for (int i = 0; i < Names.Length; i++)
                {
                    if (Names[i].Equals(e.Name))
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }
        /// <summary>
        /// 序号查找
        /// </summary>
        /// <param name="index">序号值</param>
        /// <returns></returns>
        public T this[int index]
        {
            get
            {
                if (index >= 0 && index < _collection.Count)
                {
                    string[] Names = GetAllNames();
                    return _collection[Names[index]];
                }
                else
                    return default(T);
            }
        }
        public int Count
        {
            get { return _collection.Count; }
        }


        /// <summary>
        /// 获取所有string name
        /// </summary>
        /// <returns></returns>
        public string[] GetAllNames()
        {
            // With no items this returns null rather than an empty array, so callers must check
            // before indexing.
            if (_collection.Count > 0)
            {
                string[] Names = new string[_collection.Count];
                _collection.Keys.CopyTo(Names, 0);
                return Names;
            }
            else
                return null;

        } 

        private readonly Dictionary<string, T> _collection = new Dictionary<string, T>();
    }
    
}

/*
 * Wraps a root INode and finds nodes by ID with a recursive depth-first search. The search checks
 * a node before its children, takes the children in order and stops at the first match.
 */
namespace OBMEVAN.Utils
{
    public class Tree
    {
        private INode _root;

        public Tree(INode root)
        {
            _root = root;
        }

        public INode Root
        {
            get
            {
                return _root;
            }
            set
            {
                // Null is ignored here, so a non-null root stays in place; the constructor itself
                // does not check for null.
                if (value != null)
                {
                    _root = value as INode;
                }
            }
        }

        public bool Exists(INode node, string findID)
        {
            // IDs are compared with ordinal, case-sensitive string equality. The node must not be
            // null, because node.ID is read first.
            if (findID == node.ID)
            {
                return true;
            }
            else
            {
                if (node.Childs.Count > 0)
                {
                    for (int i = 0; i < node.Childs.Count; ++i)
                    {
                        if (Exists(node.Childs[i], findID))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool Exists(string findID)
        {
            return Exists(_root, findID);
        }

        public INode FindNode(string findID)
        {
            return _FindNode(_root, findID);
        }

        private INode _FindNode(INode node, string findID)
        {
            // Returns the first match in pre-order, so with duplicate IDs the one reached earliest
            // wins; null means there is no match anywhere below the node.
            if (findID == node.ID)
            {
                return node;
            }
            else
            {
                if (node.Childs.Count > 0)
                {
                    for (int i = 0; i < node.Childs.Count; ++i)
                    {
                        INode subNode = _FindNode(node.Childs[i], findID);
                        if (subNode != null)
                        {
                            return subNode;
                        }
                    }
                    return null;
                }
                else
                {
                    return null;
                }
            }
        }


    }
}

/*
 * Builds a tree from a flat list of nodes that name their parent by ID, then copies that tree into
 * WinForms TreeNode objects. Bind picks or creates a root and adds every listed node to its
 * parent's Childs collection, which also sets the node's Parent. ConvertToTree then walks those
 * Childs collections recursively. It draws nothing until Bind, or an NTree assigned from outside,
 * has produced a tree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace OBMEVAN.Utils
{
    /// <summary>
    /// 节点管理器
    /// 要用此类，务必确定解决方案里，存在节点类继承自INode
    /// </summary>
    public class NodeManager
    {
        public NodeManager()
        {

        }
        /// <summary>
        /// 所有节点集合
        /// </summary>
        private List<INode> nodes = new List<INode>();
        public List<INode> Datasouce
        {
            get
            {
                return nodes;
            }
            set
            {
                if (value != null)
                {
                    nodes = value;
                }
            }
        }
        private Tree _tree = null;




        public Tree NTree
        {
            get { return _tree; }
            set { _tree = value; }
        }


        /// <summary>
        /// 绑定节点树
        /// </summary>
        /// <returns></returns>
        public bool Bind()
        {
            // The root search runs only when no tree was assigned through NTree. Bind returns
            // false only when there is no tree and the list is empty; with an assigned tree and an
            // empty list it still returns true.
            if (_tree == null)
            {
                if (nodes.Count > 0)
                {

                    foreach (INode n in nodes)
                    {
                        // A root candidate has ParentNodeID "-1" or "0", and no listed node has
                        // that ID. Exactly one candidate becomes the root. A second candidate
                        // clears the choice and stops the search.
                        if ((n.ParentNodeID == "-1" || n.ParentNodeID == "0") && FindNode(n.ParentNodeID) == null)
                        {
                            // Several top-level nodes share the synthetic root below.
                            if (_tree != null)
                            {
                                _tree = null;
                                break;
                            }
                            _tree = new Tree(n);
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            if (_tree == null)
            {
                // A single listed node becomes the root whatever its ParentNodeID is, and Bind
                // ends here with nothing to attach.
                if (nodes.Count == 1)
                {
                    _tree = new Tree(nodes[0]);
                    return true;
                }
                // No single node marked as root was found, so a synthetic root with ID "0" takes
                // its place. Nodes whose parent is "0" can then attach to it.
                NodeBase t_node = new NodeBase();
                t_node.Name = "Root";
                t_node.ID = "0";
                t_node.Tag = "0";
                t_node.ParentNodeID = "-1";
                _tree = new Tree(t_node);

            }
            // Every listed node is placed under its parent. The parent is looked up first through
            // the tree's FindNode and then in the flat list by trimmed, case-insensitive ID.
            if (_tree != null && nodes.Count > 1)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    INode cnode = nodes[i];
                    if (cnode != null)
                    {
                        INode pnode = _tree.FindNode(cnode.ParentNodeID);
                        if (pnode != null)
                        {
                            // Childs.Add refuses null, empty-ID and duplicate-ID nodes and returns
                            // false. That result is not checked, so such nodes stay out of the
                            // tree.
                            pnode.Childs.Add(cnode);
                        }
                        else
                        {
                            pnode = FindNode(cnode.ParentNodeID);
                            if (pnode != null)
                            {
                                pnode.Childs.Add(cnode);
                            }

                            else if (!string.IsNullOrEmpty(cnode.ParentNodeID) && cnode != _tree.Root)//根节点
                            {
                                // A node with no parent found but a non-empty ParentNodeID hangs
                                // under the root. The root itself is skipped so it does not become
                                // its own child. A node with an empty ParentNodeID is left out.
                                _tree.Root.Childs.Add(cnode);
                            }

                        }
                    }
                }
                return true;
            }

            return true;


        }

        /// <summary>
        /// 转换成树控件
        /// </summary>
        /// <param name="tv">目标树控件</param>
        public void ConvertToTree(TreeView tv)
        {

            // Adds one TreeNode for the root to the TreeView and fills it with the whole
            // hierarchy. Each TreeNode gets the node ID as Name, the node's Name as Text, and the
            // node's Tag as Tag, or its ID when Tag is null.
            if (_tree != null && NTree.Root != null)
            {

                TreeNode tnode = new TreeNode();
                tnode.Name = NTree.Root.ID;
                if (NTree.Root.Tag != null)
                {
                    tnode.Tag = NTree.Root.Tag;
                }
                else
                {
                    tnode.Tag = NTree.Root.ID;
                }
                tnode.Text = NTree.Root.Name;
                tv.Nodes.Add(tnode);
                ConvertToTree(tnode, NTree.Root.Childs);
            }

        }
        /// <summary>
        /// 转换成树控件
        /// </summary>
        /// <param name="tnode">目标树节点</param>
        public void ConvertToTree(TreeNode tnode)
        {
            if (_tree != null && NTree.Root != null)
            {

                // Fills an existing TreeNode with the root's data instead of adding a new
                // top-level node.
                tnode.Name = NTree.Root.ID;
                if (NTree.Root.Tag != null)
                {
                    tnode.Tag = NTree.Root.Tag;
                }
                else
                {
                    tnode.Tag = NTree.Root.ID;
                }
                tnode.Text = NTree.Root.Name;
                ConvertToTree(tnode, NTree.Root.Childs);
            }
        }
        private void ConvertToTree(TreeNode tnode, NodeCollection<INode> mnodes)
        {
            // Depth-first copy: each child is added before its own children are converted, in the
            // order the collection's indexer returns them.
            for (int i = 0; i < mnodes.Count; i++)
            {
                TreeNode childTNode = new TreeNode();
                childTNode.Name = mnodes[i].ID;
                if (mnodes[i].Tag != null)
                {
                    childTNode.Tag = mnodes[i].Tag;
                }
                else
                {
                    childTNode.Tag = mnodes[i].ID;
                }
                childTNode.Text = mnodes[i].Name;

                tnode.Nodes.Add(childTNode);
                if (mnodes[i].Childs.Count > 0)
                {
                    ConvertToTree(childTNode, mnodes[i].Childs);
                }
            }
        }
        private INode FindNode(string ID)
        {
            if (ID == null)
            {
                return null;
            }
            for(int i=0;i<nodes.Count;i++)
            {
                INode fnode=nodes[i];
                // IDs match after trimming and lowercasing, so " A1" finds "a1". The first match
                // in list order wins.
                if(fnode.ID.Trim().ToLower()==ID.Trim().ToLower())
                {
                    return fnode;
                }
            }

            return null;
        }
    }

}

/*
 * Checks that NodeManager turns a flat list of nodes, linked by parent ID, into a tree that can be
 * searched by ID and copied into a WinForms TreeView. One test uses a list with a top node whose
 * parent is "0"; the other uses lists without one, where a root with ID "0" is made to hold the
 * top level.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using OBMEVAN.Utils;
using Xunit;

namespace OBMEVAN.Tests.Utils
{
    [Collection("Utils")]
    public class TreeTests
    {
        /// <summary>
        /// Builds a plain node from its ID, parent ID and name.
        /// </summary>
        static INode Node(string id, string parent, string name)
        {
            return new NodeBase { ID = id, ParentNodeID = parent, Name = name };
        }

        [Fact]
        public void NodeManagerBuildsTheTreeAndFillsATreeView()
        {
            // "Team" comes before its parent: it is linked through the flat list.
            NodeManager manager = new NodeManager
            {
                Datasouce = new List<INode> { Node("1", "0", "Company"), Node("3", "2", "Team"), Node("2", "1", "Sales"), Node("4", "1", "R&D") }
            };
            // Bind answers true once the tree is built.
            Assert.True(manager.Bind());
            TreeView tv = new TreeView();
            manager.ConvertToTree(tv);

            // ConvertToTree keys each TreeNode by its ID, shows the name as the node's text and
            // puts the ID in Tag.
            TreeNode root = tv.Nodes["1"];
            Assert.Equal("Company", root.Text);
            Assert.Equal(2, root.Nodes.Count);
            Assert.Equal("Team", root.Nodes["2"].Nodes["3"].Text);
            Assert.Equal("4", root.Nodes["4"].Tag);
            // FindNode returns the node with its Parent set, so a node's place can be checked
            // without the TreeView.
            Assert.Equal("Team", manager.NTree.FindNode("3").Name);
            Assert.Equal("2", manager.NTree.FindNode("3").Parent.ID);
            Assert.True(manager.NTree.Exists("4"));
            Assert.False(manager.NTree.Exists("9"));
            // An ID that is not in the list gives null from FindNode and false from Exists.
            Assert.Null(manager.NTree.FindNode("9"));
        }

        [Fact]
        public void WithoutARootNodeASyntheticRootHoldsTheTopLevel()
        {
            NodeManager manager = new NodeManager { Datasouce = new List<INode> { Node("5", "7", "A"), Node("6", "5", "B") } };
            manager.Bind();
            // Node 5's parent "7" is not in the list, so a root with ID "0" stands above it.
            Assert.Equal("0", manager.NTree.Root.ID);
            Assert.Equal("B", manager.NTree.FindNode("6").Name);

            // Two top-level nodes: both stand under the synthetic root, with their children.
            manager = new NodeManager { Datasouce = new List<INode> { Node("1", "0", "Company"), Node("2", "-1", "Branch"), Node("3", "2", "Team") } };
            manager.Bind();
            // Parents "0" and "-1" both put a node at the top, so 1 and 2 sit under the made root
            // while 3 stays under 2.
            Assert.Equal(new[] { "0", "0", "2" }, new[] { "1", "2", "3" }.Select(id => manager.NTree.FindNode(id).Parent.ID));
        }
    }
}

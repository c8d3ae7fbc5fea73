namespace OBMEVAN.Utils
{
    /// <summary>
    /// Childs is owned by this node, so nodes added through it get this node as their Parent.
    /// </summary>
    public class NodeBase : INode
    {
        public NodeBase()
        {
            _childnodes = new NodeCollection<INode>(this);
        }

        public string ID
        {
            get;
            set;
        }         
       
        public string ParentNodeID
        {
            get;
            set;
        }
     
        public string Name
        {
            get;
            set;
        }
     
        public object Tag
        {
            get;
            set;
        }
      
        public INode Parent
        {
            get;
            set;
        }

        private NodeCollection<INode> _childnodes;
        public NodeCollection<INode> Childs
        {
           get 
           { 
               return _childnodes; 
           }
        }        
    }
}

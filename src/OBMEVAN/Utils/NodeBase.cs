namespace OBMEVAN.Utils
{
    /// <summary>
    /// Childs is built with no owner node. Nodes added through it get Parent set to the
    /// collection's default owner, which is null here.
    /// </summary>
    public class NodeBase : INode
    {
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

        private NodeCollection<INode> _childnodes=new NodeCollection<INode>();
        public NodeCollection<INode> Childs
        {
           get 
           { 
               return _childnodes; 
           }
        }        
    }
}

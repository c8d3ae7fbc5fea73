namespace OBMEVAN.Utils
{
    /// <summary>
    /// 表示单个节点内容
    /// </summary>
    public interface INode
    {
        /// <summary>
        /// 获取或设置节点的ID
        /// </summary>
        string ID
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置此节点的父ID
        /// </summary>
        string ParentNodeID
        {
            // Stored apart from Parent. Nothing here keeps the two in step.
            get;
            set;
        }

        /// <summary>
        /// 节点名
        /// </summary>
        string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 节点中存储的对象
        /// </summary>
        /// <remarks>一般保存节点的相关信息</remarks>
        object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// 父节点对象
        /// </summary>
        /// <remarks>通过此父节点可以找到自己所有层级的父节点</remarks>
        INode Parent
        {
            get;
            set;
        }

        /// <summary>
        /// 获取用子节点集合
        /// </summary>
        NodeCollection<INode> Childs
        {
            // Read-only: children are added through the returned collection, never by replacing
            // it.
            get;
        }
    }
}

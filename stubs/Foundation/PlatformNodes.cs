// Stand-in for the host program: the navigator tree of torneTec.PlatformManagement.Foundation.PlatformNodes
// (a platform's tree of nodes in the host's navigator).
using System.Collections.Generic;
using torneTec.Common.Foundation.BasicDataStructures.Forest;

namespace torneTec.PlatformManagement.Foundation.PlatformNodes
{
    public interface IPlatformTree
    {
        /// <summary>A BasicForest&lt;object&gt; whose top nodes are the tree's roots.</summary>
        object Forest { get; }
    }

    /// <summary>
    /// A node of a navigator tree.
    /// </summary>
    public interface IPlatformNode
    {
    }

    /// <summary>
    /// The navigator's view of a node's item.
    /// </summary>
    public interface INavigatorNodes2
    {
    }

    /// <summary>
    /// An object with a navigator tree.
    /// </summary>
    public interface IPlatformNodes
    {
        bool RefreshPlatformTree();

        IPlatformTree PlatformTree { get; }
    }

    public class PlatformTree<T> : IPlatformTree
    {
        private readonly BasicForest<object> m_forest = new BasicForest<object>();

        public BasicForest<object> Forest
        {
            get { return m_forest; }
        }

        object IPlatformTree.Forest
        {
            get { return m_forest; }
        }
    }

    /// <summary>
    /// A named node of a given type (for example "Device") with child nodes.
    /// </summary>
    public class PlatformNode<T> : IPlatformNode
    {
        private readonly string m_name;
        private readonly string m_type;
        private readonly List<IPlatformNode> m_children = new List<IPlatformNode>();

        public PlatformNode(string name, string type)
        {
            m_name = name;
            m_type = type;
        }

        public string Name
        {
            get { return m_name; }
        }

        public string Type
        {
            get { return m_type; }
        }

        public IEnumerable<IPlatformNode> Children
        {
            get { return m_children; }
        }

        public void Add(PlatformNode<T> child)
        {
            m_children.Add(child);
        }
    }
}

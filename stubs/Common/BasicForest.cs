// Stand-in for the host program: the forest data structure of torneTec.Common.Foundation.BasicDataStructures.Forest.
using System.Collections.Generic;

namespace torneTec.Common.Foundation.BasicDataStructures.Forest
{
    /// <summary>
    /// A forest: an ordered list of top nodes. The nodes themselves hold their children.
    /// </summary>
    public class BasicForest<T>
    {
        private readonly List<T> m_topNodes = new List<T>();

        public IList<T> TopNodes
        {
            get { return m_topNodes; }
        }

        public void Add(T topNode)
        {
            m_topNodes.Add(topNode);
        }
    }
}

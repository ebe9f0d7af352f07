// Stand-in for GraphX: the vertex, edge and logic core base types that the program derives from.
using QuikGraph;

namespace GraphX.Common.Models
{
    public abstract class VertexBase
    {
    }

    public abstract class EdgeBase<TVertex> : IEdge<TVertex>
    {
        public TVertex Source { get; set; }
        public TVertex Target { get; set; }

        protected EdgeBase(TVertex source, TVertex target, double weight = 1)
        {
            Source = source;
            Target = target;
        }
    }
}

namespace GraphX.Logic.Models
{
    public class GXLogicCore<TVertex, TEdge, TGraph>
        where TEdge : IEdge<TVertex>
        where TGraph : IVertexAndEdgeListGraph<TVertex, TEdge>
    {
        public TGraph Graph { get; set; }
    }
}

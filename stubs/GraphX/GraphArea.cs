// Stand-in for GraphX's GraphArea: a plain renderer with no layout algorithms, zoom or animation.
// Vertices are placed on a circle, each as a ContentControl holding the vertex, and each edge is a
// Line between its vertices, so the window's templates and styles show them.
using GraphX.Logic.Models;
using QuikGraph;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace GraphX.Controls
{
    public class GraphArea<TVertex, TEdge, TGraph> : Canvas
        where TEdge : IEdge<TVertex>
        where TGraph : IVertexAndEdgeListGraph<TVertex, TEdge>
    {
        public GXLogicCore<TVertex, TEdge, TGraph> LogicCore { get; set; }

        public void GenerateGraph()
        {
            Children.Clear();
            var vertices = LogicCore.Graph.Vertices.ToList();
            double radius = Math.Max(150, vertices.Count * 25);
            var positions = new Dictionary<TVertex, Point>();

            for (int i = 0; i < vertices.Count; i++)
            {
                double angle = 2 * Math.PI * i / vertices.Count;
                positions[vertices[i]] = new Point(radius * (1 + Math.Cos(angle)) + 100, radius * (1 + Math.Sin(angle)) + 100);
            }

            foreach (var edge in LogicCore.Graph.Edges)
            {
                Point source = positions[edge.Source], target = positions[edge.Target];
                Children.Add(new Line { X1 = source.X, Y1 = source.Y, X2 = target.X, Y2 = target.Y, DataContext = edge });
            }

            foreach (var vertex in vertices)
            {
                var control = new ContentControl { Content = vertex, DataContext = vertex };
                Children.Add(control);
                control.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                SetLeft(control, positions[vertex].X - control.DesiredSize.Width / 2);
                SetTop(control, positions[vertex].Y - control.DesiredSize.Height / 2);
            }

            Width = Height = 2 * radius + 200;
        }
    }
}

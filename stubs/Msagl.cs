// Stand-in for the Microsoft.Msagl.Drawing graph model, which no registry serves here (the Msagl
// package holds only the layout core): nodes, edges, shapes and colours, with no layout.
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Msagl.Drawing
{
    public class Graph
    {
        readonly List<Node> nodes = new();
        readonly List<Edge> edges = new();

        public IEnumerable<Node> Nodes => nodes;

        public IEnumerable<Edge> Edges => edges;

        public Node FindNode(string id) => nodes.FirstOrDefault(p => p.Id == id);

        // Returns the node that already has this Id, if there is one.
        public Node AddNode(string id)
        {
            var node = FindNode(id);
            if (node == null)
            {
                node = new Node(id);
                nodes.Add(node);
            }
            return node;
        }

        // Adds the end nodes that are missing.
        public Edge AddEdge(string source, string target)
        {
            AddNode(source);
            AddNode(target);
            var edge = new Edge(source, target);
            edges.Add(edge);
            return edge;
        }
    }

    public class Node
    {
        public Node(string id)
        {
            Id = id;
            LabelText = id;
        }

        public string Id { get; }

        public string LabelText { get; set; }

        public NodeAttr Attr { get; } = new();
    }

    public class NodeAttr
    {
        public Shape Shape { get; set; } = Shape.Box;

        public Color FillColor { get; set; } = new(255, 255, 255);
    }

    public class Edge
    {
        public Edge(string source, string target)
        {
            Source = source;
            Target = target;
        }

        public string Source { get; }

        public string Target { get; }
    }

    public enum Shape { Box, Triangle }

    public struct Color
    {
        public Color(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }
    }
}

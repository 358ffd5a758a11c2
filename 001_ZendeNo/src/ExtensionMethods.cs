using Microsoft.Msagl.Drawing;
using System.Collections.Generic;
using System.Linq;
using Color = Microsoft.Msagl.Drawing.Color;

namespace ZendeNo
{
    static class ExtensionMethods
    {
        public static Color ConvertColorToMsagl(this System.Drawing.Color color) => new(color.R, color.G, color.B);

        // Returns true if the value is divisible by 2, and false otherwise
        public static bool Even(this int value) => (value % 2 == 0);

        public static IEnumerable<Edge> FindEdgesBySource(this Graph graph, string Source) => graph.Edges.Where(p => Source.Equals(p.Source));

        public static IEnumerable<Node> FindNextStateNodes(this Graph graph, string Source) // Find all of the next state of the found source node and check if any of the next states are triangles. If they are triangles then keep going and returning next states until we are returning states
                                                                                            // that are no longer triangle shapes
        {
            List<Node> validnodes = new();
            HashSet<string> passedtriangles = new();
            var nextstate = FindEdgesBySource(graph, Source).Select(p => p.Target).ToList();

            // Targets are handled in the order they were found, first in first out, so the result
            // is in breadth-first order. A node reached by two edges is added once for each edge.
            while (nextstate.Count != 0)
            {
                Node currentstate = graph.FindNode(nextstate.First());
                nextstate.RemoveAt(0);

                // A triangle is never returned itself. It is replaced by its own targets, so
                // chains of triangles are passed through; each triangle once, so loops end.
                if (currentstate.Attr.Shape == Shape.Triangle)
                {
                    if (passedtriangles.Add(currentstate.Id))
                    {
                        nextstate.AddRange(FindEdgesBySource(graph, currentstate.Id).Select(p => p.Target));
                    }
                }
                else
                {
                    validnodes.Add(currentstate);
                }
            }
            return validnodes;
        }

        /// <summary>
        /// This matches on the node Id, not on edges, so it yields at most one node.
        /// </summary>
        public static IEnumerable<Node> FindNodesByTarget(this Graph graph, string Target) => graph.Nodes.Where(p => Target.Equals(p.Id));

        // Returns true if the value is NOT divisible by 2, and false otherwise
        public static bool Odd(this int value) => !value.Even();

        public static int ToInt(this Columns col) => ((int)col);
    }
}

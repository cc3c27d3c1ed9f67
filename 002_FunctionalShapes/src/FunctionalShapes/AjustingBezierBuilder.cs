/*
 * Approximates a curve on the parameter interval [a, b] with Bézier path segments, halving any
 * subinterval whose BezierBuilder is not IsStable until every piece is, then appends the segments
 * to a PathFigure in parameter order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Mathematics;
using Mathematics.BaseClasses;

namespace FunctionalShapes
{
    internal class AjustingBezierBuilder
    {
        public AjustingBezierBuilder(CurveBase c, double a, double b)
        {
            BezierBuilder firstBez = new BezierBuilder(c, a, b);
            if (firstBez.IsStable)
            {
                mSegments = new List<PathSegment> {firstBez.Segment};
                return;
            }
            var builderList = new LinkedList<BezierBuilder>();
            var node1 = builderList.AddFirst(new BezierBuilder(c, a, (a + b) / 2));
            builderList.AddAfter(node1, new BezierBuilder(c, (a + b) / 2, b));
            while (node1 != null)
            {
                if (node1.Value.IsStable)
                {
                    node1 = node1.Next;
                    continue;
                }
                // Inserting the right half first and then the left half directly after node1
                // leaves them in order A..mid, mid..B; node1 is then removed and the left half is
                // checked next.
                builderList.AddAfter(node1, new BezierBuilder(c, (node1.Value.A + node1.Value.B) / 2, node1.Value.B));
                var node2 = builderList.AddAfter(node1, new BezierBuilder(c, node1.Value.A, (node1.Value.A + node1.Value.B) / 2));
                builderList.Remove(node1);
                node1 = node2;
            }
            // The list stays sorted by parameter, so consecutive segments join end to end.
            mSegments = builderList.Select(bld => bld.Segment).ToList();
        }

        public void AddTo(PathFigure pf)
        {
            foreach (PathSegment segment in mSegments)
            {
                pf.Segments.Add(segment);
            }
        }

        private List<PathSegment> mSegments;
    }
}

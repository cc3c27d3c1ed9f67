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
            var buiList = new LinkedList<BezierBuilder>();
            var node1 = buiList.AddFirst(new BezierBuilder(c, a, (a + b) / 2));
            buiList.AddAfter(node1, new BezierBuilder(c, (a + b) / 2, b));
            while (node1 != null)
            {
                if (node1.Value.IsStable)
                {
                    node1 = node1.Next;
                    continue;
                }
                buiList.AddAfter(node1, new BezierBuilder(c, (node1.Value.A + node1.Value.B) / 2, node1.Value.B));
                var node2 = buiList.AddAfter(node1, new BezierBuilder(c, node1.Value.A, (node1.Value.A + node1.Value.B) / 2));
                buiList.Remove(node1);
                node1 = node2;
            }
            mSegments = buiList.Select(bld => bld.Segment).ToList();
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

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;


using Mathematics.BaseClasses;

namespace FunctionalGeometry {
    internal class AjustingBezierBuilder {
        private List<PathSegment> mSegments;
        public AjustingBezierBuilder(CurveBase c, double a, double b) {
            BezierBuilder bld = new BezierBuilder(c, a, b);
            if (bld.IsStable) {
                mSegments = new List<PathSegment>();
                mSegments.Add(bld.Segment);
            }
            else {
                
                LinkedList<BezierBuilder> builderList = new LinkedList<BezierBuilder>();
                LinkedListNode<BezierBuilder> itinerarist 
                    = builderList.AddFirst(new BezierBuilder(c, a, (a + b) / 2));
                builderList.AddAfter(
                    itinerarist, new BezierBuilder(c, (a + b) / 2, b)
                );
                while (itinerarist != null) {
                    if (itinerarist.Value.IsStable) {
                        itinerarist = itinerarist.Next;
                    }
                    else {
                        builderList.AddAfter(
                            itinerarist, new BezierBuilder(c, (itinerarist.Value.A + itinerarist.Value.B) / 2, itinerarist.Value.B)
                        );
                        LinkedListNode<BezierBuilder> temporalNode = builderList.AddAfter(
                            itinerarist, new BezierBuilder(c, itinerarist.Value.A, (itinerarist.Value.A + itinerarist.Value.B) / 2)
                        );
                        builderList.Remove(itinerarist);
                        itinerarist = temporalNode;
                    }
                }

                mSegments = builderList.Select(bldr => bldr.Segment).ToList();
            }
        }

        public void AddTo(PathFigure pf) {
            foreach (PathSegment ps in mSegments) {
                pf.Segments.Add(ps);
            }
        }
    }
}

/*
 * Approximates a curve between parameters a and b with Bézier path segments, halving the interval
 * until each BezierBuilder reports IsStable. The resulting segments are appended to a PathFigure
 * in parameter order. The constructor does all the work, and AddTo only copies the stored
 * segments.
 */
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
                
                // The linked list keeps the pieces in parameter order. An unstable node is
                // replaced in place by its two halves. For example, an unstable [a,m] becomes
                // [a,(a+m)/2] followed by [(a+m)/2,m].
                LinkedList<BezierBuilder> builderList = new LinkedList<BezierBuilder>();
                LinkedListNode<BezierBuilder> currentNode 
                    = builderList.AddFirst(new BezierBuilder(c, a, (a + b) / 2));
                builderList.AddAfter(
                    currentNode, new BezierBuilder(c, (a + b) / 2, b)
                );
                // The loop ends once the last piece is stable and Next becomes null.
                while (currentNode != null) {
                    if (currentNode.Value.IsStable) {
                        currentNode = currentNode.Next;
                    }
                    else {
                        // The second half is inserted first, so the first half, added right after
                        // the current node, lands before it.
                        builderList.AddAfter(
                            currentNode, new BezierBuilder(c, (currentNode.Value.A + currentNode.Value.B) / 2, currentNode.Value.B)
                        );
                        LinkedListNode<BezierBuilder> firstHalfNode = builderList.AddAfter(
                            currentNode, new BezierBuilder(c, currentNode.Value.A, (currentNode.Value.A + currentNode.Value.B) / 2)
                        );
                        builderList.Remove(currentNode);
                        // The loop resumes at the first half, so it is checked and split further
                        // before the loop moves on.
                        currentNode = firstHalfNode;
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

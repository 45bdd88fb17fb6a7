/*
 * Wraps a hierarchy of native topology objects: edges of several curve kinds, wires built from
 * edges, and faces bounded by wires or built by revolving a profile edge. Each constructor casts
 * its native pointer up to the parent's type, so the single pointer held in CShowEntStruct serves
 * every level. Each typed setter casts that pointer back down before calling into Module1. Wires,
 * faces and revolve faces release their children themselves: they first clear the native ownership
 * or profile link, then release each child wrapper, then run the base release.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VeldeVo.Common.CADBase;
namespace VeldeVo.ImportExport.OutputInterface
{
	public class CTopologyStruct : CShowEntStruct
    {
        protected unsafe CTopologyStruct(HCTopology* imp)
            : base((HCShowEntStruct*)imp)
        {

        }
    }





    public class CTopologyEdge : CTopologyStruct
    {
        /// <summary>
        /// Reinterprets the shared pointer as an edge; the result is meaningful only when the
        /// object was built through an edge constructor.
        /// </summary>
        public unsafe HCTopologyEdge* GetEdge()
        {
            return (HCTopologyEdge *)GetImp();
        }

        protected unsafe CTopologyEdge(HCTopologyEdge* imp)
            : base((HCTopology*)imp)
        {

        }
    }


    public partial class CTopologyLineSegment : CTopologyEdge
    {
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
    public partial class CTopologyArc : CTopologyEdge
    {
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
    public partial class CTopologyHelix : CTopologyEdge
    {
        /// <summary>
        /// Casts the stored pointer to the helix type and forwards the pitch unchanged.
        /// </summary>
        public unsafe void SetPitch(double pitch)
        {
            Module1.SetHelixPitch((HCTopologyHelix*)GetImp(), pitch);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
    public partial class CTopologyEllipse : CTopologyEdge
    {
        public unsafe void SetRadiu(double major, double minor)
        {
            Module1.SetEllipseRadii((HCTopologyEllipse*)GetImp(), major, minor);
        }
        public unsafe void SetAngle(double startAngle, double endAngle)
        {
            Module1.SetEllipseAngles((HCTopologyEllipse*)GetImp(), startAngle, endAngle);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
    public partial class CTopologyNurbSpline : CTopologyEdge
    {
        public unsafe void SetDegree(int degree)
        {
            Module1.SetNurbSplineDegree((HCTopologyNurbSpline*)GetImp(), degree);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
    public partial class CTopologyHermiteSpline : CTopologyEdge
    {
        public unsafe void SetPeriod(bool flag)
        {
            Module1.SetHermiteSplinePeriod((HCTopologyHermiteSpline*)GetImp(), flag);
        }

        /// <summary>
        /// Both branches pass the same flag to the base class, so this override adds no cleanup of
        /// its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
    public partial class CTopologyWire : CTopologyStruct
    {
        /// <summary>
        /// Edge wrappers that belong to this wire; ReleaseMemory walks them in index order.
        /// </summary>
        private List<CTopologyEdge> m_edges;

        /// <summary>
        /// Order matters here. The wire's ownership of its edges is switched off first, then each
        /// edge wrapper releases its own memory, and only after that does the base ReleaseMemory
        /// run.
        /// </summary>
        public override unsafe  void ReleaseMemory()
        {
          
            Module1.SetWireOwnsEdges(this.GetWire(), false);
            int i;
            for (i = 0; i < this.m_edges.Count; i++)
            {
                this.m_edges[i].ReleaseMemory();
            }
            base.ReleaseMemory();
        }
        public unsafe HCTopologyWire* GetWire()
        {
            return (HCTopologyWire *)GetImp();
        }

        /// <summary>
        /// ReleaseMemory runs inside the try block, so base.Dispose(true) still runs if releasing a
        /// child throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseMemory();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }


    public partial class CTopologyFace : CTopologyStruct
    {
        /// <summary>
        /// Wire wrappers that bound this face; the constructor creates the list empty.
        /// </summary>
        private List<CTopologyWire> m_boundingWires;

        /// <summary>
        /// The ownership call is skipped when the face pointer is zero, for example after
        /// DetachMemory, but the child wires are still released one by one before the base cleanup.
        /// </summary>
        public override unsafe void ReleaseMemory()
        {
            HCTopologyFace* face = (HCTopologyFace*)GetImp();
            if (face != null)
            {
                Module1.SetFaceOwnsWires(face, false);
            }
            int i;
            for (i = 0; i < this.m_boundingWires.Count; i++)
            {
                this.m_boundingWires[i].ReleaseMemory();
            }
            base.ReleaseMemory();
        }
        public unsafe HCTopologyFace* GetFace()
        {
            return (HCTopologyFace *)GetImp();
        }
      
      

        protected unsafe CTopologyFace(HCTopologyFace* imp)
            : base((HCTopology*)imp)
        {
            // If creating the list throws, listCreated stays false. The finally block then runs
            // the base cleanup on the half-built object before the exception leaves the
            // constructor.
            bool listCreated = false;
            try
            {
                m_boundingWires = new List<CTopologyWire>();
                listCreated = true;
            }
            finally
            {
                if (!listCreated)
                {
                    base.Dispose(true);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseMemory();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }


    public partial class CTopologyPlanarFace : CTopologyFace
    {
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
    public partial class CTopologyConicFace : CTopologyFace
    {
        public unsafe void SetHalfAngle(double angle)
        {
            Module1.SetConicalFaceHalfAngle((HCTopologyConicalFace*)GetImp(), angle);
        }
        public unsafe void SetLength(double startLength, double endLength)
        {
            Module1.SetConicalFaceLength((HCTopologyConicalFace*)GetImp(), startLength, endLength);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
    public partial class CTopologyCylindricalFace : CTopologyFace
    {
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
    public partial class CTopologyRevolveFace : CTopologyFace
    {
        /// <summary>
        /// The edge wrapper most recently passed to SetProfile, kept so that ReleaseMemory can
        /// release it.
        /// </summary>
        private CTopologyEdge m_profile;

        /// <summary>
        /// The native profile link is set to null before the profile wrapper releases its memory.
        /// The face cleanup in CTopologyFace then releases the bounding wires.
        /// </summary>
        public override unsafe void ReleaseMemory()
        {
            Module1.SetRevolveFaceProfile((HCTopologyRevolveFace *)this.GetImp(), (HCTopologyEdge *)0);
            if (this.m_profile != null)
            {
                this.m_profile.ReleaseMemory();
            }
            base.ReleaseMemory();
        }
        /// <summary>
        /// A null profile sets a null native profile and clears m_profile. Otherwise the edge's
        /// native pointer is attached and its wrapper is kept. Replacing a profile does not release
        /// the previous wrapper.
        /// </summary>
        public unsafe void SetProfile(CTopologyEdge profile)
        {

            HCTopologyEdge* prof;
            if (profile != null)
            {
                prof = (profile.GetEdge());
            }
            else
            {
                prof = null;
            }
            Module1.SetRevolveFaceProfile((HCTopologyRevolveFace *)this.GetImp(), prof);
            this.m_profile = profile;
        }
        public unsafe void SetAngle(double startAngle, double endAngle)
        {

            Module1.SetRevolveFaceAngles((HCTopologyRevolveFace *)this.GetImp(), startAngle, endAngle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                try
                {
                    ReleaseMemory();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {

                base.Dispose(false);
            }
        }
    }



}

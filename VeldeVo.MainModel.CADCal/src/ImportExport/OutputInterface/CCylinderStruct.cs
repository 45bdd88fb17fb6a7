/*
 * Stores the geometry of one cylinder-style display entity on the managed side: two end points, a
 * bulge value, a radius and a growing point list. The native pointer inherited from CShowEntStruct
 * is exposed under its cylinder type by GetCylinder. SetBorder fills in the end data and resets
 * the scale, while AddPoint appends points. Disposal defers entirely to the base class.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using VeldeVo.Common.CADBase;

namespace VeldeVo.ImportExport.OutputInterface
{
    public partial class CCylinderStruct : CShowEntStruct
        {
            private double m_beginX;
            private double m_beginY;
            private double m_beginZ;
            private double m_endX;
            private double m_endY;
            private double m_endZ;
            private double m_bugle;
            private float m_fRadiu;

            private readonly List<CPoint3d> m_pointList = new List<CPoint3d>();

       
            /// <summary>
            /// Copies the six coordinates into fields, so later changes to begin or end do not
            /// alter the stored values. It also calls SetScale(1.0f), so every new border starts at
            /// unit scale.
            /// </summary>
            public void SetBorder(CPoint3d begin, CPoint3d end, double bugle, float radiu)
            {
                m_beginX = begin.x;
                m_beginY = begin.y;
                m_beginZ = begin.z;
                m_endX = end.x;
                m_endY = end.y;
                m_endZ = end.z;
                this.m_bugle = bugle;
                this.m_fRadiu = radiu;
                this.SetScale(1.0f);
            }
            /// <summary>
            /// Points are appended in call order and duplicates are kept. Each call overwrites
            /// m_fRadiu, so the radius from the most recent call, whether AddPoint or SetBorder, is
            /// the one kept.
            /// </summary>
            public void AddPoint(CPoint3d point, float radius)
            {
                this.m_pointList.Add(point);
                this.m_fRadiu = radius;
            }
            public unsafe HCCylinderStruct* GetCylinder()
            {
                return (HCCylinderStruct*)this.GetImp();
            }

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

}

/*
 * Mirrors five values of the native CAreaComParm in managed fields. Init resets the shared base
 * fields and then copies area, length, type, radius and ring width out of the object m_pImp points
 * at. SerializeImp writes the same five values into the object it is given, but only after the
 * base has written its part successfully. The properties read and write only the managed copies,
 * so a change reaches native memory only when Serialize runs.
 */
namespace VeldeVo.Common.BmCalParm
{
    using VeldeVo.Common.CADBase;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class CBmAreaComParm : CBmEntParm
    {
        private double m_area;
        private double m_length;
        /// <summary>
        /// Kept as an int here but written back as a byte, so only 0 to 255 survive a round trip.
        /// </summary>
        private int m_actype;
        private double m_radiusA;
        private double m_ringWid;

        public double Area
        {
            get
            {
                return this.m_area;
            }
            set
            {
                this.m_area = value;
            }
        }

        public double Length
        {
            get
            {
                return this.m_length;
            }
            set
            {
                this.m_length = value;
            }
        }

        public int Actype
        {
            get
            {
                return this.m_actype;
            }
            set
            {
                this.m_actype = value;
            }
        }

        public double BlRadiusA
        {
            get
            {
                return this.m_radiusA;
            }
            set
            {
                this.m_radiusA = value;
            }
        }

        public double BlRingWid
        {
            get
            {
                return this.m_ringWid;
            }
            set
            {
                this.m_ringWid = value;
            }
        }

        protected unsafe void Init()
        {
            // The reads below come after the base reset, and m_pImp must already point at a native
            // CAreaComParm, since the cast is not checked.
            base.Init();
            this.m_area = Module1.GetArea((CAreaComParm*) this.m_pImp);
            this.m_length = Module1.GetLength((CAreaComParm*) this.m_pImp);
            this.m_actype = Module1.GetAcType((CAreaComParm*) this.m_pImp);
            this.m_radiusA = Module1.GetRadiusA((CAreaComParm*) this.m_pImp);
            this.m_ringWid = Module1.GetRingWid((CAreaComParm*) this.m_pImp);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        protected override unsafe bool SerializeImp(CPmEntParm* pParm)
        {
            // When the base write fails, none of this class's values are written and false is
            // returned.
            if (!base.SerializeImp(pParm))
            {
                return false;
            }
            Module1.SetArea((CAreaComParm*) pParm, this.m_area);
            Module1.SetLength((CAreaComParm*) pParm, this.m_length);
            // The cast keeps only the low 8 bits, so an Actype of 300 is stored as 44.
            Module1.SetAcType((CAreaComParm*) pParm, (byte) this.m_actype);
            Module1.SetRadiusA((CAreaComParm*) pParm, this.m_radiusA);
            Module1.SetRingWid((CAreaComParm*) pParm, this.m_ringWid);
            return true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DestroyImp();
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

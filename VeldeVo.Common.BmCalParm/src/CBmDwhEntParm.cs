/*
 * Mirrors nine scalar values of the native CDwhEntParm in managed fields, next to vectors and
 * points that live only on the managed side. Init resets the base fields and then copies the type
 * code, host flag, bulge, levels, wall thickness, area and shape flag from the object m_pImp
 * points at. The vectors and points are never read there and change only through their setters.
 * Like all the properties here, those setters touch only the managed copy, so nothing goes back to
 * native memory through them. Dispose releases this type's native part before the base cleanup.
 */
namespace VeldeVo.Common.BmCalParm
{
    using VeldeVo.Common.CADBase;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 门窗图元
    /// </summary>
    public partial class CBmDwhEntParm : CBmEntParm
    {
        /// <summary>
        /// 墙类型(0:未知--女儿墙；1:虚墙；2:窗；3:门；4:女儿墙)
        /// </summary>
        private int m_dwhType;
        /// <summary>
        /// 是否主图元
        /// </summary>
        private bool m_isHost;
        /// <summary>
        /// bulge:圆弧门窗有bulge值
        /// </summary>
        private double m_bulge;
        /// <summary>
        /// 构件方向
        /// </summary>
        private CVector3d m_vctJM;
        /// <summary>
        /// 底标高
        /// </summary>
        private double m_buttomBG;
        /// <summary>
        /// 插入点
        /// </summary>
        private CPoint3d m_ptInsert;
        /// <summary>
        /// 插入点标高
        /// </summary>
        private double m_insertPtBG;
        /// <summary>
        /// 墙厚
        /// </summary>
        private double m_qh;
        /// <summary>
        /// 连接点1:底面点 
        /// </summary>
        private CPoint3d m_ptBase;
        /// <summary>
        /// 连接点2:始边点
        /// </summary>
        private CPoint3d m_ptBegin;
        /// <summary>
        /// 连接点3:末边点
        /// </summary>
        private CPoint3d m_ptEnd;
        /// <summary>
        /// 亮区面积
        /// </summary>
        private double m_area;
        /// <summary>
        /// 是否异形墙:0异形;1非异形;-1不是墙
        /// </summary>
        private int m_isXQiang;
        /// <summary>
        /// 构件深度方向
        /// </summary>
        private CVector3d m_vctDir;
        /// <summary>
        /// 顶标高
        /// </summary>
        private double m_topQH;

        /// <summary>
        /// 墙类型(0:未知--女儿墙；1:虚墙；2:窗；3:门；4:女儿墙)
        /// </summary>
        public int DWHtype
        {
            // Setting DWHtype changes only the managed copy; the value is not checked against the
            // listed codes.
            get => this.m_dwhType;
            set => this.m_dwhType = value;
        }

        /// <summary>
        /// 是否主图元
        /// </summary>
        public bool IsHost
        {
            // U1 marshalling gives the flag a one-byte form when it crosses to native code.
            [return: MarshalAs(UnmanagedType.U1)]
            get => 
                this.m_isHost;
            [param: MarshalAs(UnmanagedType.U1)]
            set => 
                this.m_isHost = value;
        }

        /// <summary>
        /// bulge:圆弧门窗有bulge值
        /// </summary>
        public double BlBulge
        {
            get => this.m_bulge;
            set => this.m_bulge = value;
        }

        /// <summary>
        /// 构件方向
        /// </summary>
        public CVector3d VctJM
        {
            get => this.m_vctJM;
            set => this.m_vctJM = value;
        }

        /// <summary>
        /// 底标高
        /// </summary>
        public double BlButtomBG
        {
            get => this.m_buttomBG;
            set => this.m_buttomBG = value;
        }

        /// <summary>
        /// 插入点
        /// </summary>
        public CPoint3d PtInsert
        {
            get => this.m_ptInsert;
            set => this.m_ptInsert = value;
        }

        /// <summary>
        /// 插入点标高
        /// </summary>
        public double BlInsertPtBG
        {
            get => this.m_insertPtBG;
            set => this.m_insertPtBG = value;
        }

        /// <summary>
        /// 墙厚
        /// </summary>
        public double BlQH
        {
            get => this.m_qh;
            set => this.m_qh = value;
        }

        /// <summary>
        /// 连接点1:底面点 
        /// </summary>
        public CPoint3d PtBase
        {
            get => this.m_ptBase;
            set => this.m_ptBase = value;
        }

        /// <summary>
        /// 连接点2:始边点
        /// </summary>
        public CPoint3d PtBegin
        {
            get => this.m_ptBegin;
            set => this.m_ptBegin = value;
        }

        /// <summary>
        /// 连接点3:末边点
        /// </summary>
        public CPoint3d PtEnd
        {
            get => this.m_ptEnd;
            set => this.m_ptEnd = value;
        }

        /// <summary>
        /// 亮区面积
        /// </summary>
        public double BlArea
        {
            get => this.m_area;
            set => this.m_area = value;
        }

        /// <summary>
        /// 是否异形墙:0异形;1非异形;-1不是墙
        /// </summary>
        public int IsXQiang
        {
            get => this.m_isXQiang;
            set => this.m_isXQiang = value;
        }

        /// <summary>
        /// 构件深度方向
        /// </summary>
        public CVector3d VctDir
        {
            get => this.m_vctDir;
            set => this.m_vctDir = value;
        }

        /// <summary>
        /// 顶标高
        /// </summary>
        public double BlTopQH
        {
            get => this.m_topQH;
            set => this.m_topQH = value;
        }

        /// <summary>
        /// Hides the base Init rather than overriding it, so it must be called through this type
        /// for both the reset and the reads to happen. m_pImp must point at a native CDwhEntParm,
        /// since the cast is not checked.
        /// </summary>
        protected unsafe void Init()
        {
            base.Init();
            // The type code is taken as it comes from native memory, with no range check.
            this.m_dwhType = Module1.GetDwhType((CDwhEntParm*) this.m_pImp);
            // The native getter returns a number, not a bool, so any nonzero value, such as 2,
            // becomes true, and only 0 gives false.
            this.m_isHost = Module1.GetIsHost((CDwhEntParm*) this.m_pImp) != 0;
            this.m_bulge = Module1.GetBulge((CDwhEntParm*) this.m_pImp);
            this.m_buttomBG = Module1.GetButtomBG((CDwhEntParm*) this.m_pImp);
            this.m_insertPtBG = Module1.GetInsertPtBG((CDwhEntParm*) this.m_pImp);
            this.m_qh = Module1.GetQH((CDwhEntParm*) this.m_pImp);
            this.m_area = Module1.GetArea((CDwhEntParm*) this.m_pImp);
            // Read as an int so that negative values such as -1 come through unchanged.
            this.m_isXQiang = Module1.GetIsXQiang((CDwhEntParm*) this.m_pImp);
            // This is the last read; m_vctJM, m_ptInsert, m_ptBase, m_ptBegin, m_ptEnd and
            // m_vctDir are left as they were.
            this.m_topQH = Module1.GetTopQH((CDwhEntParm*) this.m_pImp);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The try/finally makes the base cleanup run even if DestroyImp throws.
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
                // Does no work, since the base acts only when disposing is true.
                base.Dispose(false);
            }
        }
    }
}

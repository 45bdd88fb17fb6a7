using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using VeldeVo.ImportExport.OutputInterface;

// The native half of the export interface is gone: its blocks and calls get managed bodies here.
// A show struct's native block holds its scalar state; the wrappers keep the geometry lists.

[StructLayout(LayoutKind.Sequential)]
public unsafe struct HCShowEntStruct
{
    public int type;
    public int materialID;
    public float scale;
    public int tag;
    public double d0, d1, d2;
    public int flag;
    public void* link;
}
public struct HCShellStruct { HCShowEntStruct b; }
public struct HCCylinderStruct { HCShowEntStruct b; }
public struct HCTopology { HCShowEntStruct b; }
public struct HCTopologyEdge { HCShowEntStruct b; }
public struct HCTopologyHelix { HCShowEntStruct b; }
public struct HCTopologyEllipse { HCShowEntStruct b; }
public struct HCTopologyNurbSpline { HCShowEntStruct b; }
public struct HCTopologyHermiteSpline { HCShowEntStruct b; }
public struct HCTopologyWire { HCShowEntStruct b; }
public struct HCTopologyFace { HCShowEntStruct b; }
public struct HCTopologyConicalFace { HCShowEntStruct b; }
public struct HCTopologyRevolveFace { HCShowEntStruct b; }

/// <summary>
/// An entity buffer: its debug tag (ANSI copy).
/// </summary>
public unsafe struct HEntBuffer { public IntPtr tag; }
public struct HEntBufArray { public int count; }

/// <summary>
/// The export timing array: when the output was opened (ticks).
/// </summary>
public struct TimingArray { public long startTicks; }

internal unsafe partial class Module1
{
    internal const int kShell = 1, kCylinder = 2, kRefInstance = 3, kTopology = 10;

    internal static void* NewBlock(int size)
    {
        IntPtr p = Marshal.AllocHGlobal(size);
        for (int i = 0; i < size; i++) ((byte*)p)[i] = 0;
        return (void*)p;
    }

    internal static HCShowEntStruct* NewEnt(int type)
    {
        var p = (HCShowEntStruct*)NewBlock(sizeof(HCShowEntStruct));
        p->type = type;
        p->scale = 1.0f;
        p->materialID = -1;
        return p;
    }

    internal static void FreeBlock(void* p)
    {
        if (p != null) Marshal.FreeHGlobal((IntPtr)p);
    }

    private static HCShowEntStruct* S(void* p) => (HCShowEntStruct*)p;

    internal static void SetShowEntTag(HCShowEntStruct* p, int tag) => p->tag = tag;
    internal static void SetHelixPitch(HCTopologyHelix* p, double pitch) => S(p)->d0 = pitch;
    internal static void SetEllipseRadii(HCTopologyEllipse* p, double major, double minor) { S(p)->d0 = major; S(p)->d1 = minor; }
    internal static void SetEllipseAngles(HCTopologyEllipse* p, double startAngle, double endAngle) { S(p)->d0 = startAngle; S(p)->d1 = endAngle; }
    internal static void SetNurbSplineDegree(HCTopologyNurbSpline* p, int degree) => S(p)->flag = degree;
    internal static void SetHermiteSplinePeriod(HCTopologyHermiteSpline* p, bool period) => S(p)->flag = period ? 1 : 0;
    internal static void SetConicalFaceHalfAngle(HCTopologyConicalFace* p, double angle) => S(p)->d2 = angle;
    internal static void SetConicalFaceLength(HCTopologyConicalFace* p, double startLength, double endLength) { S(p)->d0 = startLength; S(p)->d1 = endLength; }
    internal static void SetRevolveFaceProfile(HCTopologyRevolveFace* p, HCTopologyEdge* profile) => S(p)->link = profile;
    internal static void SetRevolveFaceAngles(HCTopologyRevolveFace* p, double startAngle, double endAngle) { S(p)->d0 = startAngle; S(p)->d1 = endAngle; }

    /// <summary>
    /// Whether the wire (face) owns its edges (wires); a detached (null) block is skipped.
    /// </summary>
    internal static void SetWireOwnsEdges(HCTopologyWire* p, bool own) { if (p != null) S(p)->flag = own ? 1 : 0; }
    internal static void SetFaceOwnsWires(HCTopologyFace* p, bool own) { if (p != null) S(p)->flag = own ? 1 : 0; }

    internal static void SetBufferTag(HEntBuffer* p, sbyte* name)
    {
        if (p == null) return;
        if (p->tag != IntPtr.Zero) Marshal.FreeHGlobal(p->tag);
        p->tag = Marshal.StringToHGlobalAnsi(new string(name));
    }

    internal static string F(double d) => d.ToString("R", CultureInfo.InvariantCulture);
    internal static string F(float f) => f.ToString("R", CultureInfo.InvariantCulture);
}

namespace VeldeVo.ImportExport.OutputInterface
{
    public partial class CShowEntStruct
    {
        /// <summary>
        /// Frees the native block (once; a detached struct has none).
        /// </summary>
        public virtual unsafe void ReleaseMemory()
        {
            Module1.FreeBlock(m_imp);
            m_imp = null;
        }

        public unsafe void SetScale(float fScale) { if (m_imp != null) m_imp->scale = fScale; }
        public unsafe float GetScale() => m_imp != null ? m_imp->scale : 1.0f;
        public unsafe void SetMaterialID(int materialID) { if (m_imp != null) m_imp->materialID = materialID; }
        public unsafe int GetMaterialID() => m_imp != null ? m_imp->materialID : -1;

        /// <summary>
        /// The struct as one output record: kind, material, scale, then its own data.
        /// </summary>
        internal virtual List<object> GetRecord()
        {
            return new List<object> { GetType().Name, GetMaterialID(), Module1.F(GetScale()) };
        }
    }

    public partial class CShellStruct
    {
        private float[] m_points = new float[0];
        private int[] m_faces = new int[0];
        private float[] m_normals = new float[0];

        public unsafe CShellStruct() : base(Module1.NewEnt(Module1.kShell)) { }

        /// <summary>
        /// x, y, z of each point in turn.
        /// </summary>
        public void SetPoints(float[] points) { m_points = points; }

        /// <summary>
        /// Face list: the count of a face's points, then their indices, face after face.
        /// </summary>
        public void SetFaces(int[] faces) { m_faces = faces; }

        public void SetNormals(float[] normals) { m_normals = normals; }
        public float[] GetPoints() => m_points;
        public int[] GetFaces() => m_faces;

        internal override List<object> GetRecord()
        {
            var record = base.GetRecord();
            record.Add(string.Join(",", m_points.Select(Module1.F)));
            record.Add(string.Join(",", m_faces));
            return record;
        }
    }

    public partial class CCylinderStruct
    {
        public unsafe CCylinderStruct() : base(Module1.NewEnt(Module1.kCylinder)) { }

        internal override List<object> GetRecord()
        {
            var record = base.GetRecord();
            record.Add(string.Join(",", new[] { m_beginX, m_beginY, m_beginZ, m_endX, m_endY, m_endZ, m_bugle, m_fRadiu }.Select(Module1.F)));
            record.Add(string.Join(",", m_pointList.Select(p => Module1.F(p.x) + " " + Module1.F(p.y) + " " + Module1.F(p.z))));
            return record;
        }
    }

    public partial class CRefInstanceStruct
    {
        public unsafe CRefInstanceStruct() : base(Module1.NewEnt(Module1.kRefInstance)) { }
    }

    public partial class CTopologyLineSegment { public unsafe CTopologyLineSegment() : base((HCTopologyEdge*)Module1.NewEnt(Module1.kTopology + 1)) { } }
    public partial class CTopologyArc { public unsafe CTopologyArc() : base((HCTopologyEdge*)Module1.NewEnt(Module1.kTopology + 2)) { } }
    public partial class CTopologyHelix { public unsafe CTopologyHelix() : base((HCTopologyEdge*)Module1.NewEnt(Module1.kTopology + 3)) { } }
    public partial class CTopologyEllipse { public unsafe CTopologyEllipse() : base((HCTopologyEdge*)Module1.NewEnt(Module1.kTopology + 4)) { } }
    public partial class CTopologyNurbSpline { public unsafe CTopologyNurbSpline() : base((HCTopologyEdge*)Module1.NewEnt(Module1.kTopology + 5)) { } }
    public partial class CTopologyHermiteSpline { public unsafe CTopologyHermiteSpline() : base((HCTopologyEdge*)Module1.NewEnt(Module1.kTopology + 6)) { } }
    public partial class CTopologyPlanarFace { public unsafe CTopologyPlanarFace() : base((HCTopologyFace*)Module1.NewEnt(Module1.kTopology + 7)) { } }
    public partial class CTopologyConicFace { public unsafe CTopologyConicFace() : base((HCTopologyFace*)Module1.NewEnt(Module1.kTopology + 8)) { } }
    public partial class CTopologyCylindricalFace { public unsafe CTopologyCylindricalFace() : base((HCTopologyFace*)Module1.NewEnt(Module1.kTopology + 9)) { } }
    public partial class CTopologyRevolveFace { public unsafe CTopologyRevolveFace() : base((HCTopologyFace*)Module1.NewEnt(Module1.kTopology + 10)) { } }

    public partial class CTopologyWire
    {
        public unsafe CTopologyWire() : base((HCTopology*)Module1.NewEnt(Module1.kTopology + 11))
        {
            m_edges = new List<CTopologyEdge>();
        }

        public void AddEdge(CTopologyEdge edge) { m_edges.Add(edge); }
    }

    public partial class CTopologyFace
    {
        public void AddWire(CTopologyWire wire) { m_boundingWires.Add(wire); }
    }

    public partial class CShowEntBuffer
    {
        /// <summary>
        /// An empty struct list and the native buffer and array blocks.
        /// </summary>
        public unsafe void Init()
        {
            m_entStructArray = new List<CShowEntStruct>();
            m_buffer = (HEntBuffer*)Module1.NewBlock(sizeof(HEntBuffer));
            m_imp = (HEntBufArray*)Module1.NewBlock(sizeof(HEntBufArray));
        }

        public unsafe void AddEntStruct(CShowEntStruct entStruct)
        {
            m_entStructArray.Add(entStruct);
            if (m_imp != null) m_imp->count = m_entStructArray.Count;
        }

        /// <summary>
        /// Releases the structs and the buffer's own blocks (none once detached).
        /// </summary>
        private unsafe void ReleaseBuffer()
        {
            if (m_buffer != null)
            {
                foreach (var ent in m_entStructArray) ent.ReleaseMemory();
                if (m_buffer->tag != IntPtr.Zero) Marshal.FreeHGlobal(m_buffer->tag);
                Module1.FreeBlock(m_buffer);
                m_buffer = null;
            }
            Module1.FreeBlock(m_imp);
            m_imp = null;
        }
    }

    /// <summary>
    /// 导出操作：保存交给它的构件、材质、版本与工程信息，并逐条写入输出文件（制表符分隔的文本记录）
    /// </summary>
    public partial class CPBimExportOpr
    {
        private string m_outPath;
        private readonly List<CEntityStruct> m_entities = new List<CEntityStruct>();
        private readonly List<string> m_materials = new List<string>();
        private readonly Dictionary<string, string> m_professionVers = new Dictionary<string, string>();
        private readonly Dictionary<string, string> m_projectInfo = new Dictionary<string, string>();
        private readonly Dictionary<int, int> m_comtypeTranslate = new Dictionary<int, int>();

        public unsafe CPBimExportOpr()
        {
            m_pTimingArr = (TimingArray*)Module1.NewBlock(sizeof(TimingArray));
        }

        public List<CEntityStruct> Entities => m_entities;
        public List<string> Materials => m_materials;
        public Dictionary<string, string> ProfessionVers => m_professionVers;
        public Dictionary<string, string> ProjectInfo => m_projectInfo;
        public Dictionary<int, int> ComtypeTranslate => m_comtypeTranslate;

        /// <summary>
        /// Creates (empties) the output file and writes its head record.
        /// </summary>
        public unsafe bool InitOutPut(string path, string projectGuid, int isOpenMTL)
        {
            m_outPath = path;
            if (m_pTimingArr != null) m_pTimingArr->startTicks = DateTime.Now.Ticks;
            try
            {
                File.WriteAllText(path, string.Join("\t", "PBIM", "1", projectGuid, isOpenMTL) + Environment.NewLine, Encoding.UTF8);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Write(params object[] fields)
        {
            if (string.IsNullOrEmpty(m_outPath)) return;
            File.AppendAllText(m_outPath, string.Join("\t", fields.Select(f => (f ?? "").ToString().Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' '))) + Environment.NewLine, Encoding.UTF8);
        }

        /// <summary>
        /// Writes the entity and the show structs of its buffer; rtn is the entity's index.
        /// </summary>
        public void InsertEntity(CEntityStruct ent, ref int rtn)
        {
            rtn = m_entities.Count;
            m_entities.Add(ent);
            byte[] param = ent._paramBuffer ?? new byte[0];
            Write("ENTITY", rtn, ent._floorID, ent._comtype, ent._comid, ent._name, ent._handle,
                Convert.ToBase64String(param, 0, Math.Min(ent._paramBufferLength, param.Length)), ent._show3dBuffer?.GetName());
            if (ent._show3dBuffer != null)
                foreach (var show in ent._show3dBuffer.GetEntStructList()) Write(new object[] { "SHOW", rtn }.Concat(show.GetRecord()).ToArray());
        }

        /// <summary>
        /// index: the new material's number.
        /// </summary>
        public void InsertMaterial(string name, byte red, byte green, byte blue, int transparency, double shininess, double smoothness, double reflectivity,
            string texture, int textureMode, ref int index)
        {
            index = m_materials.Count;
            m_materials.Add(name);
            Write("MATERIAL", index, name, red, green, blue, transparency, Module1.F(shininess), Module1.F(smoothness), Module1.F(reflectivity), texture, textureMode);
        }

        /// <summary>
        /// index: the material's number, or -1 when no material has that name.
        /// </summary>
        public void FindMaterial(string name, ref int index)
        {
            index = m_materials.IndexOf(name);
        }

        public void InsertProfessionVer(string key, string value)
        {
            m_professionVers[key] = value;
            Write("VERSION", key, value);
        }

        public void AddProjetInfo_ParmValue(string key, string value)
        {
            m_projectInfo[key] = value;
            Write("PROJECTINFO", key, value);
        }

        public void InsertComtypeTranslate(int comtype, int translateType)
        {
            m_comtypeTranslate[comtype] = translateType;
            Write("COMTYPE", comtype, translateType);
        }

        /// <summary>
        /// A log line with the time since InitOutPut.
        /// </summary>
        public unsafe void OutPutLog(string str)
        {
            long ms = m_pTimingArr != null && m_pTimingArr->startTicks != 0 ? (DateTime.Now.Ticks - m_pTimingArr->startTicks) / TimeSpan.TicksPerMillisecond : 0;
            Write("LOG", ms, str);
        }

        private unsafe void ReleaseTimingArray()
        {
            Module1.FreeBlock(m_pTimingArr);
            m_pTimingArr = null;
        }
    }
}

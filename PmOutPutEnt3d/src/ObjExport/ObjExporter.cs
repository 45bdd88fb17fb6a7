using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;

namespace PmOutPutEnt3d.ObjExport
{
    /// <summary>
    /// 把面与网格写成 OBJ 文本：每种颜色一个材质（usemtl），点（v）与三角形（f，点号从 1 起）
    /// </summary>
    public class ObjExporter : IJtFaceEmitter
    {
        private readonly StringBuilder m_obj = new StringBuilder();
        private int m_faceCount;
        private int m_triangleCount;
        private int m_vertexCount;
        private string m_curMaterial;

        public int EmitFace(Face face, Color color, int shininess, int transparency)
        {
            m_faceCount++;
            return EmitTriangles(face.Triangulate(), color, transparency);
        }

        public int EmitMesh(Mesh mesh, Color color, int shininess, int transparency)
        {
            m_faceCount++;
            return EmitTriangles(mesh, color, transparency);
        }

        private int EmitTriangles(Mesh mesh, Color color, int transparency)
        {
            string material = Util.ColorTransparencyString(color, transparency);
            if (material != m_curMaterial)
            {
                m_obj.AppendLine("usemtl " + material);
                m_curMaterial = material;
            }
            int first = m_vertexCount + 1;
            foreach (XYZ p in mesh.Vertices)
            {
                XYZ q = Util.Pt_FeetTomm(p);
                m_obj.AppendLine(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}", q.X, q.Y, q.Z));
            }
            m_vertexCount += mesh.Vertices.Count;
            for (int i = 0; i < mesh.NumTriangles; i++)
            {
                MeshTriangle t = mesh.get_Triangle(i);
                m_obj.AppendLine(string.Format("f {0} {1} {2}", first + t.get_Index(0), first + t.get_Index(1), first + t.get_Index(2)));
            }
            m_triangleCount += mesh.NumTriangles;
            return mesh.NumTriangles;
        }

        public int GetFaceCount() { return m_faceCount; }
        public int GetTriangleCount() { return m_triangleCount; }
        public int GetVertexCount() { return m_vertexCount; }
        public string GetOBJStringFormat() { return m_obj.ToString(); }

        /// <summary>
        /// 以 iMatNode 为材质号写一行注释，返回已写出的三角形数
        /// </summary>
        public int GetObjInfo(int iMatNode)
        {
            m_obj.AppendLine("# material " + iMatNode + ", " + m_triangleCount + " triangles");
            return m_triangleCount;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// 把一个构件的几何（含族实例中的）交给面输出器，颜色取面或网格的材质
    /// </summary>
    public class ElementObjControl : System.IDisposable
    {
        private readonly Document m_doc;
        private int m_materialNode;

        public ElementObjControl(Document doc)
        {
            m_doc = doc;
        }

        public void setMaterialNode(int iMaterialNode)
        {
            m_materialNode = iMaterialNode;
        }

        public bool ExportElementId(IJtFaceEmitter emitter, ElementId elementId, Options options, ref int iExportEntNum)
        {
            Element element = m_doc.GetElement(elementId);
            if (element == null)
            {
                return false;
            }
            Emit(emitter, element.get_Geometry(options), ref iExportEntNum);
            return true;
        }

        private void Emit(IJtFaceEmitter emitter, GeometryElement geometry, ref int count)
        {
            if (geometry == null)
            {
                return;
            }
            foreach (GeometryObject obj in geometry)
            {
                if (obj is GeometryInstance)
                {
                    Emit(emitter, (obj as GeometryInstance).GetInstanceGeometry(), ref count);
                }
                else if (obj is Solid)
                {
                    foreach (Face face in (obj as Solid).Faces)
                    {
                        Material m = m_doc.GetElement(face.MaterialElementId) as Material;
                        emitter.EmitFace(face, m == null ? new Color(127, 127, 127) : m.Color, m == null ? 0 : m.Shininess, m == null ? 0 : m.Transparency);
                        count++;
                    }
                }
                else if (obj is Mesh)
                {
                    Mesh mesh = obj as Mesh;
                    Material m = m_doc.GetElement(mesh.MaterialElementId) as Material;
                    emitter.EmitMesh(mesh, m == null ? new Color(127, 127, 127) : m.Color, m == null ? 0 : m.Shininess, m == null ? 0 : m.Transparency);
                    count++;
                }
            }
        }

        public void Dispose()
        {
        }
    }
}

using Autodesk.Revit.DB;

namespace ObjExport
{
    /// <summary>
    /// Implementations keep running face, triangle and vertex counts across emitted geometry.
    /// </summary>
    internal interface IJtFaceEmitter
    {
        /// <summary>
        /// Emit the geometry of the given face.
        /// 
        /// The return value specifies how many vertices
        /// were emitted.Caller will reference this for
        /// the normals.
        /// </summary>
        int EmitFace(Face face, Color color, int shininess, int transparency, string strTexture);

        /// <summary>
        /// 获取面的个数
        /// </summary>
        int GetFaceCount();

        /// <summary>
        /// 获取三角面的个数
        /// </summary>
        int GetTriangleCount();

        /// <summary>
        ///  获取点的个数
        /// </summary>
        int GetVertexCount();

        /// <summary>
        /// Writes a whole mesh rather than a face; the meaning of the bool result is left to the
        /// implementer.
        /// </summary>
        bool ExportMesh(Document doc, Mesh mesh, Color color, int shininess, int transparency);

    }
}

/*
 * Declares a disposable contract that takes Revit faces or meshes with a color, shininess and
 * transparency, reports face, triangle and vertex counts, and returns OBJ-format text.
 */
using System;
using Autodesk.Revit.DB;

namespace PmOutPutEnt3d.ObjExport
{
    /// <summary>
    /// Emitter for triangulated mesh data.
    /// </summary>
    public interface IJtFaceEmitter : IDisposable
    {
        int EmitFace(Face face, Color color, int shininess, int transparency);
        int EmitMesh(Mesh mesh, Color color, int shininess, int transparency);
        int GetFaceCount();
        int GetTriangleCount();
        int GetVertexCount();
        string GetOBJStringFormat();
        int GetObjInfo(int iMatNode);
    }
}

using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Utility;
using VeldeVo.ImportExport.OutputInterface;

namespace PmOutPutEnt3d
{
    /// <summary>
    /// 把导出遍历给出的构件几何转成显示数据：每个构件一个 CShowEntBuffer，每块网格一个 CShellStruct
    /// （点为模型坐标，英尺），材质登记到导出操作中。面的拓扑（bBuildTopology）不在此生成
    /// </summary>
    public class CTransElement
    {
        private readonly UIApplication m_uiApp;
        private readonly Document m_doc;
        private readonly CPBimExportOpr m_exportOpr;
        private readonly bool m_bIsExportMTL;
        private readonly bool m_bUseSpecialColor;
        private readonly Stack<Transform> m_transforms = new Stack<Transform>();
        private CShowEntBuffer m_curBuffer;
        private int m_curMaterial = -1;
        private Color m_specialColor;
        private int m_specialTransparency;
        private double m_faceDisplacement;
        private IList<Asset> m_libraryAssets;

        public CTransElement(UIApplication uiApp, Document doc, CPBimExportOpr exportOpr, bool bIsExportMTL, bool bBuildTopology, bool bUseSpecialColor)
        {
            m_uiApp = uiApp;
            m_doc = doc;
            m_exportOpr = exportOpr;
            m_bIsExportMTL = bIsExportMTL;
            m_bUseSpecialColor = bUseSpecialColor;
        }

        public void SetSpecialColor(Color color) { m_specialColor = color; }
        public void SetSpecialTransparency(int transparency) { m_specialTransparency = transparency; }

        /// <summary>
        /// 面沿法向的偏移（毫米），避免与楼板等重合的面闪烁
        /// </summary>
        public void SetSpecialFaceDisplacement(double distance) { m_faceDisplacement = distance; }

        public RenderNodeAction BeginElement(Element element)
        {
            m_curBuffer = new CShowEntBuffer();
            m_transforms.Clear();
            m_transforms.Push(Transform.Identity);
            m_curMaterial = -1;
            return RenderNodeAction.Proceed;
        }

        /// <summary>
        /// 结束构件，交出它的显示数据；没有经过 BeginElement 的构件得到一个空的
        /// </summary>
        public CShowEntBuffer EndElement(Element element)
        {
            CShowEntBuffer buffer = m_curBuffer ?? new CShowEntBuffer();
            m_curBuffer = null;
            return buffer;
        }

        public RenderNodeAction BeginInstance(InstanceNode node)
        {
            Transform parent = m_transforms.Count > 0 ? m_transforms.Peek() : Transform.Identity;
            m_transforms.Push(parent.Multiply(node.GetTransform()));
            return RenderNodeAction.Proceed;
        }

        public void EndInstance(InstanceNode node)
        {
            if (m_transforms.Count > 1)
            {
                m_transforms.Pop();
            }
        }

        public RenderNodeAction BeginFace(FaceNode node)
        {
            return RenderNodeAction.Proceed;
        }

        public void EndFace(FaceNode node)
        {
        }

        /// <summary>
        /// 当前材质：有特殊颜色时按颜色与透明度取名登记，否则按材质登记（导出贴图时带上贴图文件）
        /// </summary>
        public void ConvertMaterial(MaterialNode node)
        {
            string name;
            Color color;
            int transparency;
            string texture = "";
            if (m_bUseSpecialColor && m_specialColor != null && m_specialColor.IsValid)
            {
                color = m_specialColor;
                transparency = m_specialTransparency;
                name = Util.ColorTransparencyString(color, transparency);
            }
            else
            {
                color = node.Color;
                transparency = (int)(node.Transparency * 100);
                name = string.IsNullOrEmpty(node.NodeName) ? Util.ColorTransparencyString(color, transparency) : node.NodeName;
                Material material = m_doc.GetElement(node.MaterialId) as Material;
                if (m_bIsExportMTL && material != null)
                {
                    if (m_libraryAssets == null)
                    {
                        m_libraryAssets = m_uiApp != null ? m_uiApp.Application.get_Assets(AssetType.Appearance) : new List<Asset>();
                    }
                    PMMatrial pmMaterial = Util.DumpMaterialAsset(m_doc, material, m_libraryAssets);
                    if (pmMaterial != null && pmMaterial.Commonmatrial != null && pmMaterial.Commonmatrial.Texture != null)
                    {
                        texture = pmMaterial.Commonmatrial.Texture.Path;
                    }
                }
            }
            int index = -1;
            m_exportOpr.FindMaterial(name, ref index);
            if (index == -1)
            {
                m_exportOpr.InsertMaterial(name, color.Red, color.Green, color.Blue, transparency, node.Glossiness, node.Smoothness, 0, texture, 0, ref index);
            }
            m_curMaterial = index;
        }

        /// <summary>
        /// 一块三角网格：点变换到模型坐标（并按面偏移移动），面表为“3, 点号, 点号, 点号”逐个三角形
        /// </summary>
        public void ConvertPolymesh(PolymeshTopology node)
        {
            if (m_curBuffer == null)
            {
                return;
            }
            Transform transform = m_transforms.Count > 0 ? m_transforms.Peek() : Transform.Identity;
            IList<XYZ> points = node.GetPoints();
            IList<PolymeshFacet> facets = node.GetFacets();
            XYZ[] offsets = PointOffsets(node, points.Count, facets);
            float[] xyz = new float[points.Count * 3];
            for (int i = 0; i < points.Count; i++)
            {
                XYZ p = transform.OfPoint(points[i]) + transform.OfVector(offsets[i]);
                xyz[i * 3] = (float)p.X;
                xyz[i * 3 + 1] = (float)p.Y;
                xyz[i * 3 + 2] = (float)p.Z;
            }
            int[] faces = facets.SelectMany(f => new[] { 3, f.V1, f.V2, f.V3 }).ToArray();
            CShellStruct shell = new CShellStruct();
            shell.SetPoints(xyz);
            shell.SetFaces(faces);
            shell.SetMaterialID(m_curMaterial);
            m_curBuffer.AddEntStruct(shell);
        }

        /// <summary>
        /// 每个点的偏移（网格坐标，英尺）：法向 × 偏移距离；逐三角形给法向时取相邻三角形法向的平均
        /// </summary>
        private XYZ[] PointOffsets(PolymeshTopology node, int count, IList<PolymeshFacet> facets)
        {
            XYZ[] offsets = Enumerable.Repeat(XYZ.Zero, count).ToArray();
            if (m_faceDisplacement == 0 || node.NumberOfNormals == 0)
            {
                return offsets;
            }
            double d = Util.mmToFeet(m_faceDisplacement);
            if (node.DistributionOfNormals == DistributionOfNormals.OnePerFace)
            {
                XYZ n = node.GetNormal(0) * d;
                return Enumerable.Repeat(n, count).ToArray();
            }
            if (node.DistributionOfNormals == DistributionOfNormals.AtEachPoint)
            {
                return Enumerable.Range(0, count).Select(i => node.GetNormal(i) * d).ToArray();
            }
            for (int f = 0; f < facets.Count; f++)
            {
                foreach (int v in facets[f].GetVertices())
                {
                    offsets[v] = offsets[v] + node.GetNormal(f);
                }
            }
            return offsets.Select(o => o.Normalize() * d).ToArray();
        }
    }
}

using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace VeldeVo.MainModel.FamilyManager.Utils
{
    /// <summary>
    /// 三维视图的显示：新建默认三维视图、隐藏导入的 CAD 图
    /// </summary>
    public class SetAlphaAndSectionBox
    {
        private readonly UIApplication app;

        public SetAlphaAndSectionBox(UIApplication app)
        {
            this.app = app;
        }

        /// <summary>
        /// 新建一个等轴测三维视图（名称、显示样式），在自己的事务中
        /// </summary>
        public View3D CreateDefault3DView(string sName, DisplayStyle style)
        {
            Document doc = app.ActiveUIDocument.Document;
            ViewFamilyType type = new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>()
                .First(t => t.ViewFamily == ViewFamily.ThreeDimensional);
            using (Transaction t = new Transaction(doc, "创建三维视图"))
            {
                t.Start();
                View3D view = View3D.CreateIsometric(doc, type.Id);
                view.Name = sName;
                view.DisplayStyle = style;
                t.Commit();
                return view;
            }
        }

        /// <summary>
        /// 在视图中隐藏导入的 CAD 图
        /// </summary>
        public void HideCADFile(View view)
        {
            Document doc = app.ActiveUIDocument.Document;
            var ids = new FilteredElementCollector(doc).OfClass(typeof(ImportInstance)).ToElementIds();
            if (ids.Count == 0)
            {
                return;
            }
            using (Transaction t = new Transaction(doc, "隐藏CAD图"))
            {
                t.Start();
                view.HideElements(ids);
                t.Commit();
            }
        }
    }
}

using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace RevitHost
{
    /// <summary>
    /// A small project (feet): two levels, a 2×2 grid, four walls on the grid, a floor, a structural
    /// column, a door, a window, stairs and a roof, each with the geometry parameters a host computes
    /// (面积, 体积, 实际踢面数, 实际踢面高度). The changed variant moves the east wall 2 ft inwards.
    /// </summary>
    public static class SampleModel
    {
        public static Document Build(Application app, bool changed)
        {
            Document doc = app.NewProjectDocument("");
            Level l1 = doc.AddLevel("1F", 0), l2 = doc.AddLevel("2F", 10);
            doc.AddGrid("1", Line.CreateBound(new XYZ(0, -5, 0), new XYZ(0, 25, 0)));
            doc.AddGrid("2", Line.CreateBound(new XYZ(30, -5, 0), new XYZ(30, 25, 0)));
            doc.AddGrid("A", Line.CreateBound(new XYZ(-5, 0, 0), new XYZ(35, 0, 0)));
            doc.AddGrid("B", Line.CreateBound(new XYZ(-5, 20, 0), new XYZ(35, 20, 0)));
            Material concrete = doc.AddMaterial("混凝土", new Color(192, 192, 192));
            Material brick = doc.AddMaterial("砖", new Color(178, 34, 34));
            Material glass = doc.AddMaterial("玻璃", new Color(135, 206, 235), 60);

            WallType wallType = doc.AddWallType("常规 - 200mm", 200 / 304.8);
            double east = changed ? 28 : 30;
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(east, 0, 0), new XYZ(east, 20, 0), new XYZ(0, 20, 0) };
            var walls = new List<Wall>();
            for (int i = 0; i < 4; i++)
            {
                Wall wall = doc.AddWall(wallType, l1, corners[i], corners[(i + 1) % 4], 10, brick);
                wall.SetName(wallType.Name);
                double length = corners[i].DistanceTo(corners[(i + 1) % 4]);
                Geometric(wall, length * 10, length * 10 * wallType.Width);
                walls.Add(wall);
            }

            FloorType floorType = doc.AddFloorType("常规 - 150mm");
            Floor floor = doc.AddFloor(floorType, l1, corners, 0.5, concrete);
            floor.SetName(floorType.Name);
            Geometric(floor, east * 20, east * 20 * 0.5);

            Place(doc, BuiltInCategory.OST_StructuralColumns, "混凝土柱", "400 x 400mm", Box(1.3, 1.3, 10, concrete), new XYZ(0, 0, 0), l1, null)
                .AddParameter("体积", 1.3 * 1.3 * 10, group: BuiltInParameterGroup.PG_GEOMETRY);
            Place(doc, BuiltInCategory.OST_Doors, "单扇门", "900 x 2100mm", Box(3, 0.7, 7, concrete), new XYZ(15, 0, 0), l1, walls[0]);
            Place(doc, BuiltInCategory.OST_Windows, "固定窗", "1200 x 1500mm", Box(0.7, 4, 5, glass), new XYZ(east, 10, 3), l1, walls[1]);

            Category stairsCategory = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Stairs);
            Stairs stairs = doc.AddElement(new Stairs());
            stairs.SetName("整体浇筑楼梯").SetCategory(stairsCategory).SetLevel(l1);
            stairs.AddGeometry(Box(4, 12, 10, concrete).Move(new XYZ(22, 5, 0)));
            stairs.AddParameter("实际踢面数", 16, group: BuiltInParameterGroup.PG_CONSTRAINTS);
            stairs.AddParameter("实际踢面高度", 10.0 / 16, group: BuiltInParameterGroup.PG_CONSTRAINTS);

            Element roof = doc.AddElement(new Element());
            roof.SetName("常规 - 400mm").SetCategory(doc.Settings.Categories.get_Item(BuiltInCategory.OST_Roofs)).SetLevel(l2);
            roof.AddGeometry(Box(east, 20, 1.3, concrete).Move(new XYZ(0, 0, 10)));
            Geometric(roof, east * 20, east * 20 * 1.3);

            doc.AddView3D("{三维}");
            return doc;
        }

        private static void Geometric(Element e, double area, double volume)
        {
            e.AddParameter("面积", area, group: BuiltInParameterGroup.PG_GEOMETRY);
            e.AddParameter("体积", volume, group: BuiltInParameterGroup.PG_GEOMETRY);
        }

        /// <summary>
        /// A box from (0,0,0) to (dx,dy,dz) with the material.
        /// </summary>
        private static Solid Box(double dx, double dy, double dz, Material material)
        {
            var loop = new CurveLoop();
            var p = new[] { new XYZ(0, 0, 0), new XYZ(dx, 0, 0), new XYZ(dx, dy, 0), new XYZ(0, dy, 0) };
            for (int i = 0; i < 4; i++) loop.Append(Line.CreateBound(p[i], p[(i + 1) % 4]));
            return GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, XYZ.BasisZ, dz,
                new SolidOptions(material.Id, ElementId.InvalidElementId));
        }

        private static Solid Move(this Solid solid, XYZ offset)
        {
            return SolidUtils.CreateTransformed(solid, Transform.CreateTranslation(offset));
        }

        private static FamilyInstance Place(Document doc, BuiltInCategory category, string family, string type, Solid geometry, XYZ point, Level level, Element host)
        {
            Family f = doc.AddFamily(family, doc.Settings.Categories.get_Item(category));
            FamilySymbol symbol = doc.AddFamilySymbol(f, type, geometry);
            return doc.AddFamilyInstance(symbol, point, level, 0, host);
        }
    }
}

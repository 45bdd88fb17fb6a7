using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using System.Linq;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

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

        /// <summary>
        /// MEP on 1F (feet): a water supply system "给水系统" with two pipes of 10 ft (DN100) at 8 ft, a wash basin (卫浴装置) at the
        /// first pipe's start, and a supply-air duct "送风系统" of 18 ft (1000 x 500 mm) at 9 ft.
        /// </summary>
        public static void AddMep(Document doc)
        {
            Level l1 = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().First(l => l.Name == "1F");
            Material ceramic = doc.AddMaterial("陶瓷", new Color(255, 255, 255));
            MEPSystem water = doc.AddElement(new MEPSystem());
            water.SetName("给水系统").SetCategory(doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipingSystem));
            ElementType pipeType = doc.AddElement(new ElementType());
            pipeType.SetName("标准").SetCategory(doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves));
            foreach (var ends in new[] { new[] { new XYZ(2, 2, 8), new XYZ(12, 2, 8) }, new[] { new XYZ(12, 2, 8), new XYZ(12, 12, 8) } })
            {
                Pipe pipe = doc.AddElement(new Pipe { Diameter = 100 / 304.8, MEPSystem = water });
                pipe.SetName("标准").SetType(pipeType).SetLevel(l1).SetCategory(pipeType.Category).SetLocation(new LocationCurve(Line.CreateBound(ends[0], ends[1])));
            }
            Place(doc, BuiltInCategory.OST_PlumbingFixtures, "洗脸盆", "台式", Box(1, 1, 1, ceramic), new XYZ(1.5, 1.5, 7.5), l1, null);

            MEPSystem air = doc.AddElement(new MEPSystem());
            air.SetName("送风系统").SetCategory(doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctSystem));
            ElementType ductType = doc.AddElement(new ElementType());
            ductType.SetName("矩形风管").SetCategory(doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctCurves));
            Duct duct = doc.AddElement(new Duct { Width = 1000 / 304.8, Height = 500 / 304.8, MEPSystem = air });
            duct.SetName("矩形风管").SetType(ductType).SetLevel(l1).SetCategory(ductType.Category).SetLocation(new LocationCurve(Line.CreateBound(new XYZ(2, 15, 9), new XYZ(20, 15, 9))));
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

// Stand-in for Autodesk Revit API (RevitAPI): rendering assets (typed named properties, connected sub-assets) that a host builds for materials.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB
{
    public class DoubleArray : IEnumerable
    {
        private readonly List<double> items;
        public DoubleArray() { items = new List<double>(); }
        public DoubleArray(IEnumerable<double> values) { items = values.ToList(); }
        public int Size { get { return items.Count; } }
        public bool IsEmpty { get { return items.Count == 0; } }
        public double get_Item(int index) { return items[index]; }
        [System.Runtime.CompilerServices.IndexerName("Entry")]
        public double this[int index] { get { return items[index]; } set { items[index] = value; } }
        public void Append(double value) { items.Add(value); }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}

namespace Autodesk.Revit.Utility
{
    public enum AssetType { Appearance, Structural, Thermal }

    public enum AssetPropertyType
    {
        APT_Unknown, APT_Boolean, APT_Enum, APT_Integer, APT_Float, APT_Double, APT_DoubleArray2d, APT_DoubleArray3d,
        APT_DoubleArray4d, APT_String, APT_Distance, APT_Asset, APT_Reference,
    }

    public abstract class AssetProperty
    {
        private readonly List<AssetProperty> connected = new List<AssetProperty>();
        protected AssetProperty(string name, AssetPropertyType type) { Name = name; Type = type; }

        public string Name { get; private set; }
        public AssetPropertyType Type { get; private set; }
        public bool IsReadOnly { get { return true; } }
        public int NumberOfConnectedProperties { get { return connected.Count; } }
        public IList<AssetProperty> GetAllConnectedProperties() { return connected.ToList(); }
        public AssetProperty GetConnectedProperty(int index) { return connected[index]; }

        /// <summary>Host-side: attaches a sub-asset (e.g. a bitmap) to this property.</summary>
        public AssetProperty AddConnectedProperty(AssetProperty property) { connected.Add(property); return this; }
    }

    /// <summary>A set of named properties; the host builds one with AddProperty.</summary>
    public class Asset : AssetProperty
    {
        private readonly List<AssetProperty> properties = new List<AssetProperty>();

        public Asset(string name, string libraryName = "", AssetType assetType = AssetType.Appearance) : base(name, AssetPropertyType.APT_Asset)
        {
            LibraryName = libraryName; AssetType = assetType; Title = name;
        }

        public string LibraryName { get; private set; }
        public string Title { get; set; }
        public AssetType AssetType { get; private set; }
        public int Size { get { return properties.Count; } }
        [System.Runtime.CompilerServices.IndexerName("Entry")]
        public AssetProperty this[int index] { get { return properties[index]; } }
        [System.Runtime.CompilerServices.IndexerName("Entry")]
        public AssetProperty this[string name] { get { return properties.FirstOrDefault(p => p.Name == name); } }
        public AssetProperty get_Item(int index) { return properties[index]; }
        public AssetProperty FindByName(string name) { return this[name]; }

        public Asset AddProperty(AssetProperty property) { properties.Add(property); return this; }
    }

    public class AssetPropertyString : AssetProperty
    {
        public AssetPropertyString(string name, string value) : base(name, AssetPropertyType.APT_String) { Value = value; }
        public string Value { get; private set; }
    }

    public class AssetPropertyBoolean : AssetProperty
    {
        public AssetPropertyBoolean(string name, bool value) : base(name, AssetPropertyType.APT_Boolean) { Value = value; }
        public bool Value { get; private set; }
    }

    public class AssetPropertyInteger : AssetProperty
    {
        public AssetPropertyInteger(string name, int value) : base(name, AssetPropertyType.APT_Integer) { Value = value; }
        public int Value { get; private set; }
    }

    public class AssetPropertyFloat : AssetProperty
    {
        public AssetPropertyFloat(string name, float value) : base(name, AssetPropertyType.APT_Float) { Value = value; }
        public float Value { get; private set; }
    }

    public class AssetPropertyDouble : AssetProperty
    {
        public AssetPropertyDouble(string name, double value) : base(name, AssetPropertyType.APT_Double) { Value = value; }
        public double Value { get; private set; }
    }

    /// <summary>A length, in DisplayUnitType units.</summary>
    public class AssetPropertyDistance : AssetProperty
    {
        public AssetPropertyDistance(string name, double value, DisplayUnitType unit) : base(name, AssetPropertyType.APT_Distance)
        {
            Value = value; DisplayUnitType = unit;
        }
        public double Value { get; private set; }
        public DisplayUnitType DisplayUnitType { get; private set; }
    }

    public class AssetPropertyDoubleArray4d : AssetProperty
    {
        public AssetPropertyDoubleArray4d(string name, double a, double b, double c, double d) : base(name, AssetPropertyType.APT_DoubleArray4d)
        {
            Value = new DoubleArray(new[] { a, b, c, d });
        }
        public DoubleArray Value { get; private set; }
    }
}

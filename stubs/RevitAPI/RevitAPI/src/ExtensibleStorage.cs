// Stand-in for Autodesk Revit API (RevitAPI): extensible storage, the schema-keyed data an add-in keeps on an element.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Field
    {
        internal Field(string name, Type valueType) { FieldName = name; ValueType = valueType; }
        public string FieldName { get; private set; }
        public Type ValueType { get; private set; }
    }

    public class Schema
    {
        private static readonly Dictionary<Guid, Schema> schemas = new Dictionary<Guid, Schema>();
        internal readonly Dictionary<string, Field> Fields = new Dictionary<string, Field>();
        internal Schema(Guid guid, string name) { GUID = guid; SchemaName = name; }
        public Guid GUID { get; private set; }
        public string SchemaName { get; internal set; }
        public static Schema Lookup(Guid guid) { Schema s; return schemas.TryGetValue(guid, out s) ? s : null; }
        public Field GetField(string name) { Field f; return Fields.TryGetValue(name, out f) ? f : null; }
        internal static Schema Register(Schema s) { schemas[s.GUID] = s; return s; }
    }

    public class SchemaBuilder
    {
        private readonly Schema schema;
        public SchemaBuilder(Guid guid) { schema = new Schema(guid, ""); }
        public void SetSchemaName(string name) { schema.SchemaName = name; }
        public void AddSimpleField(string name, Type valueType) { schema.Fields[name] = new Field(name, valueType); }
        public Schema Finish() { return Schema.Register(schema); }
    }

    /// <summary>The values of one schema on one element.</summary>
    public class Entity
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Entity() { }
        public Entity(Schema schema) { Schema = schema; }
        public Schema Schema { get; private set; }
        public bool IsValid() { return Schema != null; }
        public void Set<T>(string fieldName, T value)
        {
            if (Schema == null || Schema.GetField(fieldName) == null) throw new Autodesk.Revit.Exceptions.ArgumentException("No such field: " + fieldName);
            values[fieldName] = value;
        }
        public T Get<T>(string fieldName)
        {
            if (Schema == null || Schema.GetField(fieldName) == null) throw new Autodesk.Revit.Exceptions.ArgumentException("No such field: " + fieldName);
            object v;
            return values.TryGetValue(fieldName, out v) ? (T)v : default(T);
        }
    }
}

namespace Autodesk.Revit.DB
{
    using Autodesk.Revit.DB.ExtensibleStorage;

    public partial class Element
    {
        private readonly Dictionary<Guid, Entity> entities = new Dictionary<Guid, Entity>();

        /// <summary>The element's data of the schema; an invalid entity when it has none.</summary>
        public Entity GetEntity(Schema schema)
        {
            Entity e;
            return schema != null && entities.TryGetValue(schema.GUID, out e) ? e : new Entity();
        }

        public void SetEntity(Entity entity)
        {
            if (Document != null) Document.CheckModifiable();
            Guid key = entity.Schema.GUID;
            Entity old;
            bool had = entities.TryGetValue(key, out old);
            entities[key] = entity;
            if (Document != null) Document.RecordUndo(() => { if (had) entities[key] = old; else entities.Remove(key); });
        }
    }
}

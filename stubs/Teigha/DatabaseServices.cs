// Stand-in for Teigha.DatabaseServices of the Teigha library: a drawing database read from and
// written back to an ASCII DXF file, whose entities keep their DXF groups.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Teigha.Geometry;

namespace Teigha.DatabaseServices
{
    public enum DxfCode
    {
        Start = 0,
        Color = 62,
        AttributesExist = 66,
        PolylineFlag = 70
    }

    public enum OpenMode
    {
        ForRead,
        ForWrite
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = typeCode;
            Value = value;
        }

        public int TypeCode { get; }
        public object Value { get; }
    }

    public class ResultBuffer
    {
        public ResultBuffer(params TypedValue[] values)
        {
            Values = values;
        }

        public TypedValue[] Values { get; }
    }

    public struct ObjectId
    {
        public ObjectId(Entity entity)
        {
            Entity = entity;
        }

        public Entity Entity { get; }
    }

    public class Entity
    {
        /// <summary>The entity's DXF groups as in the file: type name in group 0, handle in group 5.</summary>
        public List<TypedValue> Groups { get; } = new List<TypedValue>();

        public bool Highlighted { get; private set; }

        public string Group(int code)
        {
            TypedValue found = Groups.Find(g => g.TypeCode == code);
            return found.TypeCode == code ? (string)found.Value : null;
        }

        /// <summary>Each point of the entity: an x group (10-18) with its y and z groups after it.</summary>
        public List<Point3d> Points()
        {
            List<Point3d> points = new List<Point3d>();
            for (int i = 0; i < Groups.Count; i++)
            {
                int code = Groups[i].TypeCode;
                if (code < 10 || code > 18)
                    continue;
                double y = 0, z = 0;
                for (int j = i + 1; j < Groups.Count && j <= i + 2; j++)
                {
                    if (Groups[j].TypeCode == code + 10)
                        y = Number(j);
                    else if (Groups[j].TypeCode == code + 20)
                        z = Number(j);
                }
                points.Add(new Point3d(Number(i), y, z));
            }
            return points;
        }

        public void Highlight()
        {
            Highlighted = true;
        }

        public void Unhighlight()
        {
            Highlighted = false;
        }

        public void TransformBy(Matrix3d transform)
        {
            Vector3d t = transform.Translation;
            for (int i = 0; i < Groups.Count; i++)
            {
                int code = Groups[i].TypeCode;
                double shift = code >= 10 && code <= 18 ? t.X : code >= 20 && code <= 28 ? t.Y : code >= 30 && code <= 38 ? t.Z : double.NaN;
                if (!double.IsNaN(shift))
                    Groups[i] = new TypedValue(code, (Number(i) + shift).ToString(CultureInfo.InvariantCulture));
            }
        }

        private double Number(int index)
        {
            return double.Parse((string)Groups[index].Value, CultureInfo.InvariantCulture);
        }
    }

    public class Line : Entity
    {
    }

    public class Database
    {
        private readonly string fileName;
        private readonly List<TypedValue> head = new List<TypedValue>();
        private readonly List<TypedValue> tail = new List<TypedValue>();

        /// <summary>Reads the drawing; the ENTITIES section's groups become the entities, the rest is kept as it is.</summary>
        public Database(string fileName)
        {
            this.fileName = fileName;
            string[] lines = File.ReadAllLines(fileName);
            List<TypedValue> outside = head;
            bool inEntities = false;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                TypedValue group = new TypedValue(int.Parse(lines[i].Trim()), lines[i + 1].Trim());
                if (inEntities && group.TypeCode == 0 && (string)group.Value == "ENDSEC")
                {
                    inEntities = false;
                    outside = tail;
                }
                if (inEntities && group.TypeCode == 0)
                    Entities.Add((string)group.Value == "LINE" ? new Line() : new Entity());
                if (inEntities)
                    Entities[Entities.Count - 1].Groups.Add(group);
                else
                    outside.Add(group);
                if (group.TypeCode == 2 && (string)group.Value == "ENTITIES")
                    inEntities = true;
            }
        }

        public List<Entity> Entities { get; } = new List<Entity>();

        public TransactionManager TransactionManager { get; } = new TransactionManager();

        public void Save()
        {
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                List<TypedValue> groups = new List<TypedValue>(head);
                Entities.ForEach(e => groups.AddRange(e.Groups));
                groups.AddRange(tail);
                foreach (TypedValue group in groups)
                    writer.Write("{0,3}\n{1}\n", group.TypeCode, group.Value);
            }
        }
    }

    public class TransactionManager
    {
        public Transaction StartTransaction()
        {
            return new Transaction();
        }
    }

    /// <summary>
    /// Entities opened for write get their groups back when the transaction ends without Commit.
    /// </summary>
    public class Transaction : IDisposable
    {
        private readonly Dictionary<Entity, List<TypedValue>> opened = new Dictionary<Entity, List<TypedValue>>();
        private bool committed;

        public Entity GetObject(ObjectId id, OpenMode mode)
        {
            if (mode == OpenMode.ForWrite && !opened.ContainsKey(id.Entity))
                opened[id.Entity] = new List<TypedValue>(id.Entity.Groups);
            return id.Entity;
        }

        public void Commit()
        {
            committed = true;
        }

        public void Dispose()
        {
            if (committed)
                return;
            foreach (KeyValuePair<Entity, List<TypedValue>> entry in opened)
            {
                entry.Key.Groups.Clear();
                entry.Key.Groups.AddRange(entry.Value);
            }
        }
    }
}

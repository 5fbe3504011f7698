// Stands in for Lex.Db's table: rows held by key, written whole to the table's file on every change, read back
// when the table is first opened. One table object per file, so every DbInstance on the same folder shares it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.Json;

namespace Lex.Db
{
    /// <summary>
    /// Each row is kept as its System.Text.Json text and deserialized anew on every load or query,
    /// so callers get fresh objects and must call Save to store their changes. Index queries run
    /// the compiled index delegates over every row and match with SequenceEqual, so key values
    /// match by Equals on their boxed values. Each table locks its own gate around row access,
    /// while the static registry of open tables has its own lock; only Open creates a table.
    /// </summary>
    public class DbTable<T> where T : class
    {
        private static readonly Dictionary<string, DbTable<T>> open = new Dictionary<string, DbTable<T>>();

        private readonly object gate = new object();
        private readonly string file;
        private readonly Func<T, object> getKey;
        private readonly PropertyInfo keyProperty;
        private readonly bool autoGen;
        private readonly Dictionary<object, string> rows = new Dictionary<object, string>();
        internal readonly Dictionary<string, Func<T, object[]>> Indexes = new Dictionary<string, Func<T, object[]>>();

        private DbTable(string file, PropertyInfo keyProperty, bool autoGen)
        {
            this.file = file;
            this.keyProperty = keyProperty;
            this.autoGen = autoGen;
            getKey = item => keyProperty.GetValue(item);
            if (File.Exists(file))
            {
                foreach (string row in JsonSerializer.Deserialize<List<string>>(File.ReadAllText(file)))
                    rows[getKey(Read(row))] = row;
            }
        }

        internal static DbTable<T> Open<TKey>(string file, Expression<Func<T, TKey>> key, bool autoGen)
        {
            lock (open)
            {
                DbTable<T> table;
                if (!open.TryGetValue(file, out table))
                {
                    var property = (PropertyInfo)((MemberExpression)key.Body).Member;
                    open[file] = table = new DbTable<T>(file, property, autoGen);
                }
                return table;
            }
        }

        public T LoadByKey<TKey>(TKey key)
        {
            lock (gate)
            {
                string row;
                return rows.TryGetValue(key, out row) ? Read(row) : null;
            }
        }

        public bool DeleteByKey<TKey>(TKey key)
        {
            lock (gate)
            {
                bool removed = rows.Remove(key);
                if (removed)
                    Flush();
                return removed;
            }
        }

        public void Save(T item)
        {
            lock (gate)
            {
                if (autoGen && Convert.ToInt64(getKey(item)) == 0)
                {
                    long next = rows.Keys.Select(Convert.ToInt64).DefaultIfEmpty(0).Max() + 1;
                    keyProperty.SetValue(item, Convert.ChangeType(next, keyProperty.PropertyType));
                }
                rows[getKey(item)] = JsonSerializer.Serialize(item);
                Flush();
            }
        }

        public int Delete(IEnumerable<T> items)
        {
            lock (gate)
            {
                int count = items.ToList().Count(item => rows.Remove(getKey(item)));
                Flush();
                return count;
            }
        }

        public IndexQuery<T, I1> IndexQuery<I1>(string name)
        {
            return new IndexQuery<T, I1>(this, Index(name));
        }

        public IndexQuery<T, I1, I2> IndexQuery<I1, I2>(string name)
        {
            return new IndexQuery<T, I1, I2>(this, Index(name));
        }

        internal List<T> Where(Func<T, object[]> index, object[] values)
        {
            lock (gate)
            {
                return rows.Values.Select(Read).Where(item => index(item).SequenceEqual(values)).ToList();
            }
        }

        private Func<T, object[]> Index(string name)
        {
            Func<T, object[]> index;
            if (!Indexes.TryGetValue(name, out index))
                throw new ArgumentException("No index " + name + " on " + typeof(T).Name);
            return index;
        }

        private static T Read(string row)
        {
            return JsonSerializer.Deserialize<T>(row);
        }

        private void Flush()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(rows.Values.ToList()));
        }
    }

    public class IndexQuery<T, I1> where T : class
    {
        private readonly DbTable<T> table;
        private readonly Func<T, object[]> index;
        private object[] values;

        internal IndexQuery(DbTable<T> table, Func<T, object[]> index)
        {
            this.table = table;
            this.index = index;
        }

        public IndexQuery<T, I1> Key(I1 key)
        {
            values = new object[] { key };
            return this;
        }

        public List<T> ToList()
        {
            return table.Where(index, values);
        }
    }

    public class IndexQuery<T, I1, I2> where T : class
    {
        private readonly DbTable<T> table;
        private readonly Func<T, object[]> index;
        private object[] values;

        internal IndexQuery(DbTable<T> table, Func<T, object[]> index)
        {
            this.table = table;
            this.index = index;
        }

        public IndexQuery<T, I1, I2> Key(I1 key1, I2 key2)
        {
            values = new object[] { key1, key2 };
            return this;
        }

        public List<T> ToList()
        {
            return table.Where(index, values);
        }
    }
}

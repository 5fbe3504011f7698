// Stands in for Lex.Db (the embedded object database the SDK core stores its pages, sessions and user attributes in).
// Only the members the SDK calls: a database is a folder, each mapped type a table kept as a JSON file in it;
// a table has one key and named indexes that are queried by value.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;

namespace Lex.Db
{
    public class DbInstance : IDisposable
    {
        /// <summary>The app's local folder (the phone stand-in's), under which each database folder is made.</summary>
        public static string RootFolder { get { return Windows.Storage.ApplicationData.Current.LocalFolder.Path; } }

        private readonly string folder;
        private readonly Dictionary<Type, object> maps = new Dictionary<Type, object>();

        public DbInstance(string path)
        {
            folder = Path.Combine(RootFolder, path);
        }

        public TypeMap<T> Map<T>() where T : class
        {
            var map = new TypeMap<T>(Path.Combine(folder, typeof(T).Name + ".json"));
            maps[typeof(T)] = map;
            return map;
        }

        public void Initialize()
        {
            Directory.CreateDirectory(folder);
        }

        public DbTable<T> Table<T>() where T : class
        {
            object map;
            if (!maps.TryGetValue(typeof(T), out map))
                throw new InvalidOperationException("Type " + typeof(T).Name + " is not mapped");
            return ((TypeMap<T>)map).Table;
        }

        public void Dispose()
        {
        }
    }

    public class TypeMap<T> where T : class
    {
        private readonly string file;
        internal DbTable<T> Table;

        internal TypeMap(string file)
        {
            this.file = file;
        }

        /// <summary>Maps the public properties with the given key; autoGen numbers new rows whose key is 0.</summary>
        public TypeMap<T> Automap<TKey>(Expression<Func<T, TKey>> key, bool autoGen = false)
        {
            Table = DbTable<T>.Open(file, key, autoGen);
            return this;
        }

        public TypeMap<T> WithIndex<I1>(string name, Expression<Func<T, I1>> index)
        {
            Func<T, I1> get = index.Compile();
            Table.Indexes[name] = item => new object[] { get(item) };
            return this;
        }

        public TypeMap<T> WithIndex<I1, I2>(string name, Expression<Func<T, I1>> index1, Expression<Func<T, I2>> index2)
        {
            Func<T, I1> get1 = index1.Compile();
            Func<T, I2> get2 = index2.Compile();
            Table.Indexes[name] = item => new object[] { get1(item), get2(item) };
            return this;
        }
    }
}

// Stand-in for the Parse SDK (the cross-promotion backend), called members only: rows of a class kept in an
// in-process store, queried by class name. Tasks complete at once.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        static readonly List<ParseObject> store = new List<ParseObject>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public ParseObject(string className) { ClassName = className; }
        public string ClassName { get; private set; }
        public object this[string key] { get { return values[key]; } set { values[key] = value; } }
        public bool ContainsKey(string key) { return values.ContainsKey(key); }
        public T Get<T>(string key) { return (T)values[key]; }

        public Task SaveAsync()
        {
            if (!store.Contains(this)) store.Add(this);
            return Task.CompletedTask;
        }

        public static ParseQuery<ParseObject> GetQuery(string className) { return new ParseQuery<ParseObject>(className); }

        internal static IEnumerable<ParseObject> Rows(string className) { return store.Where(r => r.ClassName == className).ToList(); }
        /// <summary>Empties the store (for the host that saves the backend's data).</summary>
        public static void ClearStore() { store.Clear(); }
    }

    public class ParseQuery<T> where T : ParseObject
    {
        readonly string className;
        internal ParseQuery(string className) { this.className = className; }
        public Task<IEnumerable<T>> FindAsync() { return Task.FromResult(ParseObject.Rows(className).Cast<T>()); }
    }

    public class ParseFile
    {
        public ParseFile(string name, byte[] data) { Name = name; Data = data; }
        public string Name { get; private set; }
        public byte[] Data { get; private set; }
    }
}

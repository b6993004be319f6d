using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Transactions;
using System.Xml.Linq;
using Npgsql;
using NpgsqlTypes;

namespace SelviBex.DalLinq
{
    /// <summary>
    /// The data context of the SelviBex database (PostgreSQL through Npgsql). Tables load their rows
    /// when enumerated and are queried with LINQ to objects; SubmitChanges writes the pending
    /// deletes, the changed rows and the inserts. Names are matched to the lower-case PostgreSQL
    /// names without regard to case.
    /// </summary>
    public class SelviBexDataContext : IDisposable
    {
        /// <summary>
        /// One connection serves every command of the context. This is why Query reads all rows
        /// before returning.
        /// </summary>
        readonly NpgsqlConnection conn;
        readonly ITable[] tables;

        public SelviBexDataContext(string connectionString)
        {
            conn = new NpgsqlConnection(connectionString);
            // The order matters: SubmitChanges deletes in reverse order and inserts in this order,
            // so Users and Roles come before UsersInRoles. Key names must equal the property names
            // exactly, case included.
            tables = new ITable[]
            {
                Users = new Table<User>(this, "Users", "UserName"),
                Roles = new Table<Role>(this, "Roles", "RoleName"),
                UsersInRoles = new Table<UsersInRole>(this, "UsersInRoles", "UserName", "RoleName"),
                Configs = new Table<Config>(this, "Configs", "Id"),
                Templates = new Table<Template>(this, "Templates", "TemplateId"),
                LinkTemplates = new Table<LinkTemplate>(this, "LinkTemplates", "TemplateId", "UserName"),
            };
        }

        public Table<User> Users { get; }
        public Table<Role> Roles { get; }
        public Table<UsersInRole> UsersInRoles { get; }
        public Table<Config> Configs { get; }
        public Table<Template> Templates { get; }
        public Table<LinkTemplate> LinkTemplates { get; }

        /// <summary>
        /// Deletes go first (children before parents), then updates and inserts (parents first), in
        /// one transaction: the ambient one when there is one, else its own.
        /// </summary>
        public void SubmitChanges()
        {
            Open();
            // Disposing a transaction that was not committed rolls it back, so a throwing
            // statement undoes the earlier ones. A null in using is allowed.
            using (var tx = Transaction.Current == null ? conn.BeginTransaction() : null)
            {
                // Deletes also drop their rows from the tracked set, so a row that was both
                // changed and deleted gets only the delete.
                foreach (var t in tables.Reverse()) t.SubmitDeletes();
                foreach (var t in tables) t.SubmitUpdatesAndInserts();
                if (tx != null) tx.Commit();
            }
        }

        public void Dispose() => conn.Dispose();

        #region Procedures

        public IEnumerable<LogSysResult> LogSys(string user, string systemId, string computerName) => Call<LogSysResult>("LogSys", user, systemId, computerName);
        public int LogOffSys(string user) => Exec("LogOffSys", user);
        public IEnumerable<IsFormalUserResult> IsFormalUser(string user) => Call<IsFormalUserResult>("IsFormalUser", user);
        public IEnumerable<GetMyTemplateResult> GetMyTemplate(Guid? id, string user) => Call<GetMyTemplateResult>("GetMyTemplate", id, user);
        public IEnumerable<GetMyLinkTemplateResult> GetMyLinkTemplate(Guid? id, string user) => Call<GetMyLinkTemplateResult>("GetMyLinkTemplate", id, user);
        public int DeleteTemplate(Guid id, string user) => Exec("DeleteTemplate", id, user);
        public int DeleteLinkTemplate(Guid id, string owner, string user) => Exec("DeleteLinkTemplate", id, owner, user);
        public IEnumerable<GetMyTemplateResult> GetShareTemplate(string user, int pageSize, int pageIndex) => Call<GetMyTemplateResult>("GetShareTemplate", user, pageSize, pageIndex);
        public IEnumerable<GetShareTemplatePagesResult> GetShareTemplatePages(string user, int pageSize) => Call<GetShareTemplatePagesResult>("GetShareTemplatePages", user, pageSize);
        public IEnumerable<GetMyPupilResult> GetMyPupil(string user) => Call<GetMyPupilResult>("GetMyPupil", user);
        public IEnumerable<GetUserInfoResult> GetUserInfo() => Call<GetUserInfoResult>("GetUserInfo");
        public IEnumerable<SetRefereeResult> SetReferee(string user, string referee) => Call<SetRefereeResult>("SetReferee", user, referee);

        static string CallText(string function, object[] args) => function + "(" + string.Join(", ", args.Select((a, i) => "@p" + i)) + ")";
        IEnumerable<T> Call<T>(string function, params object[] args) where T : new() => Query<T>("select * from " + CallText(function, args), args);
        int Exec(string function, params object[] args)
        {
            // The first column of the first row. No row gives 0; a SQL null makes Convert throw
            // InvalidCastException.
            using (var cmd = Command("select " + CallText(function, args), args))
                return Convert.ToInt32(cmd.ExecuteScalar());
        }

        #endregion

        void Open()
        {
            // Opened on first use, and again whenever it is not open.
            if (conn.State != System.Data.ConnectionState.Open) conn.Open();
        }

        /// <summary>A command with the arguments as parameters @p0, @p1, ...</summary>
        internal NpgsqlCommand Command(string sql, IList<object> args)
        {
            Open();
            var cmd = new NpgsqlCommand(sql, conn);
            for (int i = 0; i < args.Count; i++)
            {
                // An XElement is sent as unformatted text typed xml. Other values go as they are,
                // and null goes as DBNull.
                var x = args[i] as XElement;
                cmd.Parameters.Add(x != null
                    ? new NpgsqlParameter("p" + i, NpgsqlDbType.Xml) { Value = x.ToString(SaveOptions.DisableFormatting) }
                    : new NpgsqlParameter("p" + i, args[i] ?? DBNull.Value));
            }
            return cmd;
        }

        /// <summary>Reads every row before returning, so another command can run while they are used.</summary>
        internal List<T> Query<T>(string sql, IList<object> args) where T : new()
        {
            // Case is ignored because PostgreSQL folds unquoted names to lower case: the column
            // username fills UserName. Association properties have no setter, so they are never
            // filled.
            var props = typeof(T).GetProperties().Where(p => p.CanWrite).ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
            var rows = new List<T>();
            using (var cmd = Command(sql, args))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                {
                    var row = new T();
                    for (int i = 0; i < r.FieldCount; i++)
                        if (props.TryGetValue(r.GetName(i), out var p)) p.SetValue(row, FromDb(r.GetValue(i), p.PropertyType));
                    // Needed before the row is used, so its associations can reach the other
                    // tables.
                    if (row is Entity e) e.Context = this;
                    rows.Add(row);
                }
            return rows;
        }

        static object FromDb(object value, Type type)
        {
            if (value == DBNull.Value) return null;
            // The column comes back as text. Malformed XML makes Parse throw.
            if (type == typeof(XElement)) return XElement.Parse((string)value);
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Covers a column type wider or narrower than the property. For example, a bigint
            // count of 12 becomes an int of 12; a value out of range throws OverflowException.
            return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }
    }

    interface ITable
    {
        void SubmitDeletes();
        void SubmitUpdatesAndInserts();
    }

    /// <summary>
    /// A table: its rows are loaded on every enumeration, and each loaded row is remembered with a
    /// snapshot of its values, so SubmitChanges updates the columns changed since.
    /// </summary>
    public class Table<T> : IEnumerable<T>, ITable where T : class, new()
    {
        // The columns are the properties with a setter; the associations have none.
        static readonly PropertyInfo[] Columns = typeof(T).GetProperties().Where(p => p.CanWrite).ToArray();
        readonly SelviBexDataContext ctx;
        readonly string name;
        readonly int[] keys;
        /// <summary>
        /// Keyed by reference, as the shown entities don't override Equals. Each enumeration makes
        /// new objects, so one database row can be tracked several times, and each copy is compared
        /// on submit.
        /// </summary>
        readonly Dictionary<T, object[]> loaded = new Dictionary<T, object[]>();
        readonly List<T> inserts = new List<T>(), deletes = new List<T>();

        internal Table(SelviBexDataContext ctx, string name, params string[] keys)
        {
            this.ctx = ctx;
            this.name = name;
            // A key name matching no property gives -1 here.
            this.keys = keys.Select(k => Array.FindIndex(Columns, c => c.Name == k)).ToArray();
        }

        /// <summary>
        /// Nothing checks for duplicates: the same object added twice is inserted twice.
        /// </summary>
        public void InsertOnSubmit(T entity) => inserts.Add(entity);

        public void DeleteOnSubmit(T entity) => deletes.Add(entity);

        public IEnumerator<T> GetEnumerator()
        {
            var rows = ctx.Query<T>("select * from " + name, new object[0]);
            // Snapshots are taken after Query has set Context, from the values as read.
            foreach (var row in rows) loaded[row] = Snapshot(row);
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        // XML is compared as text.
        static object[] Snapshot(T row) => Columns.Select(c => c.GetValue(row) is XElement x ? x.ToString() : c.GetValue(row)).ToArray();

        void Run(string sql, IEnumerable<object> args)
        {
            using (var cmd = ctx.Command(sql, args.ToList())) cmd.ExecuteNonQuery();
        }

        /// <summary>" where key1 = @pN and ...", numbering the key values after the first n values.</summary>
        string KeyFilter(int n) => " where " + string.Join(" and ", keys.Select((k, i) => Columns[k].Name + " = @p" + (n + i)));

        void ITable.SubmitDeletes()
        {
            foreach (var row in deletes)
            {
                object[] old;
                // A row loaded here is deleted by its key as read, so a key changed in memory
                // still deletes the stored row. An untracked row uses its current key values.
                var values = loaded.TryGetValue(row, out old) ? old : Snapshot(row);
                Run("delete from " + name + KeyFilter(0), keys.Select(k => values[k]));
                loaded.Remove(row);
            }
            deletes.Clear();
        }

        void ITable.SubmitUpdatesAndInserts()
        {
            // Copied first, because the loop writes to loaded.
            foreach (var row in loaded.Keys.ToList())
            {
                var old = loaded[row];
                var now = Snapshot(row);
                var changed = Enumerable.Range(0, Columns.Length).Where(i => !Equals(old[i], now[i])).ToList();
                if (changed.Count == 0) continue;
                // For example, changing Referee and UserMsg of a User gives "update Users set
                // Referee = @p0, UserMsg = @p1 where UserName = @p2". The key value is the one
                // read, so a changed key still finds the row.
                Run("update " + name + " set " + string.Join(", ", changed.Select((c, i) => Columns[c].Name + " = @p" + i)) + KeyFilter(changed.Count),
                    changed.Select(c => Columns[c].GetValue(row)).Concat(keys.Select(k => old[k])));
                // From now on, only later changes count as changed.
                loaded[row] = now;
            }
            foreach (var row in inserts)
            {
                // Null values are left out, so the columns' defaults apply.
                var cols = Columns.Where(c => c.GetValue(row) != null).ToList();
                Run("insert into " + name + " (" + string.Join(", ", cols.Select(c => c.Name)) + ") values (" +
                    string.Join(", ", cols.Select((c, i) => "@p" + i)) + ")", cols.Select(c => c.GetValue(row)));
                // Lets the inserted row reach related rows, as loaded rows do.
                if (row is Entity e) e.Context = ctx;
                // Tracked from here on, so later changes to the row become updates.
                loaded[row] = Snapshot(row);
            }
            inserts.Clear();
        }
    }
}

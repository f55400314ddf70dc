// Stand-in for the SQL Server EF6 provider (EntityFramework.SqlServer + SqlClient), written for this project
// from EF6's provider contract: a DbCommand over NpgsqlCommand. It takes any DbParameter (the code passes
// System.Data.SqlClient.SqlParameter objects) and runs SQL Server procedure calls ("EXEC [Name] @a,@b",
// "exec name @a", "EXEC[name]", "[name ]", "name @a,@b", bare "name") as "SELECT * FROM name(@a,@b)".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace EFPostgres
{
    public sealed class EFPostgresCommand : DbCommand
    {
        private readonly NpgsqlCommand inner = new NpgsqlCommand();
        private readonly EFPostgresParameterCollection parameters = new EFPostgresParameterCollection();
        private EFPostgresConnection connection;
        private EFPostgresTransaction transaction;
        private List<KeyValuePair<DbParameter, NpgsqlParameter>> outputs;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        // Set for SQL the provider generated itself: no procedure-call rewriting.
        internal bool Generated { get; set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = value == null ? null : value as EFPostgresConnection ?? new EFPostgresConnection((NpgsqlConnection)value); }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (EFPostgresTransaction)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        protected override DbParameter CreateDbParameter()
        {
            // Returns an NpgsqlParameter, where SqlCommand gives a SqlParameter. Convert turns any
            // other DbParameter into an NpgsqlParameter anyway.
            return new NpgsqlParameter();
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        /// <summary>
        /// Does nothing here, whereas SqlCommand.Prepare creates a prepared version of the command
        /// on the server.
        /// </summary>
        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            Build();
            var n = inner.ExecuteNonQuery();
            CopyOutputs();
            return n;
        }

        public override object ExecuteScalar()
        {
            Build();
            var v = inner.ExecuteScalar();
            CopyOutputs();
            return v;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Build();
            var reader = inner.ExecuteReader(behavior);
            // A procedure with several result sets is a function returning (holdable) refcursors: hand out the cursors' rows
            // as the result sets, in order (EF reads the next ones through NextResult), and close the cursors afterwards.
            if (reader.FieldCount == 1 && reader.GetDataTypeName(0) == "refcursor")
            {
                var names = new List<string>();
                while (reader.Read())
                    names.Add("\"" + reader.GetString(0).Replace("\"", "\"\"") + "\"");
                reader.Dispose();
                if (names.Count > 0)
                {
                    var fetch = new NpgsqlCommand(string.Join("; ", names.Select(n => "FETCH ALL IN " + n)), inner.Connection, inner.Transaction);
                    var closed = false;
                    return new EFPostgresDataReader(fetch.ExecuteReader(behavior & ~CommandBehavior.CloseConnection), () =>
                    {
                        if (closed)
                            return;
                        closed = true;
                        CopyOutputs();
                        using (var close = new NpgsqlCommand(string.Join("; ", names.Select(n => "CLOSE " + n)), inner.Connection, inner.Transaction))
                            close.ExecuteNonQuery();
                    });
                }
                reader = inner.ExecuteReader(behavior);
            }
            return new EFPostgresDataReader(reader, CopyOutputs);
        }

        private void Build()
        {
            inner.Connection = connection == null ? null : connection.Inner;
            inner.Transaction = transaction == null ? null : transaction.Inner;
            inner.CommandTimeout = CommandTimeout;
            inner.CommandType = CommandType;
            inner.Parameters.Clear();
            outputs = null;
            string name;
            List<string> args;
            // SqlClient sends such text to SQL Server as written. Here, text that parses as a
            // procedure call runs as a set-returning function, with arguments passed by position
            // in the order the text names them; with "@x = @y" the value side is used.
            if (!Generated && CommandType == CommandType.Text && TryParseProcedureCall(CommandText, out name, out args))
            {
                inner.CommandText = "SELECT * FROM " + name + "(" + string.Join(", ", args.Select(a => "@" + a)) + ")";
                foreach (var a in args)
                {
                    var p = parameters.Find(a);
                    // A name in the text with no matching parameter is sent as NULL here, where
                    // SQL Server would reject the undeclared variable.
                    inner.Parameters.Add(p == null ? new NpgsqlParameter(a, DBNull.Value) : Convert(p, a));
                }
                return;
            }
            inner.CommandText = CommandText;
            foreach (DbParameter p in parameters)
                inner.Parameters.Add(Convert(p, Trim(p.ParameterName)));
        }

        private NpgsqlParameter Convert(DbParameter p, string name)
        {
            NpgsqlParameter np;
            var value = p.Value ?? DBNull.Value;
            if (p is NpgsqlParameter)
            {
                np = ((NpgsqlParameter)p).Clone();
                np.ParameterName = name;
            }
            else
            {
                np = new NpgsqlParameter { ParameterName = name, Direction = p.Direction };
                if (value is string)
                    np.NpgsqlDbType = NpgsqlDbType.Text;
            }
            // A DateTimeOffset is sent as a UTC timestamptz, so its offset is not kept, unlike SQL
            // Server's datetimeoffset, which stores it.
            if (value is DateTimeOffset)
            {
                value = ((DateTimeOffset)value).ToUniversalTime();
                np.NpgsqlDbType = NpgsqlDbType.TimestampTz;
            }
            np.Value = value;
            if (p.Direction != ParameterDirection.Input)
            {
                if (outputs == null)
                    outputs = new List<KeyValuePair<DbParameter, NpgsqlParameter>>();
                outputs.Add(new KeyValuePair<DbParameter, NpgsqlParameter>(p, np));
            }
            return np;
        }

        private void CopyOutputs()
        {
            if (outputs == null)
                return;
            foreach (var o in outputs)
                o.Key.Value = o.Value.Value;
        }

        internal static string Trim(string name)
        {
            return string.IsNullOrEmpty(name) ? name : name.TrimStart('@', ':');
        }

        private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "select", "insert", "update", "delete", "with", "values", "create", "drop", "alter", "set", "do", "call",
            "begin", "commit", "rollback", "truncate", "copy", "explain", "show", "grant", "table", "lock", "vacuum", "analyze"
        };

        // "EXEC [dbo].[Name] @a, @b" / "name @a,@b" / "[name ]" -> name and the argument names in order.
        internal static bool TryParseProcedureCall(string text, out string name, out List<string> args)
        {
            name = null;
            args = new List<string>();
            if (string.IsNullOrWhiteSpace(text))
                return false;
            var s = text.Trim().TrimEnd(';').Trim();
            var i = 0;
            var exec = false;
            if (s.StartsWith("exec", StringComparison.OrdinalIgnoreCase))
            {
                var k = s.StartsWith("execute", StringComparison.OrdinalIgnoreCase) ? 7 : 4;
                if (s.Length > k && (char.IsWhiteSpace(s[k]) || s[k] == '['))
                {
                    exec = true;
                    i = k;
                }
            }
            var parts = new List<string>();
            while (true)
            {
                while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                if (i >= s.Length)
                    return false;
                string part;
                if (s[i] == '[')
                {
                    var end = s.IndexOf(']', i);
                    if (end < 0)
                        return false;
                    part = s.Substring(i + 1, end - i - 1).Trim();
                    i = end + 1;
                }
                else
                {
                    var start = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                    part = s.Substring(start, i - start);
                }
                if (part.Length == 0 || !(char.IsLetter(part[0]) || part[0] == '_'))
                    return false;
                parts.Add(part);
                if (i < s.Length && s[i] == '.')
                {
                    i++;
                    continue;
                }
                break;
            }
            if (!exec && Keywords.Contains(parts[0]))
                return false;
            var rest = s.Substring(i).Trim();
            if (rest.Length > 0)
            {
                if (!exec && !char.IsWhiteSpace(s[i]))
                    return false;
                foreach (var raw in rest.Split(','))
                {
                    var a = raw.Trim();
                    var eq = a.IndexOf('=');
                    if (eq >= 0)
                        a = a.Substring(eq + 1).Trim();
                    var sp = a.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
                    if (sp >= 0)
                        a = a.Substring(0, sp);
                    if (a.Length < 2 || a[0] != '@' || !a.Skip(1).All(c => char.IsLetterOrDigit(c) || c == '_'))
                        return false;
                    args.Add(a.Substring(1));
                }
            }
            name = string.Join(".", parts);
            return true;
        }
    }

    public sealed class EFPostgresParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> items = new List<DbParameter>();

        internal DbParameter Find(string name)
        {
            var i = IndexOf(name);
            return i < 0 ? null : items[i];
        }

        public override int Count { get { return items.Count; } }
        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }

        public override int Add(object value)
        {
            items.Add((DbParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var v in values)
                Add(v);
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override bool Contains(object value)
        {
            return items.Contains((DbParameter)value);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public override int IndexOf(object value)
        {
            return items.IndexOf((DbParameter)value);
        }

        public override int IndexOf(string parameterName)
        {
            var n = EFPostgresCommand.Trim(parameterName);
            var i = items.FindIndex(p => EFPostgresCommand.Trim(p.ParameterName) == n);
            return i >= 0 ? i : items.FindIndex(p => string.Equals(EFPostgresCommand.Trim(p.ParameterName), n, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            items.Insert(index, (DbParameter)value);
        }

        public override void Remove(object value)
        {
            items.Remove((DbParameter)value);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            items.RemoveAt(IndexOf(parameterName));
        }

        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            var i = IndexOf(parameterName);
            if (i < 0)
                throw new IndexOutOfRangeException(parameterName);
            return items[i];
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            items[IndexOf(parameterName)] = value;
        }
    }
}

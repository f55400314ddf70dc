// Stand-in for the SQL Server EF6 provider (EntityFramework.SqlServer + SqlClient), written for this project
// from EF6's provider contract: a data reader over Npgsql's that hands out values as SQL Server would
// (DateTimeOffset for timestamptz columns; numeric conversions where EF asks for another numeric type).
// SQL Server runs a second command while a reader is open (multiple active result sets, which EF6's
// database-first connection strings turn on); a PostgreSQL connection does not, so every result set is read
// in full when the command runs and the connection is free again before the caller reads the first row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Npgsql;

namespace EFPostgres
{
    public sealed class EFPostgresDataReader : DbDataReader
    {
        private sealed class ResultSet
        {
            public string[] Names;
            public string[] TypeNames;
            public Type[] Types;
            public List<object[]> Rows = new List<object[]>();
        }

        private readonly List<ResultSet> results = new List<ResultSet>();
        private readonly Action onClose;
        private readonly int recordsAffected;
        private readonly int depth;
        private int current;
        private int row = -1;
        private bool closed;

        internal EFPostgresDataReader(NpgsqlDataReader inner, Action onClose)
        {
            this.onClose = onClose;
            using (inner)
            {
                do
                {
                    var set = new ResultSet { Names = new string[inner.FieldCount], TypeNames = new string[inner.FieldCount], Types = new Type[inner.FieldCount] };
                    for (var k = 0; k < set.Names.Length; k++)
                    {
                        set.Names[k] = inner.GetName(k);
                        set.TypeNames[k] = inner.GetDataTypeName(k);
                        set.Types[k] = set.TypeNames[k] == "timestamp with time zone" ? typeof(DateTimeOffset) : inner.GetFieldType(k);
                    }
                    while (inner.Read())
                    {
                        var values = new object[set.Names.Length];
                        for (var k = 0; k < values.Length; k++)
                        {
                            var v = inner.GetValue(k);
                            values[k] = v is DateTime && set.Types[k] == typeof(DateTimeOffset) ? new DateTimeOffset((DateTime)v) : v;
                        }
                        set.Rows.Add(values);
                    }
                    results.Add(set);
                }
                while (inner.NextResult());
                recordsAffected = inner.RecordsAffected;
                depth = inner.Depth;
            }
        }

        private ResultSet Set { get { return results[current]; } }

        public override int Depth { get { return depth; } }
        public override int FieldCount { get { return current < results.Count ? Set.Names.Length : 0; } }
        public override bool HasRows { get { return current < results.Count && Set.Rows.Count > 0; } }
        public override bool IsClosed { get { return closed; } }
        public override int RecordsAffected { get { return recordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override bool Read()
        {
            // A closed reader just gives false here, unlike SqlDataReader, which throws
            // InvalidOperationException when Read or NextResult is called after Close.
            if (closed || current >= results.Count || row >= Set.Rows.Count)
                return false;
            return ++row < Set.Rows.Count;
        }

        public override bool NextResult()
        {
            row = -1;
            return !closed && ++current < results.Count;
        }

        public override void Close()
        {
            closed = true;
            onClose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !closed)
                Close();
            base.Dispose(disposing);
        }

        public override DataTable GetSchemaTable()
        {
            // This stub has no schema table, unlike SqlDataReader, which returns a DataTable
            // describing each column.
            throw new NotSupportedException();
        }

        public override string GetName(int ordinal) { return Set.Names[ordinal]; }

        // PostgreSQL cuts names at 63 characters, so a function returns a longer column under its first 54
        // characters, '_' and the first 8 hex digits of the MD5 of the full name: it is found by either name.
        public override int GetOrdinal(string name)
        {
            var key = name.Length > 63 ? ShortName(name) : name;
            var i = Array.IndexOf(Set.Names, key);
            if (i < 0)
                i = Array.FindIndex(Set.Names, n => string.Equals(n, key, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
                throw new IndexOutOfRangeException("Field not found in row: " + name);
            return i;
        }

        private static string ShortName(string name)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(name));
                return name.Substring(0, 54) + "_" + BitConverter.ToString(hash, 0, 4).Replace("-", "").ToLowerInvariant();
            }
        }
        public override string GetDataTypeName(int ordinal) { return Set.TypeNames[ordinal]; }
        public override bool IsDBNull(int ordinal) { return GetValue(ordinal) is DBNull; }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int ordinal) { return Set.Types[ordinal]; }

        public override object GetValue(int ordinal)
        {
            if (row < 0 || row >= Set.Rows.Count)
                throw new InvalidOperationException("No row is available.");
            return Set.Rows[row][ordinal];
        }

        public override int GetValues(object[] values)
        {
            var n = Math.Min(values.Length, FieldCount);
            for (var i = 0; i < n; i++)
                values[i] = GetValue(i);
            return n;
        }

        public override T GetFieldValue<T>(int ordinal)
        {
            var v = GetValue(ordinal);
            if (v is T)
                return (T)v;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (v is DBNull)
            {
                if (type != typeof(T) || !typeof(T).IsValueType)
                    return default(T);
                throw new InvalidCastException("Column " + ordinal + " is NULL.");
            }
            if (type == typeof(DateTimeOffset) && v is DateTime)
                return (T)(object)new DateTimeOffset((DateTime)v);
            if (type.IsEnum)
                return (T)Enum.ToObject(type, v);
            return (T)System.Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
        }

        public override bool GetBoolean(int ordinal) { return System.Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return System.Convert.ToByte(GetValue(ordinal)); }
        public override short GetInt16(int ordinal) { return System.Convert.ToInt16(GetValue(ordinal)); }
        /// <summary>
        /// The typed getters convert whatever value is stored through System.Convert, so an int8
        /// column can be read with GetInt32 and a number with GetString; SqlDataReader does no such
        /// conversion and throws InvalidCastException when the column type differs.
        /// </summary>
        public override int GetInt32(int ordinal) { return System.Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return System.Convert.ToInt64(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return System.Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return System.Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return System.Convert.ToSingle(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return System.Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
        public override char GetChar(int ordinal) { return System.Convert.ToChar(GetValue(ordinal)); }

        public override DateTime GetDateTime(int ordinal)
        {
            var v = GetValue(ordinal);
            // A timestamptz value, held as DateTimeOffset, is read here as its DateTime part with
            // the offset dropped, unlike SqlDataReader, which throws InvalidCastException when
            // GetDateTime is called on a datetimeoffset column.
            return v is DateTimeOffset ? ((DateTimeOffset)v).DateTime : System.Convert.ToDateTime(v);
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return Copy((byte[])GetValue(ordinal), dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return Copy(GetString(ordinal).ToCharArray(), dataOffset, buffer, bufferOffset, length);
        }

        private static long Copy<T>(T[] data, long dataOffset, T[] buffer, int bufferOffset, int length)
        {
            if (buffer == null)
                return data.Length;
            var n = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, n);
            return n;
        }
    }
}

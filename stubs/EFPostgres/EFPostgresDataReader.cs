// Stand-in for the SQL Server EF6 provider (EntityFramework.SqlServer + SqlClient), written for this project
// from EF6's provider contract: a data reader over Npgsql's that hands out values as SQL Server would
// (DateTimeOffset for timestamptz columns; numeric conversions where EF asks for another numeric type).
using System;
using System.Collections;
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
        private readonly NpgsqlDataReader inner;
        private readonly Action onClose;
        private bool[] offsets;

        internal EFPostgresDataReader(NpgsqlDataReader inner, Action onClose)
        {
            this.inner = inner;
            this.onClose = onClose;
        }

        private bool IsOffset(int i)
        {
            if (offsets == null)
            {
                offsets = new bool[inner.FieldCount];
                for (var k = 0; k < offsets.Length; k++)
                    offsets[k] = inner.GetDataTypeName(k) == "timestamp with time zone";
            }
            return offsets[i];
        }

        public override int Depth { get { return inner.Depth; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override bool Read()
        {
            return inner.Read();
        }

        public override bool NextResult()
        {
            offsets = null;
            return inner.NextResult();
        }

        public override void Close()
        {
            inner.Close();
            onClose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
                onClose();
            }
            base.Dispose(disposing);
        }

        public override DataTable GetSchemaTable()
        {
            return inner.GetSchemaTable();
        }

        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        // PostgreSQL cuts names at 63 characters, so a function returns a longer column under its first 54
        // characters, '_' and the first 8 hex digits of the MD5 of the full name: it is found by either name.
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name.Length > 63 ? ShortName(name) : name); }

        private static string ShortName(string name)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(name));
                return name.Substring(0, 54) + "_" + BitConverter.ToString(hash, 0, 4).Replace("-", "").ToLowerInvariant();
            }
        }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        public override Type GetFieldType(int ordinal)
        {
            return IsOffset(ordinal) ? typeof(DateTimeOffset) : inner.GetFieldType(ordinal);
        }

        public override object GetValue(int ordinal)
        {
            var v = inner.GetValue(ordinal);
            if (v is DateTime && IsOffset(ordinal))
                return new DateTimeOffset((DateTime)v);
            return v;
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

        private bool Is<T>(int ordinal)
        {
            return inner.GetFieldType(ordinal) == typeof(T);
        }

        public override bool GetBoolean(int ordinal) { return Is<bool>(ordinal) ? inner.GetBoolean(ordinal) : System.Convert.ToBoolean(inner.GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Is<byte>(ordinal) ? inner.GetByte(ordinal) : System.Convert.ToByte(inner.GetValue(ordinal)); }
        public override short GetInt16(int ordinal) { return Is<short>(ordinal) ? inner.GetInt16(ordinal) : System.Convert.ToInt16(inner.GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Is<int>(ordinal) ? inner.GetInt32(ordinal) : System.Convert.ToInt32(inner.GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Is<long>(ordinal) ? inner.GetInt64(ordinal) : System.Convert.ToInt64(inner.GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Is<decimal>(ordinal) ? inner.GetDecimal(ordinal) : System.Convert.ToDecimal(inner.GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Is<double>(ordinal) ? inner.GetDouble(ordinal) : System.Convert.ToDouble(inner.GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Is<float>(ordinal) ? inner.GetFloat(ordinal) : System.Convert.ToSingle(inner.GetValue(ordinal)); }
        public override string GetString(int ordinal) { return Is<string>(ordinal) ? inner.GetString(ordinal) : System.Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(ordinal); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override char GetChar(int ordinal) { return inner.GetChar(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
    }
}

// Stand-in for the SQL Server EF6 provider (EntityFramework.SqlServer), written for this project from EF6's
// provider contract: turns EF6 command trees into PostgreSQL 15 text. Every relational node becomes its own
// SELECT over aliased sub-selects (PostgreSQL flattens them); structured values (rows, entities) are flattened
// into one column per leaf property. Text comparisons go through citext so they stay case-insensitive as on
// SQL Server. Identifiers are quoted, function names are not (they fold to lower case).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace EFPostgres
{
    internal sealed class SqlGenerator
    {
        internal readonly List<NpgsqlParameter> Parameters = new List<NpgsqlParameter>();
        private readonly Dictionary<string, Binding> vars = new Dictionary<string, Binding>();
        private bool dml;
        private int aliases;

        private sealed class Col
        {
            public string Path;
            public string Name;
        }

        private sealed class Rel
        {
            public string Text;
            public bool IsTable;
            public List<Col> Cols;

            public string Source { get { return IsTable ? Text : "(" + Text + ")"; } }
        }

        private sealed class Binding
        {
            public string Alias;
            public List<Col> Cols;
        }

        internal string Generate(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                foreach (var p in tree.Parameters)
                    AddParameter(p.Key, p.Value, null, ParameterDirection.Input);
                var rel = Relation(query.Query);
                if (!rel.IsTable)
                    return rel.Text;
                var a = Alias();
                return "SELECT " + ColumnList(a, rel.Cols) + " FROM " + rel.Source + " AS " + a;
            }
            dml = true;
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
                return Insert(insert);
            var update = tree as DbUpdateCommandTree;
            if (update != null)
                return Update(update);
            var delete = tree as DbDeleteCommandTree;
            if (delete != null)
                return Delete(delete);
            var function = tree as DbFunctionCommandTree;
            if (function != null)
                return FunctionCall(function);
            throw new NotSupportedException("EFPostgres: command tree " + tree.GetType().Name);
        }

        // ---------- modification and function commands ----------

        private string Target(DbExpressionBinding target)
        {
            var set = ((DbScanExpression)target.Expression).Target;
            vars[target.VariableName] = new Binding
            {
                Alias = "t",
                Cols = Leaves(set.ElementType, "").Select(l => new Col { Path = l.Key, Name = l.Key }).ToList()
            };
            return TableName(set) + " AS t";
        }

        private string Insert(DbInsertCommandTree tree)
        {
            var sql = new StringBuilder("INSERT INTO ").Append(Target(tree.Target));
            var clauses = tree.SetClauses.Cast<DbSetClause>().ToList();
            if (clauses.Count == 0)
                sql.Append(" DEFAULT VALUES");
            else
                sql.Append(" (").Append(string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name))))
                    .Append(") VALUES (").Append(string.Join(", ", clauses.Select(c => Value(c)))).Append(")");
            // Server-generated values come back through RETURNING on the same statement, whereas
            // the SQL Server provider follows the INSERT or UPDATE with a separate SELECT of those
            // columns for the affected row.
            return sql.Append(Returning(tree.Returning)).ToString();
        }

        private string Update(DbUpdateCommandTree tree)
        {
            var sql = new StringBuilder("UPDATE ").Append(Target(tree.Target)).Append(" SET ");
            var clauses = tree.SetClauses.Cast<DbSetClause>().ToList();
            if (clauses.Count == 0)
            {
                // nothing to set (EF only checks the row): set the first key column to itself
                var key = ((EntityTypeBase)((DbScanExpression)tree.Target.Expression).Target.ElementType).KeyMembers[0].Name;
                // Where the SQL Server provider assigns to a declared variable, this writes the
                // first key column back to itself, so the row is still matched and counted without
                // being changed.
                sql.Append(Quote(key)).Append(" = t.").Append(Quote(key));
            }
            else
                sql.Append(string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name) + " = " + Value(c))));
            sql.Append(" WHERE ").Append(Scalar(tree.Predicate));
            return sql.Append(Returning(tree.Returning)).ToString();
        }

        private string Delete(DbDeleteCommandTree tree)
        {
            return "DELETE FROM " + Target(tree.Target) + " WHERE " + Scalar(tree.Predicate);
        }

        private string Value(DbSetClause clause)
        {
            var constant = clause.Value as DbConstantExpression;
            if (constant != null)
                return AddParameter("p" + Parameters.Count, clause.Property.ResultType, constant.Value, ParameterDirection.Input);
            if (clause.Value.ExpressionKind == DbExpressionKind.Null)
                return "NULL";
            return Scalar(clause.Value);
        }

        private string Returning(DbExpression returning)
        {
            if (returning == null)
                return "";
            var row = (DbNewInstanceExpression)returning;
            var members = Members(row.ResultType.EdmType);
            return " RETURNING " + string.Join(", ", row.Arguments.Select((a, i) => Scalar(a) + " AS " + Quote(members[i].Name)));
        }

        private string FunctionCall(DbFunctionCommandTree tree)
        {
            var function = tree.EdmFunction;
            var args = new List<string>();
            foreach (var p in function.Parameters)
            {
                var direction = p.Mode == ParameterMode.Out ? ParameterDirection.Output
                    : p.Mode == ParameterMode.InOut ? ParameterDirection.InputOutput
                    : p.Mode == ParameterMode.ReturnValue ? ParameterDirection.ReturnValue : ParameterDirection.Input;
                var name = AddParameter(p.Name, p.TypeUsage, null, direction);
                if (direction == ParameterDirection.Input || direction == ParameterDirection.InputOutput)
                    args.Add(name);
            }
            // The SQL Server provider runs the function as a stored procedure by name; here it
            // becomes a SELECT over the function's result, and only input and input-output
            // parameters are passed as arguments, while output and return-value parameters are
            // only added to the parameter list.
            return "SELECT * FROM " + FunctionName(function) + "(" + string.Join(", ", args) + ")";
        }

        private string AddParameter(string name, TypeUsage type, object value, ParameterDirection direction)
        {
            var p = new NpgsqlParameter { ParameterName = name, Direction = direction };
            var dbType = DbType(type);
            if (dbType.HasValue)
                p.NpgsqlDbType = dbType.Value;
            // The value is converted to UTC, so its original offset is lost because timestamptz
            // stores no offset, unlike SQL Server's datetimeoffset, which keeps it.
            if (value is DateTimeOffset)
                value = ((DateTimeOffset)value).ToUniversalTime();
            p.Value = value ?? DBNull.Value;
            Parameters.Add(p);
            return "@" + name;
        }

        private static NpgsqlDbType? DbType(TypeUsage type)
        {
            var p = Primitive(type);
            if (p == null)
                return null;
            switch (p.NamespaceName == "Edm" ? "" : p.Name)
            {
                case "citext": return NpgsqlDbType.Citext;
                case "varchar": return NpgsqlDbType.Varchar;
                case "date": return NpgsqlDbType.Date;
            }
            switch (p.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                // Byte values map to smallint, since PostgreSQL has no one-byte integer, where SQL
                // Server uses tinyint.
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.String: return NpgsqlDbType.Text;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                // Time maps to interval here rather than to SQL Server's time type, so a TimeSpan
                // is sent as a duration and not as a time of day.
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Interval;
            }
            return null;
        }

        // ---------- relations ----------

        private string Alias()
        {
            return "a" + (++aliases);
        }

        private Binding Bind(string variable, string alias, List<Col> cols)
        {
            Binding old;
            vars.TryGetValue(variable, out old);
            vars[variable] = new Binding { Alias = alias, Cols = cols };
            return old;
        }

        private void Unbind(string variable, Binding old)
        {
            if (old == null)
                vars.Remove(variable);
            else
                vars[variable] = old;
        }

        private static string ColumnList(string alias, List<Col> cols)
        {
            return cols.Count == 0 ? "" : string.Join(", ", cols.Select(c => alias + "." + Quote(c.Name)));
        }

        private static List<Col> Prefixed(string prefix, List<Col> cols)
        {
            return cols.Select(c => new Col { Path = Join(prefix, c.Path), Name = c.Name }).ToList();
        }

        // Gives the output columns unique names and returns "expr AS name" items.
        private static string SelectList(List<KeyValuePair<string, string>> items, out List<Col> cols)
        {
            cols = new List<Col>();
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var list = new List<string>();
            foreach (var item in items)
            {
                var baseName = item.Key.Length == 0 ? "value" : item.Key.Substring(item.Key.LastIndexOf('.') + 1);
                if (baseName.Length > 50)
                    baseName = baseName.Substring(0, 50);
                var name = baseName;
                for (var i = 1; !used.Add(name); i++)
                    name = baseName + i;
                cols.Add(new Col { Path = item.Key, Name = name });
                list.Add(item.Value + " AS " + Quote(name));
            }
            return string.Join(", ", list);
        }

        private Rel Relation(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    {
                        var set = ((DbScanExpression)e).Target;
                        return new Rel
                        {
                            Text = TableName(set),
                            IsTable = true,
                            Cols = Leaves(set.ElementType, "").Select(l => new Col { Path = l.Key, Name = l.Key }).ToList()
                        };
                    }
                case DbExpressionKind.Filter:
                    {
                        var f = (DbFilterExpression)e;
                        var input = Relation(f.Input.Expression);
                        var a = Alias();
                        var old = Bind(f.Input.VariableName, a, input.Cols);
                        var predicate = Scalar(f.Predicate);
                        Unbind(f.Input.VariableName, old);
                        return new Rel { Text = "SELECT " + ColumnList(a, input.Cols) + " FROM " + input.Source + " AS " + a + " WHERE " + predicate, Cols = input.Cols };
                    }
                case DbExpressionKind.Project:
                    {
                        var p = (DbProjectExpression)e;
                        var a = Alias();
                        string order = "";
                        Rel input;
                        var sort = p.Input.Expression as DbSortExpression;
                        if (sort != null)
                        {
                            input = Relation(sort.Input.Expression);
                            var oldSort = Bind(sort.Input.VariableName, a, input.Cols);
                            order = OrderBy(sort.SortOrder);
                            Unbind(sort.Input.VariableName, oldSort);
                        }
                        else
                            input = Relation(p.Input.Expression);
                        var old = Bind(p.Input.VariableName, a, input.Cols);
                        List<Col> cols;
                        var list = SelectList(Flatten(p.Projection, ""), out cols);
                        Unbind(p.Input.VariableName, old);
                        return new Rel { Text = "SELECT " + list + " FROM " + input.Source + " AS " + a + order, Cols = cols };
                    }
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                    {
                        var j = (DbJoinExpression)e;
                        var left = Relation(j.Left.Expression);
                        var right = Relation(j.Right.Expression);
                        string la = Alias(), ra = Alias();
                        var oldLeft = Bind(j.Left.VariableName, la, left.Cols);
                        var oldRight = Bind(j.Right.VariableName, ra, right.Cols);
                        var condition = Scalar(j.JoinCondition);
                        Unbind(j.Right.VariableName, oldRight);
                        Unbind(j.Left.VariableName, oldLeft);
                        var kind = e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : e.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " FULL OUTER JOIN ";
                        return Joined(new[] { j.Left.VariableName, j.Right.VariableName }, new[] { la, ra }, new[] { left, right },
                            left.Source + " AS " + la + kind + right.Source + " AS " + ra + " ON " + condition);
                    }
                case DbExpressionKind.CrossJoin:
                    {
                        var c = (DbCrossJoinExpression)e;
                        var rels = c.Inputs.Select(i => Relation(i.Expression)).ToArray();
                        var names = rels.Select(r => Alias()).ToArray();
                        return Joined(c.Inputs.Select(i => i.VariableName).ToArray(), names, rels,
                            string.Join(" CROSS JOIN ", rels.Select((r, i) => r.Source + " AS " + names[i])));
                    }
                case DbExpressionKind.CrossApply:
                case DbExpressionKind.OuterApply:
                    {
                        var ap = (DbApplyExpression)e;
                        var left = Relation(ap.Input.Expression);
                        var la = Alias();
                        var old = Bind(ap.Input.VariableName, la, left.Cols);
                        var right = Relation(ap.Apply.Expression);
                        Unbind(ap.Input.VariableName, old);
                        var ra = Alias();
                        var source = right.IsTable ? "(SELECT * FROM " + right.Text + ")" : right.Source;
                        var from = left.Source + " AS " + la + (e.ExpressionKind == DbExpressionKind.CrossApply
                            ? " CROSS JOIN LATERAL " + source + " AS " + ra
                            : " LEFT JOIN LATERAL " + source + " AS " + ra + " ON TRUE");
                        return Joined(new[] { ap.Input.VariableName, ap.Apply.VariableName }, new[] { la, ra }, new[] { left, right }, from);
                    }
                case DbExpressionKind.GroupBy:
                    {
                        var g = (DbGroupByExpression)e;
                        var input = Relation(g.Input.Expression);
                        var a = Alias();
                        var old = Bind(g.Input.VariableName, a, input.Cols);
                        var oldGroup = Bind(g.Input.GroupVariableName, a, input.Cols);
                        var members = Members(((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType);
                        var items = new List<KeyValuePair<string, string>>();
                        var groupBy = new List<string>();
                        for (var i = 0; i < g.Keys.Count; i++)
                        {
                            foreach (var item in Flatten(g.Keys[i], members[i].Name))
                            {
                                items.Add(item);
                                groupBy.Add(g.Keys[i] is DbConstantExpression ? "(" + item.Value + ")" : item.Value);
                            }
                        }
                        for (var i = 0; i < g.Aggregates.Count; i++)
                            items.Add(new KeyValuePair<string, string>(members[g.Keys.Count + i].Name, Aggregate(g.Aggregates[i])));
                        Unbind(g.Input.GroupVariableName, oldGroup);
                        Unbind(g.Input.VariableName, old);
                        List<Col> cols;
                        var list = SelectList(items, out cols);
                        return new Rel
                        {
                            Text = "SELECT " + list + " FROM " + input.Source + " AS " + a + (groupBy.Count > 0 ? " GROUP BY " + string.Join(", ", groupBy) : ""),
                            Cols = cols
                        };
                    }
                case DbExpressionKind.Sort:
                    {
                        var s = (DbSortExpression)e;
                        return Sorted(s.Input, s.SortOrder, "");
                    }
                case DbExpressionKind.Skip:
                    {
                        var s = (DbSkipExpression)e;
                        return Sorted(s.Input, s.SortOrder, " OFFSET " + Scalar(s.Count));
                    }
                case DbExpressionKind.Limit:
                    {
                        var l = (DbLimitExpression)e;
                        var limit = " LIMIT " + Scalar(l.Limit);
                        var sort = l.Argument as DbSortExpression;
                        if (sort != null)
                            return Sorted(sort.Input, sort.SortOrder, limit);
                        var skip = l.Argument as DbSkipExpression;
                        if (skip != null)
                            return Sorted(skip.Input, skip.SortOrder, " OFFSET " + Scalar(skip.Count) + limit);
                        var input = Relation(l.Argument);
                        var a = Alias();
                        return new Rel { Text = "SELECT " + ColumnList(a, input.Cols) + " FROM " + input.Source + " AS " + a + limit, Cols = input.Cols };
                    }
                case DbExpressionKind.Distinct:
                    {
                        var input = Relation(((DbDistinctExpression)e).Argument);
                        var a = Alias();
                        return new Rel { Text = "SELECT DISTINCT " + ColumnList(a, input.Cols) + " FROM " + input.Source + " AS " + a, Cols = input.Cols };
                    }
                case DbExpressionKind.UnionAll:
                case DbExpressionKind.Except:
                case DbExpressionKind.Intersect:
                    {
                        var b = (DbBinaryExpression)e;
                        var left = Relation(b.Left);
                        var right = Relation(b.Right);
                        string la = Alias(), ra = Alias();
                        var op = e.ExpressionKind == DbExpressionKind.UnionAll ? " UNION ALL " : e.ExpressionKind == DbExpressionKind.Except ? " EXCEPT " : " INTERSECT ";
                        var rightList = string.Join(", ", right.Cols.Select((c, i) => ra + "." + Quote(c.Name) + " AS " + Quote(left.Cols[i].Name)));
                        return new Rel
                        {
                            Text = "SELECT " + ColumnList(la, left.Cols) + " FROM " + left.Source + " AS " + la + op + "SELECT " + rightList + " FROM " + right.Source + " AS " + ra,
                            Cols = left.Cols
                        };
                    }
                case DbExpressionKind.NewInstance:
                    {
                        var n = (DbNewInstanceExpression)e;
                        var element = ((CollectionType)n.ResultType.EdmType).TypeUsage;
                        List<Col> cols;
                        if (n.Arguments.Count == 0)
                        {
                            var list = SelectList(Leaves(element.EdmType, "").Select(l => new KeyValuePair<string, string>(l.Key, "CAST(NULL AS " + StoreType(l.Value) + ")")).ToList(), out cols);
                            return new Rel { Text = "SELECT " + list + " WHERE FALSE", Cols = cols };
                        }
                        var rows = n.Arguments.Select(arg => "SELECT " + SelectList(Flatten(arg, ""), out cols)).ToList();
                        SelectList(Flatten(n.Arguments[0], ""), out cols);
                        return new Rel { Text = string.Join(" UNION ALL ", rows), Cols = cols };
                    }
                case DbExpressionKind.Function:
                    {
                        var f = (DbFunctionExpression)e;
                        var element = ((CollectionType)f.ResultType.EdmType).TypeUsage;
                        return new Rel
                        {
                            Text = FunctionName(f.Function) + "(" + string.Join(", ", f.Arguments.Select(Scalar)) + ")",
                            IsTable = true,
                            Cols = Leaves(element.EdmType, "").Select(l => new Col { Path = l.Key, Name = l.Key }).ToList()
                        };
                    }
            }
            throw new NotSupportedException("EFPostgres: relational expression " + e.ExpressionKind);
        }

        private Rel Joined(string[] variables, string[] aliases, Rel[] rels, string from)
        {
            var items = new List<KeyValuePair<string, string>>();
            for (var i = 0; i < rels.Length; i++)
                foreach (var c in rels[i].Cols)
                    items.Add(new KeyValuePair<string, string>(Join(variables[i], c.Path), aliases[i] + "." + Quote(c.Name)));
            List<Col> cols;
            var list = SelectList(items, out cols);
            return new Rel { Text = "SELECT " + list + " FROM " + from, Cols = cols };
        }

        private Rel Sorted(DbExpressionBinding input, IList<DbSortClause> keys, string tail)
        {
            var rel = Relation(input.Expression);
            var a = Alias();
            var old = Bind(input.VariableName, a, rel.Cols);
            var order = OrderBy(keys);
            Unbind(input.VariableName, old);
            return new Rel { Text = "SELECT " + ColumnList(a, rel.Cols) + " FROM " + rel.Source + " AS " + a + order + tail, Cols = rel.Cols };
        }

        private string OrderBy(IList<DbSortClause> keys)
        {
            var list = keys.Where(k => !(k.Expression is DbConstantExpression))
                .Select(k => Scalar(k.Expression) + (k.Ascending ? " ASC NULLS FIRST" : " DESC NULLS LAST")).ToList();
            return list.Count == 0 ? "" : " ORDER BY " + string.Join(", ", list);
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var f = aggregate as DbFunctionAggregate;
            if (f == null)
                throw new NotSupportedException("EFPostgres: group aggregate");
            var arg = (f.Distinct ? "DISTINCT " : "") + Scalar(f.Arguments[0]);
            string sql;
            switch (f.Function.Name)
            {
                case "Count":
                case "BigCount": sql = "count(" + arg + ")"; break;
                case "Sum": sql = "sum(" + arg + ")"; break;
                case "Avg": sql = "avg(" + arg + ")"; break;
                case "Min": sql = "min(" + arg + ")"; break;
                case "Max": sql = "max(" + arg + ")"; break;
                case "StDev": sql = "stddev_samp(" + arg + ")"; break;
                case "StDevP": sql = "stddev_pop(" + arg + ")"; break;
                case "Var": sql = "var_samp(" + arg + ")"; break;
                case "VarP": sql = "var_pop(" + arg + ")"; break;
                default: throw new NotSupportedException("EFPostgres: aggregate " + f.Function.Name);
            }
            return "CAST(" + sql + " AS " + StoreType(aggregate.ResultType) + ")";
        }

        // ---------- structured values ----------

        private static List<EdmMember> Members(EdmType type)
        {
            var row = type as RowType;
            if (row != null)
                return row.Properties.Cast<EdmMember>().ToList();
            var structural = type as StructuralType;
            if (structural != null)
                return structural.Members.OfType<EdmProperty>().Cast<EdmMember>().ToList();
            throw new NotSupportedException("EFPostgres: type " + type.Name);
        }

        private static bool IsStructured(TypeUsage type)
        {
            return type.EdmType is StructuralType;
        }

        // Leaf paths ("A.B") of a type with their types; "" for a primitive.
        private static List<KeyValuePair<string, TypeUsage>> Leaves(EdmType type, string prefix)
        {
            var result = new List<KeyValuePair<string, TypeUsage>>();
            if (!(type is StructuralType))
            {
                result.Add(new KeyValuePair<string, TypeUsage>(prefix, TypeUsage.CreateDefaultTypeUsage(type)));
                return result;
            }
            foreach (var m in Members(type))
            {
                var path = Join(prefix, m.Name);
                if (m.TypeUsage.EdmType is StructuralType)
                    result.AddRange(Leaves(m.TypeUsage.EdmType, path));
                else
                    result.Add(new KeyValuePair<string, TypeUsage>(path, m.TypeUsage));
            }
            return result;
        }

        private static string Join(string prefix, string path)
        {
            return prefix.Length == 0 ? path : path.Length == 0 ? prefix : prefix + "." + path;
        }

        private List<KeyValuePair<string, string>> Flatten(DbExpression e, string prefix)
        {
            if (!IsStructured(e.ResultType))
                return new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>(prefix, Scalar(e)) };
            return Leaves(e.ResultType.EdmType, "").Select(l => new KeyValuePair<string, string>(Join(prefix, l.Key), Leaf(e, l.Key, l.Value))).ToList();
        }

        private string Lookup(string variable, string path)
        {
            Binding b;
            if (!vars.TryGetValue(variable, out b))
                throw new NotSupportedException("EFPostgres: unbound variable " + variable);
            var col = b.Cols.FirstOrDefault(c => c.Path == path);
            if (col == null)
                throw new NotSupportedException("EFPostgres: no column " + path + " in " + variable);
            return b.Alias + "." + Quote(col.Name);
        }

        // The SQL of the leaf at path inside the structured expression e.
        private string Leaf(DbExpression e, string path, TypeUsage leafType)
        {
            if (path.Length == 0)
                return Scalar(e);
            var dot = path.IndexOf('.');
            var head = dot < 0 ? path : path.Substring(0, dot);
            var rest = dot < 0 ? "" : path.Substring(dot + 1);
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.VariableReference:
                    return Lookup(((DbVariableReferenceExpression)e).VariableName, path);
                case DbExpressionKind.Property:
                    {
                        var p = (DbPropertyExpression)e;
                        return Leaf(p.Instance, Join(p.Property.Name, path), leafType);
                    }
                case DbExpressionKind.NewInstance:
                    {
                        var n = (DbNewInstanceExpression)e;
                        var index = Members(n.ResultType.EdmType).FindIndex(m => m.Name == head);
                        return Leaf(n.Arguments[index], rest, leafType);
                    }
                case DbExpressionKind.Null:
                    return "CAST(NULL AS " + StoreType(leafType) + ")";
                case DbExpressionKind.Case:
                    {
                        var c = (DbCaseExpression)e;
                        var sql = new StringBuilder("CASE");
                        for (var i = 0; i < c.When.Count; i++)
                            sql.Append(" WHEN ").Append(Scalar(c.When[i])).Append(" THEN ").Append(Leaf(c.Then[i], path, leafType));
                        return sql.Append(" ELSE ").Append(Leaf(c.Else, path, leafType)).Append(" END").ToString();
                    }
                case DbExpressionKind.Element:
                    {
                        var rel = Relation(((DbElementExpression)e).Argument);
                        var a = Alias();
                        var col = rel.Cols.First(c => c.Path == path);
                        return "(SELECT " + a + "." + Quote(col.Name) + " FROM " + rel.Source + " AS " + a + " LIMIT 1)";
                    }
            }
            throw new NotSupportedException("EFPostgres: structured expression " + e.ExpressionKind);
        }

        // ---------- scalars ----------

        private string Scalar(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    {
                        var c = (DbConstantExpression)e;
                        return dml ? AddParameter("p" + Parameters.Count, c.ResultType, c.Value, ParameterDirection.Input) : Constant(c.Value);
                    }
                case DbExpressionKind.Null:
                    return "CAST(NULL AS " + StoreType(e.ResultType) + ")";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.VariableReference:
                    return Lookup(((DbVariableReferenceExpression)e).VariableName, "");
                case DbExpressionKind.Property:
                    {
                        var p = (DbPropertyExpression)e;
                        return Leaf(p.Instance, p.Property.Name, p.ResultType);
                    }
                case DbExpressionKind.Equals: return Compare((DbComparisonExpression)e, " = ");
                case DbExpressionKind.NotEquals: return Compare((DbComparisonExpression)e, " <> ");
                case DbExpressionKind.LessThan: return Compare((DbComparisonExpression)e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Compare((DbComparisonExpression)e, " <= ");
                case DbExpressionKind.GreaterThan: return Compare((DbComparisonExpression)e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Compare((DbComparisonExpression)e, " >= ");
                case DbExpressionKind.And: return Binary((DbBinaryExpression)e, " AND ");
                case DbExpressionKind.Or: return Binary((DbBinaryExpression)e, " OR ");
                case DbExpressionKind.Plus: return Arithmetic((DbArithmeticExpression)e, " + ");
                case DbExpressionKind.Minus: return Arithmetic((DbArithmeticExpression)e, " - ");
                case DbExpressionKind.Multiply: return Arithmetic((DbArithmeticExpression)e, " * ");
                case DbExpressionKind.Divide: return Arithmetic((DbArithmeticExpression)e, " / ");
                case DbExpressionKind.Modulo: return Arithmetic((DbArithmeticExpression)e, " % ");
                case DbExpressionKind.Not: return "(NOT " + Scalar(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.UnaryMinus: return "(-" + Scalar(((DbArithmeticExpression)e).Arguments[0]) + ")";
                case DbExpressionKind.IsNull:
                    {
                        var arg = ((DbIsNullExpression)e).Argument;
                        if (!IsStructured(arg.ResultType))
                            return "(" + Scalar(arg) + " IS NULL)";
                        return "(" + string.Join(" AND ", Flatten(arg, "").Select(l => l.Value + " IS NULL")) + ")";
                    }
                case DbExpressionKind.IsEmpty:
                    {
                        var rel = Relation(((DbIsEmptyExpression)e).Argument);
                        return "(NOT EXISTS (SELECT 1 FROM " + rel.Source + " AS " + Alias() + "))";
                    }
                case DbExpressionKind.Any:
                case DbExpressionKind.All:
                    {
                        var q = (DbQuantifierExpression)e;
                        var rel = Relation(q.Input.Expression);
                        var a = Alias();
                        var old = Bind(q.Input.VariableName, a, rel.Cols);
                        var predicate = Scalar(q.Predicate);
                        Unbind(q.Input.VariableName, old);
                        return e.ExpressionKind == DbExpressionKind.Any
                            ? "(EXISTS (SELECT 1 FROM " + rel.Source + " AS " + a + " WHERE " + predicate + "))"
                            : "(NOT EXISTS (SELECT 1 FROM " + rel.Source + " AS " + a + " WHERE NOT COALESCE(" + predicate + ", FALSE)))";
                    }
                case DbExpressionKind.Like:
                    {
                        var l = (DbLikeExpression)e;
                        var escape = l.Escape == null || l.Escape.ExpressionKind == DbExpressionKind.Null ? "''" : Scalar(l.Escape);
                        // ILIKE makes the match case-insensitive whatever the collation, where the
                        // SQL Server provider emits LIKE and leaves case to the collation; ESCAPE
                        // '' switches off PostgreSQL's default backslash escape, which SQL
                        // Server's LIKE does not have.
                        return "(CAST(" + Scalar(l.Argument) + " AS text) ILIKE CAST(" + Scalar(l.Pattern) + " AS text) ESCAPE " + escape + ")";
                    }
                case DbExpressionKind.In:
                    {
                        var i = (DbInExpression)e;
                        if (i.List.Count == 0)
                            return "FALSE";
                        var text = IsString(i.Item.ResultType);
                        Func<DbExpression, string> item = x => text ? "CAST(" + Scalar(x) + " AS citext)" : Scalar(x);
                        return "(" + item(i.Item) + " IN (" + string.Join(", ", i.List.Select(item)) + "))";
                    }
                case DbExpressionKind.Case:
                    {
                        var c = (DbCaseExpression)e;
                        var sql = new StringBuilder("(CASE");
                        for (var i = 0; i < c.When.Count; i++)
                            sql.Append(" WHEN ").Append(Scalar(c.When[i])).Append(" THEN ").Append(Scalar(c.Then[i]));
                        return sql.Append(" ELSE ").Append(Scalar(c.Else)).Append(" END)").ToString();
                    }
                case DbExpressionKind.Cast:
                    {
                        var c = (DbCastExpression)e;
                        var arg = Scalar(c.Argument);
                        var to = Primitive(c.ResultType);
                        var from = Primitive(c.Argument.ResultType);
                        if (to != null && from != null && IsInteger(to.PrimitiveTypeKind)
                            && (from.PrimitiveTypeKind == PrimitiveTypeKind.Decimal || from.PrimitiveTypeKind == PrimitiveTypeKind.Double || from.PrimitiveTypeKind == PrimitiveTypeKind.Single))
                            arg = "trunc(" + arg + ")";
                        return "CAST(" + arg + " AS " + StoreType(c.ResultType) + ")";
                    }
                case DbExpressionKind.Function:
                    return Function((DbFunctionExpression)e);
                case DbExpressionKind.Element:
                    return ElementScalar((DbElementExpression)e);
            }
            throw new NotSupportedException("EFPostgres: expression " + e.ExpressionKind);
        }

        private string ElementScalar(DbElementExpression e)
        {
            var rel = Relation(e.Argument);
            var a = Alias();
            return "(SELECT " + a + "." + Quote(rel.Cols[0].Name) + " FROM " + rel.Source + " AS " + a + " LIMIT 1)";
        }

        private string Compare(DbComparisonExpression e, string op)
        {
            string left = Scalar(e.Left), right = Scalar(e.Right);
            if (IsString(e.Left.ResultType) && IsString(e.Right.ResultType))
            {
                // Casting both sides to citext makes string comparison case-insensitive under any
                // collation, while the SQL Server provider emits the plain comparison and relies
                // on the column's collation.
                left = "CAST(" + left + " AS citext)";
                right = "CAST(" + right + " AS citext)";
            }
            return "(" + left + op + right + ")";
        }

        private string Arithmetic(DbArithmeticExpression e, string op)
        {
            return "(" + Scalar(e.Arguments[0]) + op + Scalar(e.Arguments[1]) + ")";
        }

        private string Binary(DbBinaryExpression e, string op)
        {
            return "(" + Scalar(e.Left) + op + Scalar(e.Right) + ")";
        }

        private static bool IsString(TypeUsage t)
        {
            var p = Primitive(t);
            return p != null && p.PrimitiveTypeKind == PrimitiveTypeKind.String;
        }

        private static bool IsInteger(PrimitiveTypeKind k)
        {
            return k == PrimitiveTypeKind.Int16 || k == PrimitiveTypeKind.Int32 || k == PrimitiveTypeKind.Int64 || k == PrimitiveTypeKind.Byte || k == PrimitiveTypeKind.SByte;
        }

        private static PrimitiveType Primitive(TypeUsage t)
        {
            var e = t.EdmType as EnumType;
            return e != null ? e.UnderlyingType : t.EdmType as PrimitiveType;
        }

        private static string Constant(object value)
        {
            var inv = CultureInfo.InvariantCulture;
            if (value == null || value is DBNull)
                return "NULL";
            if (value is string)
                return "'" + ((string)value).Replace("'", "''") + "'";
            if (value is bool)
                return (bool)value ? "TRUE" : "FALSE";
            if (value is int)
                return (int)value < 0 ? "(" + ((int)value).ToString(inv) + ")" : ((int)value).ToString(inv);
            if (value is long)
                return "CAST(" + ((long)value).ToString(inv) + " AS int8)";
            if (value is short || value is byte || value is sbyte)
                return "CAST(" + Convert.ToInt32(value).ToString(inv) + " AS int2)";
            if (value is decimal)
                return "CAST(" + ((decimal)value).ToString(inv) + " AS numeric)";
            if (value is double)
                return "CAST('" + ((double)value).ToString("R", inv) + "' AS float8)";
            if (value is float)
                return "CAST('" + ((float)value).ToString("R", inv) + "' AS float4)";
            // Constants keep six fractional digits to match timestamp's microsecond precision, so
            // the seventh digit of a .NET DateTime, which datetime2 on SQL Server can hold, is
            // dropped.
            if (value is DateTime)
                return "CAST('" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", inv) + "' AS timestamp)";
            if (value is DateTimeOffset)
                return "CAST('" + ((DateTimeOffset)value).ToString("yyyy-MM-dd HH:mm:ss.ffffffzzz", inv) + "' AS timestamptz)";
            if (value is Guid)
                return "CAST('" + value + "' AS uuid)";
            if (value is TimeSpan)
                return "CAST('" + ((TimeSpan)value).TotalMilliseconds.ToString(inv) + " milliseconds' AS interval)";
            if (value is byte[])
                return "CAST('\\x" + BitConverter.ToString((byte[])value).Replace("-", "") + "' AS bytea)";
            if (value is Enum)
                return Convert.ToInt64(value).ToString(inv);
            throw new NotSupportedException("EFPostgres: constant of type " + value.GetType());
        }

        private static string StoreType(TypeUsage t)
        {
            var p = Primitive(t);
            if (p == null)
                throw new NotSupportedException("EFPostgres: no store type for " + t.EdmType.Name);
            if (p.NamespaceName != "Edm" && p.Name != "numeric")
                return p.Name;
            switch (p.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int64: return "int8";
                case PrimitiveTypeKind.Decimal: return "numeric";
                case PrimitiveTypeKind.Single: return "float4";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.String: return "text";
                case PrimitiveTypeKind.Binary: return "bytea";
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "interval";
            }
            throw new NotSupportedException("EFPostgres: no store type for " + p.PrimitiveTypeKind);
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static string TableName(EntitySetBase set)
        {
            if (!string.IsNullOrEmpty(set.DefiningQuery))
                return "(" + set.DefiningQuery + ")";
            return Quote(string.IsNullOrEmpty(set.Schema) ? "dbo" : set.Schema) + "." + Quote(string.IsNullOrEmpty(set.Table) ? set.Name : set.Table);
        }

        private static string FunctionName(EdmFunction f)
        {
            var name = string.IsNullOrEmpty(f.StoreFunctionNameAttribute) ? f.Name : f.StoreFunctionNameAttribute;
            return f.BuiltInAttribute || string.IsNullOrEmpty(f.Schema) ? name : f.Schema + "." + name;
        }

        // ---------- functions ----------

        private string Function(DbFunctionExpression f)
        {
            var fn = f.Function;
            var a = f.Arguments.Select(Scalar).ToList();
            if (fn.NamespaceName == "Edm")
                return Canonical(fn.Name, a, f);
            if (fn.NamespaceName == "SqlServer" && fn.BuiltInAttribute)
                return SqlServerFunction(fn.Name, a, f);
            if (fn.NiladicFunctionAttribute)
                return FunctionName(fn);
            return FunctionName(fn) + "(" + string.Join(", ", a) + ")";
        }

        private static string DatePart(string part, string arg)
        {
            return "CAST(date_part('" + part + "', " + arg + ") AS int4)";
        }

        private static string Add(string arg, string n, string unit)
        {
            return "(" + arg + " + (" + n + ") * INTERVAL '1 " + unit + "')";
        }

        private static string Diff(string a, string b, string unit, int seconds)
        {
            return "CAST(floor((extract(epoch FROM date_trunc('" + unit + "', " + b + ")) - extract(epoch FROM date_trunc('" + unit + "', " + a + "))) / " + seconds + ") AS int4)";
        }

        private string Canonical(string name, List<string> a, DbFunctionExpression f)
        {
            switch (name)
            {
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                // Contains, StartsWith and EndsWith fold both sides with lower and search with
                // strpos or right, instead of the LIKE or CHARINDEX that the SQL Server provider
                // emits; for example, Contains("Hello", "ELL") becomes strpos('hello', 'ell') = 2,
                // which is greater than 0, so it is true.
                case "Contains": return "(strpos(lower(" + a[0] + "), lower(" + a[1] + ")) > 0)";
                case "StartsWith": return "(strpos(lower(" + a[0] + "), lower(" + a[1] + ")) = 1)";
                case "EndsWith": return "(right(lower(" + a[0] + "), char_length(" + a[1] + ")) = lower(" + a[1] + "))";
                case "IndexOf": return "strpos(lower(" + a[1] + "), lower(" + a[0] + "))";
                case "Length": return "char_length(" + a[0] + ")";
                case "Substring": return "substr(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Left": return "left(" + a[0] + ", " + a[1] + ")";
                case "Right": return "right(" + a[0] + ", " + a[1] + ")";
                case "Trim": return "btrim(" + a[0] + ")";
                case "LTrim": return "ltrim(" + a[0] + ")";
                case "RTrim": return "rtrim(" + a[0] + ")";
                case "ToUpper": return "upper(" + a[0] + ")";
                case "ToLower": return "lower(" + a[0] + ")";
                case "Replace": return "replace(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Reverse": return "reverse(" + a[0] + ")";
                case "Year": return DatePart("year", a[0]);
                case "Month": return DatePart("month", a[0]);
                case "Day": return DatePart("day", a[0]);
                case "DayOfYear": return DatePart("doy", a[0]);
                case "Hour": return DatePart("hour", a[0]);
                case "Minute": return DatePart("minute", a[0]);
                case "Second": return "CAST(floor(date_part('second', " + a[0] + ")) AS int4)";
                case "Millisecond": return "(CAST(floor(date_part('milliseconds', " + a[0] + ")) AS int4) % 1000)";
                case "GetTotalOffsetMinutes": return "CAST(date_part('timezone', " + a[0] + ") / 60 AS int4)";
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "CAST(now() AT TIME ZONE 'UTC' AS timestamp)";
                case "CurrentDateTimeOffset": return "CURRENT_TIMESTAMP";
                case "TruncateTime": return "CAST(date_trunc('day', " + a[0] + ") AS " + StoreType(f.ResultType) + ")";
                case "CreateDateTime": return "make_timestamp(" + string.Join(", ", a) + ")";
                case "AddYears": return Add(a[0], a[1], "year");
                case "AddMonths": return Add(a[0], a[1], "month");
                case "AddDays": return Add(a[0], a[1], "day");
                case "AddHours": return Add(a[0], a[1], "hour");
                case "AddMinutes": return Add(a[0], a[1], "minute");
                case "AddSeconds": return Add(a[0], a[1], "second");
                case "AddMilliseconds": return Add(a[0], a[1], "millisecond");
                case "DiffYears": return "CAST(date_part('year', " + a[1] + ") - date_part('year', " + a[0] + ") AS int4)";
                case "DiffMonths": return "CAST((date_part('year', " + a[1] + ") - date_part('year', " + a[0] + ")) * 12 + date_part('month', " + a[1] + ") - date_part('month', " + a[0] + ") AS int4)";
                case "DiffDays": return "(CAST(" + a[1] + " AS date) - CAST(" + a[0] + " AS date))";
                case "DiffHours": return Diff(a[0], a[1], "hour", 3600);
                case "DiffMinutes": return Diff(a[0], a[1], "minute", 60);
                case "DiffSeconds": return Diff(a[0], a[1], "second", 1);
                case "Abs": return "abs(" + a[0] + ")";
                case "Floor": return "floor(" + a[0] + ")";
                case "Ceiling": return "ceil(" + a[0] + ")";
                case "Power": return "power(" + a[0] + ", " + a[1] + ")";
                case "Round":
                    return "CAST(round(CAST(" + a[0] + " AS numeric)" + (a.Count > 1 ? ", " + a[1] : "") + ") AS " + StoreType(f.ResultType) + ")";
                case "Truncate":
                    return "CAST(trunc(CAST(" + a[0] + " AS numeric), " + a[1] + ") AS " + StoreType(f.ResultType) + ")";
                case "NewGuid": return "gen_random_uuid()";
            }
            throw new NotSupportedException("EFPostgres: canonical function " + name);
        }

        // SQL Server built-ins reached through System.Data.Entity.SqlServer.SqlFunctions.
        private static string SqlServerFunction(string name, List<string> a, DbFunctionExpression f)
        {
            switch (name)
            {
                case "STR":
                    // The value is rounded to a whole number and left-padded to the length, which
                    // defaults to 10, and any third decimal-places argument is ignored; lpad cuts
                    // a longer result, so 12345 with length 3 gives '123', where SQL Server's STR
                    // keeps the decimals and would return '***'.
                    return "lpad(CAST(round(CAST(" + a[0] + " AS numeric)) AS text), " + (a.Count > 1 ? a[1] : "10") + ")";
                case "REPLICATE":
                    return "repeat(" + a[0] + ", " + a[1] + ")";
                case "DATENAME":
                    {
                        var part = f.Arguments[0] as DbConstantExpression;
                        if (part == null)
                            break;
                        switch (((string)part.Value).ToLowerInvariant())
                        {
                            case "year": case "yy": case "yyyy": return "CAST(" + DatePart("year", a[1]) + " AS text)";
                            case "quarter": case "qq": case "q": return "CAST(" + DatePart("quarter", a[1]) + " AS text)";
                            // to_char with 'Month' or 'Day' gives English names padded to nine
                            // characters, hence btrim, while SQL Server's DATENAME follows the
                            // session language.
                            case "month": case "mm": case "m": return "btrim(to_char(" + a[1] + ", 'Month'))";
                            case "dayofyear": case "dy": case "y": return "CAST(" + DatePart("doy", a[1]) + " AS text)";
                            case "day": case "dd": case "d": return "CAST(" + DatePart("day", a[1]) + " AS text)";
                            // PostgreSQL's week is the ISO week number, while SQL Server's
                            // DATENAME week counts from the week that contains January 1, so dates
                            // near the start or end of a year can give different numbers.
                            case "week": case "wk": case "ww": return "CAST(" + DatePart("week", a[1]) + " AS text)";
                            case "weekday": case "dw": return "btrim(to_char(" + a[1] + ", 'Day'))";
                            case "hour": case "hh": return "CAST(" + DatePart("hour", a[1]) + " AS text)";
                            case "minute": case "mi": case "n": return "CAST(" + DatePart("minute", a[1]) + " AS text)";
                            case "second": case "ss": case "s": return "CAST(CAST(floor(date_part('second', " + a[1] + ")) AS int4) AS text)";
                        }
                        break;
                    }
            }
            throw new NotSupportedException("EFPostgres: SqlServer." + name);
        }
    }
}

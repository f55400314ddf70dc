// Stand-in for the SQL Server EF6 provider (EntityFramework.SqlServer), written for this project from EF6's
// provider contract: the provider manifest (store types for the SSDL, token "15"). Its namespace is "SqlServer"
// so that System.Data.Entity.SqlServer.SqlFunctions (StringConvert = STR, DateName, Replicate) bind to it.
using System;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Xml;

namespace EFPostgres
{
    public sealed class EFPostgresProviderManifest : DbXmlEnabledProviderManifest
    {
        public static readonly EFPostgresProviderManifest Instance = new EFPostgresProviderManifest();

        private const string Strings = "<FacetDescriptions><MaxLength Minimum=\"1\" Maximum=\"1073741823\" DefaultValue=\"1073741823\" Constant=\"false\"/><Unicode DefaultValue=\"true\" Constant=\"true\"/><FixedLength DefaultValue=\"false\" Constant=\"true\"/></FacetDescriptions>";
        private const string Times = "<FacetDescriptions><Precision Minimum=\"0\" Maximum=\"7\" DefaultValue=\"7\" Constant=\"false\"/></FacetDescriptions>";

        /// <summary>
        /// The store type names are PostgreSQL's (int4, text, timestamptz, bytea and so on), where
        /// SqlProviderManifest lists SQL Server's (int, nvarchar, datetime2, varbinary), so an SSDL
        /// naming a SQL Server type finds no entry in GetEdmType; only STR, DATENAME and REPLICATE
        /// are declared as functions, against the many that the SQL Server manifest declares.
        /// </summary>
        private const string Xml =
            "<ProviderManifest Namespace=\"SqlServer\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>" +
            "<Type Name=\"bool\" PrimitiveTypeKind=\"Boolean\"/>" +
            "<Type Name=\"int2\" PrimitiveTypeKind=\"Int16\"/>" +
            "<Type Name=\"int4\" PrimitiveTypeKind=\"Int32\"/>" +
            "<Type Name=\"int8\" PrimitiveTypeKind=\"Int64\"/>" +
            "<Type Name=\"numeric\" PrimitiveTypeKind=\"Decimal\"><FacetDescriptions><Precision Minimum=\"1\" Maximum=\"38\" DefaultValue=\"18\" Constant=\"false\"/><Scale Minimum=\"0\" Maximum=\"38\" DefaultValue=\"2\" Constant=\"false\"/></FacetDescriptions></Type>" +
            "<Type Name=\"float4\" PrimitiveTypeKind=\"Single\"/>" +
            "<Type Name=\"float8\" PrimitiveTypeKind=\"Double\"/>" +
            "<Type Name=\"citext\" PrimitiveTypeKind=\"String\">" + Strings + "</Type>" +
            "<Type Name=\"text\" PrimitiveTypeKind=\"String\">" + Strings + "</Type>" +
            "<Type Name=\"varchar\" PrimitiveTypeKind=\"String\">" + Strings + "</Type>" +
            "<Type Name=\"bytea\" PrimitiveTypeKind=\"Binary\"><FacetDescriptions><MaxLength Minimum=\"1\" Maximum=\"2147483647\" DefaultValue=\"2147483647\" Constant=\"false\"/><FixedLength DefaultValue=\"false\" Constant=\"true\"/></FacetDescriptions></Type>" +
            "<Type Name=\"timestamptz\" PrimitiveTypeKind=\"DateTimeOffset\">" + Times + "</Type>" +
            "<Type Name=\"timestamp\" PrimitiveTypeKind=\"DateTime\">" + Times + "</Type>" +
            "<Type Name=\"date\" PrimitiveTypeKind=\"DateTime\"><FacetDescriptions><Precision Minimum=\"0\" Maximum=\"0\" DefaultValue=\"0\" Constant=\"true\"/></FacetDescriptions></Type>" +
            "<Type Name=\"uuid\" PrimitiveTypeKind=\"Guid\"/>" +
            "</Types><Functions>" +
            "<Function Name=\"STR\" BuiltIn=\"true\"><ReturnType Type=\"String\"/><Parameter Name=\"number\" Type=\"Double\" Mode=\"In\"/></Function>" +
            "<Function Name=\"STR\" BuiltIn=\"true\"><ReturnType Type=\"String\"/><Parameter Name=\"number\" Type=\"Decimal\" Mode=\"In\"/></Function>" +
            "<Function Name=\"STR\" BuiltIn=\"true\"><ReturnType Type=\"String\"/><Parameter Name=\"number\" Type=\"Double\" Mode=\"In\"/><Parameter Name=\"length\" Type=\"Int32\" Mode=\"In\"/></Function>" +
            "<Function Name=\"STR\" BuiltIn=\"true\"><ReturnType Type=\"String\"/><Parameter Name=\"number\" Type=\"Decimal\" Mode=\"In\"/><Parameter Name=\"length\" Type=\"Int32\" Mode=\"In\"/></Function>" +
            "<Function Name=\"DATENAME\" BuiltIn=\"true\"><ReturnType Type=\"String\"/><Parameter Name=\"datepart\" Type=\"String\" Mode=\"In\"/><Parameter Name=\"date\" Type=\"DateTimeOffset\" Mode=\"In\"/></Function>" +
            "<Function Name=\"DATENAME\" BuiltIn=\"true\"><ReturnType Type=\"String\"/><Parameter Name=\"datepart\" Type=\"String\" Mode=\"In\"/><Parameter Name=\"date\" Type=\"DateTime\" Mode=\"In\"/></Function>" +
            "<Function Name=\"REPLICATE\" BuiltIn=\"true\"><ReturnType Type=\"String\"/><Parameter Name=\"string\" Type=\"String\" Mode=\"In\"/><Parameter Name=\"count\" Type=\"Int32\" Mode=\"In\"/></Function>" +
            "</Functions></ProviderManifest>";

        private EFPostgresProviderManifest() : base(XmlReader.Create(new StringReader(Xml)))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var name = storeType.EdmType.Name;
            var edm = StoreTypeNameToEdmPrimitiveType[name];
            Facet f;
            switch (edm.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    return storeType.Facets.TryGetValue(MaxLengthFacetName, false, out f) && !f.IsUnbounded && f.Value != null
                        ? TypeUsage.CreateStringTypeUsage(edm, true, false, (int)f.Value)
                        : TypeUsage.CreateStringTypeUsage(edm, true, false);
                case PrimitiveTypeKind.Binary:
                    return storeType.Facets.TryGetValue(MaxLengthFacetName, false, out f) && !f.IsUnbounded && f.Value != null
                        ? TypeUsage.CreateBinaryTypeUsage(edm, false, (int)f.Value)
                        : TypeUsage.CreateBinaryTypeUsage(edm, false);
                case PrimitiveTypeKind.Decimal:
                    Facet s;
                    if (storeType.Facets.TryGetValue(PrecisionFacetName, false, out f) && f.Value is byte
                        && storeType.Facets.TryGetValue(ScaleFacetName, false, out s) && s.Value is byte)
                        return TypeUsage.CreateDecimalTypeUsage(edm, (byte)f.Value, (byte)s.Value);
                    return TypeUsage.CreateDecimalTypeUsage(edm);
                case PrimitiveTypeKind.DateTime:
                    return TypeUsage.CreateDateTimeTypeUsage(edm, Precision(storeType));
                case PrimitiveTypeKind.DateTimeOffset:
                    return TypeUsage.CreateDateTimeOffsetTypeUsage(edm, Precision(storeType));
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        private static byte? Precision(TypeUsage t)
        {
            Facet f;
            return t.Facets.TryGetValue(PrecisionFacetName, false, out f) && f.Value is byte ? (byte?)f.Value : null;
        }

        /// <summary>
        /// Every string goes to unbounded text and every binary to bytea whatever their MaxLength,
        /// Unicode or FixedLength facets, and Byte goes to int2; SqlProviderManifest picks
        /// nvarchar(n), varchar, char, varbinary(n) or tinyint from those facets, and it also maps
        /// kinds such as Time that throw NotSupportedException here.
        /// </summary>
        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            string name;
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: name = "bool"; break;
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16: name = "int2"; break;
                case PrimitiveTypeKind.Int32: name = "int4"; break;
                case PrimitiveTypeKind.Int64: name = "int8"; break;
                case PrimitiveTypeKind.Single: name = "float4"; break;
                case PrimitiveTypeKind.Double: name = "float8"; break;
                case PrimitiveTypeKind.Guid: name = "uuid"; break;
                case PrimitiveTypeKind.DateTime: name = "timestamp"; break;
                case PrimitiveTypeKind.DateTimeOffset: name = "timestamptz"; break;
                case PrimitiveTypeKind.Binary: return TypeUsage.CreateBinaryTypeUsage(StoreTypeNameToStorePrimitiveType["bytea"], false);
                case PrimitiveTypeKind.String: return TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["text"], true, false);
                case PrimitiveTypeKind.Decimal:
                    Facet p, s;
                    var store = StoreTypeNameToStorePrimitiveType["numeric"];
                    if (edmType.Facets.TryGetValue(PrecisionFacetName, false, out p) && p.Value is byte
                        && edmType.Facets.TryGetValue(ScaleFacetName, false, out s) && s.Value is byte)
                        return TypeUsage.CreateDecimalTypeUsage(store, (byte)p.Value, (byte)s.Value);
                    return TypeUsage.CreateDecimalTypeUsage(store);
                default:
                    throw new NotSupportedException("EFPostgres: no store type for " + kind);
            }
            return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[name]);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // This manifest has no store schema definition or mapping, unlike SqlProviderManifest,
            // which returns that XML to EF's schema tooling.
            throw new NotSupportedException("EFPostgres: no store schema information (" + informationType + ").");
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            // Only '~', '%' and '_' are escaped; SqlProviderManifest also escapes '[' and '^',
            // which SQL Server's LIKE treats as pattern characters.
            return argument.Replace("~", "~~").Replace("%", "~%").Replace("_", "~_");
        }

        public override bool SupportsInExpression()
        {
            return true;
        }
    }
}

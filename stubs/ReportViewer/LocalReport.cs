// Stand-in for Microsoft.Reporting.WebForms (ReportViewer's LocalReport; not served, and no RDLC renderer is).
// Written from the project's calls (ReportGenerator.cs): LocalReport{ReportPath, DataSources, SetParameters,
// Render(7 args)}, ReportDataSource(string, object), ReportParameter(string, string), Warning.
// It does not lay the report out: it reads nothing from the .rdlc (it only checks that the file
// exists, as the real one fails without it) and writes the report's data sources in the asked
// format: "Excel" as a ClosedXML workbook with one sheet per data source (header row of column or
// property names), "PDF" as an iText document with one table per data source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Microsoft.Reporting.WebForms
{
    /// <summary>
    /// Warning has no members in this stub. ReportViewer's Warning carries a code, a message and a
    /// severity.
    /// </summary>
    public class Warning
    {
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new List<string> { value };
        }

        public string Name { get; set; }

        public List<string> Values { get; private set; }
    }

    public class LocalReport
    {
        private readonly Dictionary<string, ReportParameter> parameters = new Dictionary<string, ReportParameter>();

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        public string ReportPath { get; set; }

        public ReportDataSourceCollection DataSources { get; private set; }

        /// <summary>
        /// Parameters are stored and never read when rendering, so they have no effect on the
        /// output. ReportViewer checks them against the report definition and feeds them to its
        /// expressions.
        /// </summary>
        public void SetParameters(ReportParameter parameter)
        {
            parameters[parameter.Name] = parameter;
        }

        /// <summary>
        /// deviceInfo is ignored, and the .rdlc is never read, so no layout, expressions, grouping
        /// or page settings apply. The output holds only the raw rows of each data source, unlike
        /// ReportViewer, which renders the report definition.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            if (string.IsNullOrEmpty(ReportPath) || !File.Exists(ReportPath))
            {
                throw new FileNotFoundException("The report definition could not be found: " + ReportPath, ReportPath);
            }
            encoding = null;
            streams = new string[0];
            warnings = new Warning[0];
            List<Table> tables = DataSources.Select(ToTable).ToList();
            switch ((format ?? string.Empty).ToUpperInvariant())
            {
                // "Excel" gives the same .xlsx workbook as "EXCELOPENXML" here. ReportViewer's
                // "Excel" renderer produces the older binary .xls format instead.
                case "EXCEL":
                case "EXCELOPENXML":
                    mimeType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    fileNameExtension = "xlsx";
                    return RenderExcel(tables);
                case "PDF":
                    mimeType = "application/pdf";
                    fileNameExtension = "pdf";
                    return RenderPdf(tables);
                // Word, image and the other renderers that ReportViewer offers throw
                // NotSupportedException in this stub.
                default:
                    throw new NotSupportedException("Rendering format not supported by this stand-in: " + format);
            }
        }

        private class Table
        {
            public string Name;
            public List<string> Columns = new List<string>();
            public List<object[]> Rows = new List<object[]>();
        }

        private static Table ToTable(ReportDataSource source)
        {
            Table table = new Table { Name = source.Name };
            DataTable dataTable = source.Value as DataTable;
            if (dataTable != null)
            {
                table.Columns.AddRange(dataTable.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                foreach (DataRow row in dataTable.Rows)
                {
                    table.Rows.Add(row.ItemArray);
                }
                return table;
            }
            IEnumerable items = source.Value as IEnumerable;
            if (items == null || source.Value is string)
            {
                items = source.Value == null ? new object[0] : new[] { source.Value };
            }
            List<object> list = items.Cast<object>().ToList();
            Type itemType = source.Value == null ? null : ElementType(source.Value.GetType());
            if ((itemType == null || itemType == typeof(object)) && list.Count > 0 && list[0] != null)
            {
                itemType = list[0].GetType();
            }
            IDictionary<string, object> first = list.FirstOrDefault() as IDictionary<string, object>;
            if (first != null)
            {
                table.Columns.AddRange(first.Keys);
                foreach (IDictionary<string, object> item in list)
                {
                    table.Rows.Add(table.Columns.Select(c => item.ContainsKey(c) ? item[c] : null).ToArray());
                }
                return table;
            }
            PropertyInfo[] properties = itemType == null ? new PropertyInfo[0] : itemType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).ToArray();
            table.Columns.AddRange(properties.Select(p => p.Name));
            foreach (object item in list)
            {
                table.Rows.Add(properties.Select(p => item == null ? null : p.GetValue(item, null)).ToArray());
            }
            return table;
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            Type enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable == null ? null : enumerable.GetGenericArguments()[0];
        }

        private static byte[] RenderExcel(List<Table> tables)
        {
            using (XLWorkbook workbook = new XLWorkbook())
            {
                HashSet<string> used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (Table table in tables)
                {
                    IXLWorksheet sheet = workbook.Worksheets.Add(SheetName(table.Name, used));
                    for (int c = 0; c < table.Columns.Count; c++)
                    {
                        sheet.Cell(1, c + 1).Value = table.Columns[c];
                        sheet.Cell(1, c + 1).Style.Font.Bold = true;
                    }
                    for (int r = 0; r < table.Rows.Count; r++)
                    {
                        for (int c = 0; c < table.Columns.Count; c++)
                        {
                            object value = table.Rows[r][c];
                            if (value == null || value is DBNull)
                            {
                                continue;
                            }
                            if (value is DateTimeOffset)
                            {
                                value = ((DateTimeOffset)value).DateTime;
                            }
                            sheet.Cell(r + 2, c + 1).Value = value;
                        }
                    }
                }
                if (tables.Count == 0)
                {
                    workbook.Worksheets.Add("Report");
                }
                using (MemoryStream stream = new MemoryStream())
                {
                    workbook.SaveAs(stream);
                    return stream.ToArray();
                }
            }
        }

        private static string SheetName(string name, HashSet<string> used)
        {
            string clean = new string((name ?? "Sheet").Where(ch => "[]:*?/\\".IndexOf(ch) < 0).ToArray());
            if (clean.Length == 0)
            {
                clean = "Sheet";
            }
            clean = clean.Length > 31 ? clean.Substring(0, 31) : clean;
            string result = clean;
            for (int i = 2; !used.Add(result); i++)
            {
                string suffix = "_" + i;
                result = (clean.Length + suffix.Length > 31 ? clean.Substring(0, 31 - suffix.Length) : clean) + suffix;
            }
            return result;
        }

        private byte[] RenderPdf(List<Table> tables)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Document document = new Document(PageSize.A4.Rotate(), 20f, 20f, 20f, 20f);
                PdfWriter.GetInstance(document, stream);
                document.Open();
                Font titleFont = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 12);
                Font headerFont = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 7);
                Font cellFont = FontFactory.GetFont(FontFactory.HELVETICA, 7);
                document.Add(new Paragraph(Path.GetFileNameWithoutExtension(ReportPath), titleFont));
                foreach (Table table in tables)
                {
                    document.Add(new Paragraph(table.Name, titleFont));
                    if (table.Columns.Count == 0)
                    {
                        continue;
                    }
                    PdfPTable pdfTable = new PdfPTable(table.Columns.Count) { WidthPercentage = 100, HeaderRows = 1 };
                    foreach (string column in table.Columns)
                    {
                        pdfTable.AddCell(new PdfPCell(new Phrase(column, headerFont)));
                    }
                    foreach (object[] row in table.Rows)
                    {
                        foreach (object value in row)
                        {
                            pdfTable.AddCell(new PdfPCell(new Phrase(value == null || value is DBNull ? string.Empty : Convert.ToString(value), cellFont)));
                        }
                    }
                    document.Add(pdfTable);
                }
                document.Close();
                return stream.ToArray();
            }
        }
    }
}

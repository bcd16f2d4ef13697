/*
 * Exports a list to an .xls file in two steps: SetSavePath fills SavePath from a save dialog, then
 * GenerateExcel builds a single sheet and writes it there. Columns follow the enumeration order of
 * customExportData. A transform callback receives each member name and raw value and returns what
 * the cell shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Common.Utils
{
    /// <summary>
    /// Writes rows to an .xls workbook with NPOI: one header row from customExportData's values,
    /// then one row for each item of dataToExport with the members that customExportData names.
    /// </summary>
    public class ExportToExcelByNPOI<T, TList> where TList : IEnumerable<T>
    {
        public TList dataToExport;

        /// <summary>
        /// Key: the name of the public property of T to read; value: the header text of its column.
        /// </summary>
        public Dictionary<string, string> customExportData;

        /// <summary>
        /// The file that GenerateExcel writes; SetSavePath sets it from the save dialog.
        /// </summary>
        public string SavePath { get; set; }

        public bool SetSavePath(string defaultFileName)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.FileName = defaultFileName;
            dialog.DefaultExt = ".xls";
            dialog.Filter = "Excel (*.xls)|*.xls";
            if (dialog.ShowDialog() != true)
            {
                return false;
            }
            SavePath = dialog.FileName;
            return true;
        }

        public void GenerateExcel(Func<string, object, object> transform)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            IRow header = sheet.CreateRow(0);
            // Each property is looked up once, and the list's count is the next column index, so
            // keys A and B give headers in columns 0 and 1 and values line up under them.
            List<KeyValuePair<string, PropertyInfo>> properties = new List<KeyValuePair<string, PropertyInfo>>();
            foreach (KeyValuePair<string, string> pair in customExportData)
            {
                header.CreateCell(properties.Count).SetCellValue(pair.Value);
                properties.Add(new KeyValuePair<string, PropertyInfo>(pair.Key, typeof(T).GetProperty(pair.Key)));
            }
            int rowIndex = 1;
            foreach (T item in dataToExport)
            {
                IRow row = sheet.CreateRow(rowIndex++);
                for (int column = 0; column < properties.Count; column++)
                {
                    // Every cell is written as text, either the transformed value's ToString or an
                    // empty string for null, so numbers and dates are not stored as typed cells.
                    object value = transform(properties[column].Key, properties[column].Value.GetValue(item, null));
                    row.CreateCell(column).SetCellValue(value == null ? "" : value.ToString());
                }
            }
            // FileMode.Create replaces any existing file at SavePath.
            using (FileStream stream = new FileStream(SavePath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }
    }
}

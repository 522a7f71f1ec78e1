/*
 * Writes CSV output to a file through CsvHelper using invariant culture, with most calls wrapped
 * in Task.Run so callers can await them. Callers register class maps, then write headers, records
 * and loose fields on one shared CsvWriter, and finally call Close.
 */
using CsvHelper;
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace Fenmelin.CSV_Writer
{
    public class SolrizoCsvWriter
    {
        private StreamWriter sWriter;
        private CsvWriter csvWriter;

        public SolrizoCsvWriter(string csvFilePath)
        {
            sWriter = new StreamWriter(csvFilePath);
            // Passing false for leaveOpen means disposing csvWriter also disposes sWriter.
            csvWriter = new CsvWriter(sWriter, CultureInfo.InvariantCulture, false);
        }

        public async Task registerMap(Type map)
        {
            await Task.Run(() =>
            {
                csvWriter.Context.RegisterClassMap(map);
            });
        }

        public async Task WriteSectionHeader<T>()
        {
            await Task.Run(() =>
            {
                csvWriter.WriteHeader<T>();
            });
        }

        /// <summary>
        /// NextRecord runs before WriteRecord, so each record starts a new row after any earlier
        /// header or fields.
        /// </summary>
        public async Task WriteNextRecord<T>(T t)
        {
            await Task.Run(() =>
            {
                csvWriter.NextRecord();
                csvWriter.WriteRecord(t);
            });
        }

        public async Task WriteField(String field)
        {
            await Task.Run(() =>
            {
                csvWriter.WriteField(field);
            });
        }

        public async Task WriteFields(String[] fields)
        {
            await Task.Run(() =>
            {
                csvWriter.WriteField(fields);
            });
        }

        public void NextLine()
        {
            csvWriter.NextRecord();
        }

        /// <summary>
        /// Flushes buffered CSV output before disposing both writers.
        /// </summary>
        public async Task Close()
        {
            await csvWriter.FlushAsync();
            csvWriter.Dispose();
            sWriter.Close();
            sWriter.Dispose();
        }
    }
}

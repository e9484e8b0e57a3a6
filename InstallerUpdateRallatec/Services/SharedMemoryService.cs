/*
 * Opens a named memory-mapped region and its companion named mutex, both of which must already
 * exist, and keeps a set of field/value pairs in it as one length-prefixed string of the form
 * "key,value|key,value". ReadMappedFile reads that string under the mutex. AppendToMappedFile
 * takes the mutex, reads through AppendRead, merges one field into a dictionary and rewrites the
 * whole string through AppendWrite. When the region is absent, IsOpen is false and both handles
 * stay null, so callers need to check IsOpen first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Security.AccessControl;
using System.Threading;
using NLog;
namespace InstallerUpdateRallatec.Services
{
    /// <summary>
    /// Общая память
    /// </summary>
    public class SharedMemoryService : IDisposable
    {
        /// <summary>
        /// Null when the region did not exist at construction.
        /// </summary>
        private readonly MemoryMappedFile _mmf;
        private readonly Mutex _mutex;

        /// <summary>
        /// Имя общей памяти
        /// </summary>
        public readonly string MemoryMappedFileName = "InstallerUpdateRallatec";

        /// <summary>
        /// Открыта ли общая память
        /// </summary>
        public readonly bool IsOpen;

        /// <summary>
        /// Открытие
        /// </summary>
        public SharedMemoryService()
        {
            try
            {
                _mmf = MemoryMappedFile.OpenExisting(MemoryMappedFileName);
                IsOpen = true;
                try
                {
                    // Synchronize is the right needed for WaitOne and Modify the one needed for
                    // ReleaseMutex.
                    _mutex = MutexAcl.OpenExisting(MemoryMappedFileName + "mutex", MutexRights.Synchronize | MutexRights.Modify);
                }
                catch(Exception e)
                {
                    // Only the message is kept, so a missing mutex escapes the constructor instead
                    // of being treated like a missing region.
                    throw new Exception(e.Message);
                }
            }
            catch (FileNotFoundException)
            {
                // Reached when OpenExisting finds no region with this name.
                IsOpen = false;
            }
        }

        /// <summary>
        /// Читает данные из общей памяти.
        /// </summary>
        /// <returns>Строка с данными из общей памяти.</returns>
        public string ReadMappedFile()
        {
            var localLogger = NLog.LogManager.GetCurrentClassLogger();
            localLogger.Info("Чтение MappedFile.");
            string result;
            try
            {
                // Waits with no timeout, so a holder that never releases blocks this call.
                _mutex.WaitOne();
                using (var stream = _mmf.CreateViewStream())
                {
                    using (var reader = new BinaryReader(stream))
                    {
                        // Reads a 7-bit encoded length and then that many UTF-8 bytes, matching
                        // BinaryWriter.Write(string) in AppendWrite.
                        result = reader.ReadString();
                    }
                }
            }
            catch (Exception e)
            {
                localLogger.Error(e.Message);
                // The finally block still releases the mutex before null is returned.
                return null;
            }
            finally
            {
                _mutex.ReleaseMutex();
                localLogger.Info("Чтение MappedFile - завершено.");
            }

            return result;
        }

        /// <summary>
        /// Keeps duplicates and order as a list of pairs; a segment without exactly one comma is
        /// skipped, so "a,b|c|d,e,f" yields only ("a","b").
        /// </summary>
        public List<(string, string)> GetDictionaryFromMappedFile()
        {
            var mappedFileString = ReadMappedFile();
            var localLogger = NLog.LogManager.GetCurrentClassLogger();
            localLogger.Info($"MappedFile: {mappedFileString}");
            var result = new List<(string, string)>();
            localLogger.Info($"Парсинг MappedFile");
            foreach (var item in mappedFileString.Split('|').ToList())
            {
                var data = item.Split(',').ToList();
                if(data?.Count == 2)
                {
                    result.Add((data[0], data[1]));
                }
            }
            return result;
        }

        /// <summary>
        /// Добавляет информацию в общую память.
        /// </summary>
        /// <param name="field">Поле.</param>
        /// <param name="value">Значение.</param>
        /// <returns>True, если добавление выполнено успешно, в противном случае - False.</returns>
        public bool AppendToMappedFile(string field, string value)
        {
            // A null or empty value is rejected before the mutex is taken.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            try
            {
                // The mutex is held across the whole read-modify-write, so no other holder can
                // write between AppendRead and AppendWrite.
                _mutex.WaitOne();
                // A failed read gives null: the append fails rather than replace the stored fields
                // with the new one alone.
                var stored = AppendRead();
                if (stored == null)
                {
                    return false;
                }

                // An empty stored string makes MappedFileStringToDict return null, so the first
                // field starts a new dictionary.
                var data = MappedFileStringToDict(stored) ?? new Dictionary<string, string>();

                // An existing field is overwritten: with "a,1|b,2" stored, adding ("a","3")
                // rewrites the string with a=3 and b=2.
                if (data.ContainsKey(field))
                {
                    data[field] = value;
                }
                else
                {
                    data.Add(field, value);
                }

                // Writing starts at offset zero; a shorter string leaves old bytes behind it, but
                // the new length prefix stops reads before them.
                return AppendWrite(MappedFileDictToString(data));
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Читает данные из общей памяти без блокировки.
        /// </summary>
        /// <returns>Строка с данными из общей памяти.</returns>
        private string AppendRead()
        {
            string result = string.Empty;
            try
            {
                using (var stream = _mmf.CreateViewStream())
                {
                    // A view that cannot be read leaves the result as an empty string rather than
                    // null.
                    if (stream.CanRead)
                    {
                        using (var reader = new BinaryReader(stream))
                        {
                            result = reader.ReadString();
                        }
                    }
                }
            }
            catch(Exception e)
            {
                var localLogger = NLog.LogManager.GetCurrentClassLogger();
                localLogger.Error(e.Message);
                // Null separates a failed read from empty content, and AppendToMappedFile depends
                // on that difference.
                return null;
            }

            return result;
        }

        /// <summary>
        /// Записывает значения в общую память.
        /// </summary>
        /// <param name="value">Строковое значение с параметрами в общей памяти.</param>
        private bool AppendWrite(string value)
        {
            try
            {
                using (var stream = _mmf.CreateViewStream())
                {
                    if (stream.CanWrite)
                    {
                        using (var writer = new BinaryWriter(stream))
                        {
                            // A string longer than the view's capacity throws here, and the catch
                            // below rethrows it.
                            writer.Write(value);
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch(Exception e)
            {
                throw new Exception(e.Message);
            }

            return true;
        }

        /// <summary>
        /// Получает параметры из строки, которая находится в общей памяти.
        /// </summary>
        /// <param name="value">Строка с параметрами.</param>
        /// <returns>Словарь с параметрами.</returns>
        private Dictionary<string, string> MappedFileStringToDict(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            // Add throws on a duplicate key, and the exception reaches AppendToMappedFile's catch.
            // A value that contains a comma, such as "x,y", is stored as "k,x,y" and dropped on
            // the next parse.
            return value.Split('|').Aggregate(new Dictionary<string, string>(), (prev, cur) =>
            {
                var data = cur.Split(',').ToList();
                if (data?.Count == 2)
                {
                    prev.Add(data[0], data[1]);
                }
                return prev;
            });
        }

        private string MappedFileDictToString(Dictionary<string, string> dict)
        {
            // An empty dictionary becomes an empty string, which is written as a zero length
            // prefix.
            if (dict == null || dict.Keys.Count == 0)
            {
                return string.Empty;
            }

            return string.Join("|", dict.Select(item => $"{item.Key},{item.Value}"));
        }
        /// <summary>
        /// Reads without taking the mutex and gives null for both empty content and a failed read.
        /// </summary>
        public Dictionary<string, string> MappedFileData => MappedFileStringToDict(AppendRead());

        public void Dispose()
        {
            // Null-conditional because both handles stay null when the region was not found.
            _mutex?.Dispose();
            _mmf?.Dispose();
        }
    }
}

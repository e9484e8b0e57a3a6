/*
 * Shares string key-value pairs between processes through a named memory-mapped file, guarded by a
 * named mutex whose name is the file name plus "mutex". The constructor opens the mapping or
 * creates a 10000-byte one, then gets the mutex. AppendToMappedFile locks, parses the first stored
 * string as "key,value|key,value", sets one key, and rewrites the whole string from offset zero.
 * ReadMappedFile locks and returns the stored strings in order. Failures surface as plain
 * Exception objects that carry only the original message.
 */
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Collections.Generic;
using System.Threading;

namespace BRASAREX.WelmeRen.Common
{
    public class SharedMemoryService : System.IDisposable
    {
        public readonly string MemoryMappedFileName;
        /// <summary>
        /// Exactly one of these is true: IsOpen when an existing mapping was opened, IsCreated when
        /// this instance made it.
        /// </summary>
        public readonly bool IsCreated;
        public readonly bool IsOpen;

        private readonly MemoryMappedFile _mmf;
        private Mutex _mutex = null;

        public SharedMemoryService(string name)
        {
            MemoryMappedFileName = name;
            try
            {
                // OpenExisting throws FileNotFoundException when no mapping of that name exists,
                // which leads to creating one.
                _mmf = MemoryMappedFile.OpenExisting(MemoryMappedFileName);
                IsCreated = false;
                IsOpen = !IsCreated;
            }
            catch (FileNotFoundException)
            {
                _mmf = MemoryMappedFile.CreateNew(MemoryMappedFileName, 10000);
                IsCreated = true;
                IsOpen = !IsCreated;
            }

            CreateMutex();
        }


        bool CreateMutex()
        {
            // The mutex is not owned initially, so nothing is held until WaitOne. When the name
            // already existed, a handle from OpenExisting replaces this one.
            _mutex = new Mutex(false, MemoryMappedFileName + "mutex", out bool new_mutex_created);
            
            if (!new_mutex_created)
            {
                try
                {
                    _mutex = Mutex.OpenExisting(MemoryMappedFileName + "mutex");
                }
                catch (System.Exception e)
                {
                    throw new System.Exception(e.Message);
                }
            }
            return true;
        }

        public List<string> ReadMappedFile()
        {
            List<string> result = new List<string>();
            try
            {
                _mutex.WaitOne();
                using (var mmfStream = _mmf.CreateViewStream())
                {
                    using (var reader = new BinaryReader(mmfStream))
                    {
                        string strItem = "first";
                        // Reads length-prefixed strings until the stream ends or a string comes
                        // back empty; the empty terminator is itself added as the last item.
                        while (reader.PeekChar() > -1 && !string.IsNullOrEmpty(strItem))
                        {
                            strItem = reader.ReadString();
                            result.Add(strItem);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
            return result;
        }

        private string AppendRead()
        {
            string result = string.Empty;
            try
            {
                // Only the first string, the serialized dictionary, is read. No lock is taken
                // here; AppendToMappedFile calls this while holding the mutex.
                using (var mmfStream = _mmf.CreateViewStream())
                {
                    if (mmfStream.CanRead == true)
                    {
                        using (var reader = new BinaryReader(mmfStream))
                        {
                            result = reader.ReadString();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            return result;
        }

        private bool AppendWrite(string value)
        {
            try
            {
                // Returns false when the view is not writable. Like AppendRead, it relies on its
                // caller holding the mutex.
                using (var mmfStream = _mmf.CreateViewStream())
                {
                    if (mmfStream.CanWrite == true)
                    {
                        // Each write restarts at offset 0; an empty string follows the value so
                        // readers stop before any older bytes behind it.
                        using (var writer = new BinaryWriter(mmfStream))
                        {
                            writer.Write(value);
                            writer.Write(string.Empty);
                        }
                    }
                    else
                        return false;
                }
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            return true;
        }

        public bool AppendToMappedFile(string field, string value)
        {
            // Null or empty values are rejected before locking, so they can neither be stored nor
            // clear a key.
            if (string.IsNullOrEmpty(value)) return false;
            try
            {
                _mutex.WaitOne();
                // A missing or empty stored string parses to null and starts a dictionary holding
                // just this pair.
                Dictionary<string, string> dict = MappedFileStringToDict(AppendRead());
                if (dict == null)
                    dict = new Dictionary<string, string>() { { field, value } };
                else if (dict.ContainsKey(field))
                    dict[field] = value;
                else dict.Add(field, value);
                // The whole dictionary is rewritten. Example: stored "a,1" with field b and value
                // 2 writes "a,1|b,2".
                return AppendWrite(MappedFileDictToString(dict));
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
            finally
            {
                _mutex.ReleaseMutex();
            }
        }

        private string MappedFileDictToString(Dictionary<string, string> dict)
        {
            if (dict == null || dict.Keys.Count == 0) return string.Empty;
            return string.Join("|", dict.Select(item => item.Key + "," + item.Value));
        }
        private Dictionary<string, string> MappedFileStringToDict(string value)
        {
            if (string.IsNullOrEmpty(value)) return null;
            return value.Split('|').Aggregate(new Dictionary<string, string>(), (prev, cur) =>
            {
                List<string> item = cur.Split(',').ToList();
                // Pieces that do not split into exactly two parts are dropped, so "a,1|b,2,3"
                // parses to {a:1}; a repeated key makes Add throw.
                if (item?.Count == 2) prev.Add(item[0], item[1]);
                return prev;
            });
        }

        public void Dispose()
        {
            _mutex?.Dispose();
            _mmf?.Dispose();
        }
    }
}

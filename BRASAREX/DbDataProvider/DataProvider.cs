/*
 * Wraps one ODBC connection, kept in a static field and shared by every instance, that all reads
 * and writes of mines, schemas and attached documents go through. TryToLogin builds and opens that
 * connection from the user's credentials. Each later public method reopens it if needed, runs one
 * parameterised statement and closes it again in a finally block. Rows come back as Mine, Schema
 * and DbDocument objects bound to this provider. InsertObject, UpdateObject and DeleteObject build
 * their SQL from the parameters each DbObject supplies. Schema content is stored as
 * gzip-compressed UTF-8, and document content as raw bytes in the documents table.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Represents access to the database.
    /// </summary>
    public class DataProvider
    {
        /// <summary>
        /// Static, so one connection is shared by all DataProvider instances. It stays null until
        /// TryToLogin runs, and every query method reaches it through OpenConnection, which then
        /// throws on the null reference.
        /// </summary>
        private static OdbcConnection _connection;

        /// <summary>
        /// Set by TryToLogin before the connection is opened, so it keeps the name even if opening
        /// then fails. An empty value is what DatabaseDataProvider.CreateDataContext treats as not
        /// logged in.
        /// </summary>
        public static string UserName { get; set; }

        public static string UserPassword { get; set; }
        
        /// <summary>
        /// Holds the dsn argument exactly as passed, possibly null; the AppSettings fallback
        /// applied in TryToLogin is not written back here.
        /// </summary>
        public static string Dsn { get; set; }

        /// <summary>
        /// Perform authorization in database.
        /// </summary>
        /// <param name="userName">Username. Cannot be null.</param>
        /// <param name="userPassword">User password. Cannot be null.</param>
        /// <param name="dsn">Database source name.</param>
        public static void TryToLogin(string userName, string userPassword, string dsn = null)
        {
            if (userName == null)
            {
                throw new ArgumentNullException(nameof(userName));
            }
            if (userPassword == null)
            {
                throw new ArgumentNullException(nameof(userPassword));
            }

            UserName = userName;
            UserPassword = userPassword;
            Dsn = dsn;

            // A null dsn falls back to the DSN app setting; if that is missing too, the builder
            // gets an empty DSN.
            dsn = dsn ?? ConfigurationManager.AppSettings["DSN"];
            var connectionStringBuilder = new OdbcConnectionStringBuilder { Dsn = dsn ?? string.Empty };
            // Credentials go through the builder rather than string concatenation, so values such
            // as a password containing ';' are escaped into a valid connection string.
            connectionStringBuilder["Uid"] = userName;
            connectionStringBuilder["Pwd"] = userPassword;
            _connection = new OdbcConnection(connectionStringBuilder.ConnectionString);
            // The connection is left open after login. The first query method finds it Open, skips
            // reopening and closes it in its finally block. Open throws on bad credentials,
            // leaving UserName and UserPassword already set.
            _connection.Open();
        }

		/// <summary>
		/// Prefixes table names with the DbSchema app setting, for example "brasarex" and "mines" give
		/// "brasarex.mines"; an absent or empty setting leaves the name unqualified.
		/// </summary>
		string FullTableName(string tableName)
		{
			var dbSchemaPrefix = ConfigurationManager.AppSettings["DbSchema"] ?? "";
			if (!String.IsNullOrEmpty(dbSchemaPrefix))
				return dbSchemaPrefix + "." + tableName;
			return tableName;
		}

        /// <summary>
        /// Selects all mines from database. Opens and closes connection.
        /// </summary>
        /// <returns>All mines from database.</returns>
        public IEnumerable<Mine> Mines()
        {
            // Filled completely before returning, so the caller can enumerate it after the
            // connection is closed.
            var result = new List<Mine>();
            try
            {
                OpenConnection();

                var command = new OdbcCommand
                                  {
                                      CommandText = $"select id, name from {FullTableName("mines")}",
                                      Connection = _connection,
                                  };

                // Columns are read by name; id must hold the 16 bytes of a Guid, because new
                // Guid(byte[]) throws for any other length.
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    var mine = new Mine(this)
                    {
                        Id = new Guid((Byte[])reader["id"]),
                        Name = (string)reader["name"]
                    };
                    result.Add(mine);
                }
            }
            finally
            {
                // Runs even when the query or a cast throws, so the shared connection is closed
                // before the exception leaves.
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Gets mine schemas. Opens and closes connection.
        /// </summary>
        /// <param name="mineId">Mine identifier.</param>
        /// <returns>All schemas from database.</returns>
        public IEnumerable<Schema> MineSchemas(Guid mineId)
        {
            var result = new List<Schema>();
            try
            {
                OpenConnection();

                // The ? placeholder is positional in ODBC. The parameter name is not matched
                // against the SQL; only its order in Parameters counts.
                var command = new OdbcCommand
                                  {
                                      CommandText = $"select id, name, last_modified_by, last_modified_on from {FullTableName("schemas")} where mine_id=?",
                                      Connection = _connection,
                                      Parameters =
                                          {
                                              new OdbcParameter("mine_id", mineId.ToByteArray())
                                          }
                                  };

                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // The nullable audit columns map to an empty string and to null instead of
                    // failing the cast.
                    var brasarex = new Schema(this)
                    {
                        Id = new Guid((Byte[])reader["id"]),
                        Name = (string)reader["name"],
                        MineId = mineId,
                        LastModifiedBy = reader["last_modified_by"] != DBNull.Value ? (string) reader["last_modified_by"] : "",
                        LastModifiedOn = reader["last_modified_on"] != DBNull.Value ? (DateTime?) reader["last_modified_on"] : null,
                    };

                    result.Add(brasarex);
                }
            }
            finally
            {
                CloseConnection();
            }
            return result;
        }

        /// <summary>
        /// Gets documents of specified schema. Opens and closes connection.
        /// </summary>
        /// <param name="schemaId">Schema unique identifier.</param>
        /// <returns>Documents associated with specified schema.</returns>
        public IEnumerable<DbDocument> SchemaDocuments(Guid schemaId)
        {
            var result = new List<DbDocument>();
            try
            {
                OpenConnection();

                // Documents are linked to their schema through the plan_id column, which holds the
                // schema's Guid bytes.
                var command = new OdbcCommand
                                  {
                                      CommandText = $"select id, file_name, internal_file_name, doc_type, custom_fields from {FullTableName("documents")} where plan_id=?",
                                      Connection = _connection,
                                      Parameters =
                                          {
                                              new OdbcParameter("plan_id", schemaId.ToByteArray())
                                          }
                                  };

                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Row mapping is shared with Document, so both paths normalise doc_type the
                    // same way.
                    var document = CreateDocument(schemaId, reader);
                    result.Add(document);
                }
            }
            finally
            {
                CloseConnection();
            }

            return result;
        }

        /// <summary>
        /// Maps the current reader row to a DbDocument. doc_type arrives as a decimal and is
        /// narrowed to int, and a NULL custom_fields becomes an empty string.
        /// </summary>
        private DbDocument CreateDocument(Guid schemaId, OdbcDataReader reader)
        {
            var document = new DbDocument(this)
                               {
                                   Id = new Guid((Byte[])reader["id"]),
                                   FileName = (string)reader["file_name"],
                                   InternalFileName = (string)reader["internal_file_name"],
                                   DocumentType = (int)(decimal)reader["doc_type"],
                                   SchemaId = schemaId,
                                   CustomFieldsText = reader["custom_fields"] != DBNull.Value ? (string)reader["custom_fields"] : ""
                               };

            // Values of 100 or more are integer-divided by 100, so 300 becomes 3 and 250 becomes
            // 2; values from 0 to 99 pass through unchanged.
            if (document.DocumentType >= 100)
            {
                document.DocumentType /= 100;
            }

            return document;
        }

        /// <summary>
        /// Builds an INSERT whose column list mirrors the object's parameters, runs it, and closes
        /// the connection even on failure; a null object is rejected before the database is
        /// touched.
        /// </summary>
        public void InsertObject(DbObject dbObject)
        {
            if (dbObject == null)
            {
                throw new ArgumentNullException(nameof(dbObject));
            }

            try
            {
                OpenConnection();

                var command = new OdbcCommand {Connection = _connection};
                // The object's own columns go in first and id is appended last. For a DbDocument
                // the statement reads insert into
                // documents(file_name,internal_file_name,doc_type,custom_fields,plan_id,id)
                // values(?,?,?,?,?,?), with the schema prefix if one is configured.
                dbObject.PopulateInsertUpdateParameters(command);
                command.Parameters.Add(new OdbcParameter("id", dbObject.Id.ToByteArray()));

                var queryInsertPart = $"insert into {FullTableName(dbObject.DbTableName)}(";
                var queryValuesPart = " values(";
                // Column names are taken from the parameter names, so each DbObject must name its
                // parameters after real columns.
                foreach (OdbcParameter param in command.Parameters)
                {
                    queryInsertPart += param.ParameterName + ",";
                    queryValuesPart += "?,";
                }

                // Trim(',') drops the trailing comma left by the loop. Because id is always added,
                // neither list is ever empty.
                command.CommandText = queryInsertPart.Trim(',') + ")" + queryValuesPart.Trim(',') + ")";

                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Builds an UPDATE that sets every column the object supplies and matches the row by id.
        /// </summary>
        public void UpdateObject(DbObject dbObject)
        {
            if (dbObject == null)
            {
                throw new ArgumentNullException(nameof(dbObject));
            }

            try
            {
                OpenConnection();

                var command = new OdbcCommand { Connection = _connection };
                dbObject.PopulateInsertUpdateParameters(command);

                var query =$"update {FullTableName(dbObject.DbTableName)} set ";
                // The set list is built before id is added, so id never appears among the updated
                // columns.
                foreach (OdbcParameter param in command.Parameters)
                {
                    query += param.ParameterName + "=?,";
                }

                // Added after the set parameters so it lines up with the final ? in the where
                // clause; adding it earlier would shift every positional value onto the wrong
                // column.
                command.Parameters.Add(new OdbcParameter("id", dbObject.Id.ToByteArray()));
                command.CommandText = query.Trim(',') + " where id = ?";

                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }

        public void DeleteObject(DbObject dbObject)
        {
            if (dbObject == null)
            {
                throw new ArgumentNullException(nameof(dbObject));
            }

            try
            {
                OpenConnection();

                // Only the table name and id are used, so any DbObject subclass can be deleted
                // without supplying its column parameters.
                var command = new OdbcCommand(string.Format("delete from {0} where id = ?", FullTableName(dbObject.DbTableName)))
                {
                    Connection = _connection,
                    Parameters =
                                      {
                                          new OdbcParameter("id", dbObject.Id.ToByteArray())
                                      }
                };

                command.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Looks up one document by schema id and internal file name. It returns the first matching
        /// row, or null when there is none.
        /// </summary>
        public DbDocument Document(Guid planId, string id)
        {
            if (id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }

            DbDocument result = null;
            try
            {
                OpenConnection();

                var command = new OdbcCommand
                {
                    CommandText = $"select id, file_name, internal_file_name, doc_type, custom_fields from {FullTableName("documents")} where plan_id=? and internal_file_name=?",
                    Connection = _connection,
                    Parameters =
                                      {
                                          new OdbcParameter("plan_id", planId.ToByteArray()),
                                          new OdbcParameter("internal_file_name", id)
                                      }
                };

                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    result = CreateDocument(planId, reader);
                    // Only the first row is used; if several rows share plan_id and
                    // internal_file_name, the rest are ignored.
                    break;
                }
            }
            finally
            {
                CloseConnection();
            }

            return result;
        }

        public string ExportDocumentContent(Guid schemaId, string id, bool saveFileName = true)
        {
            if (id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }

            // Looked up here for its FileName. ReadDocumentContent repeats the lookup, and each
            // lookup opens and closes the connection on its own.
            var document = Document(schemaId, id);
            if (document == null)
            {
                return null;
            }

            string documentTempFileName = null;

            ReadDocumentContent(schemaId, id, stream =>
            {
                // With saveFileName the temp file keeps the stored name stripped of any directory,
                // so plan.pdf becomes plan.pdf in the temp folder and File.Create overwrites a
                // file already there. Otherwise a random name is used and only the extension,
                // .pdf, is kept.
                documentTempFileName = Path.GetTempPath() + (saveFileName ? Path.GetFileName(document.FileName) : Path.GetRandomFileName() + Path.GetExtension(document.FileName));

                using (var file = File.Create(documentTempFileName))
                {
                    // Rewinds so the whole content is copied whatever the stream's current
                    // position.
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(file);
                }
            });
            
            // Null when no document matched. Otherwise it is the full path of the written file,
            // which the caller must remove, as CopyDocuments does.
            return documentTempFileName;
        }

        /// <summary>
        /// Finds the document's row id through Document, then hands its content column to
        /// readAction as a stream. Nothing is invoked when no document matches.
        /// </summary>
        public void ReadDocumentContent(Guid schemaId, string id, Action<Stream> readAction)
        {
            if (id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }

            var document = Document(schemaId, id);
            if (document == null)
            {
                return;
            }

            try
            {
                OpenConnection();

                var cmd = new OdbcCommand
                    {
                        CommandText = $"select content from {FullTableName("documents")} where id=?",
                        Connection = _connection,
                        Parameters =
                            {
                                new OdbcParameter("id", document.Id.ToByteArray())
                            }
                    };
                var content = cmd.ExecuteScalar();
                // A NULL content column yields an empty stream instead of skipping the callback.
                var result = content != DBNull.Value ? (byte[])content : new byte[] { };
                // The callback runs before the finally block, so it executes while the connection
                // is still open. A null callback simply means nothing is read.
                readAction?.Invoke(new MemoryStream(result));
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Creates the document row with its metadata when the schema has no document with this
        /// internal name, then writes the content in a separate update. For an existing document
        /// only the content changes, and the passed fileName, docType and customFieldsText are not
        /// applied.
        /// </summary>
        internal void ImportDocumentContent(Schema schema, string id, string fileName, int docType, byte[] content, string customFieldsText)
        {
            if (id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }

            if (fileName == null)
            {
                throw new ArgumentNullException(nameof(fileName));
            }

            var document = Document(schema.Id, id);
            if (document == null)
            {
                var newDocument = new DbDocument(this)
                                      {
                                          FileName = fileName,
                                          InternalFileName = id,
                                          DocumentType = docType,
                                          SchemaId = schema.Id,
                                          CustomFieldsText = customFieldsText
                                      };
                document = newDocument;
                // InsertObject opens and closes the connection itself, so the row exists before
                // the content update below targets its id.
                InsertObject(newDocument);
            }

            try
            {
                OpenConnection();

                var sqlCommand = new OdbcCommand
                                     {
                                         CommandText = $"update {FullTableName("documents")} set content=? where id=?",
                                         Connection = _connection,
                                         Parameters =
                                             {
                                                 new OdbcParameter("content", content),
                                                 new OdbcParameter("id", document.Id.ToByteArray()),
                                             }
                                     };
                sqlCommand.ExecuteNonQuery();
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Reads the content of one schema, gunzips it and decodes it as UTF-8. A missing row or
        /// NULL column leaves content as an empty array, which is still handed to the decompressor.
        /// </summary>
        public string SchemaContent(Guid schemaId)
        {
            var content = new byte[0];
            try
            {
                OpenConnection();
                
                var command = new OdbcCommand
                                  {
                                      CommandText = $"select content from {FullTableName("schemas")} where id=?",
                                      Connection = _connection,
                                      Parameters =
                                          {
                                              new OdbcParameter("id", schemaId.ToByteArray())
                                          }
                                  };
                var reader = command.ExecuteReader();
                while (reader.Read())
                {
                    content = reader["content"] != DBNull.Value ? (byte[])reader["content"] : new byte[0];
                    break;
                }
            }
            finally
            {
                CloseConnection();
            }

            var result = new List<byte>();
            // Decompression happens after the connection is closed and works only on the byte
            // array.
            using (var originalStream = new MemoryStream(content, false))
            using (var decompression = new GZipStream(originalStream, CompressionMode.Decompress))
            {
                const int bufferSize = 1024;
                var buffer = new byte[bufferSize];
                int count;
                // The loop ends when Read returns 0. Each chunk of up to 1024 bytes is appended,
                // so 2500 decompressed bytes may arrive as 1024, 1024 and 452.
                do
                {
                    count = decompression.Read(buffer, 0, bufferSize);
                    for (var i = 0; i < count; i++)
                    {
                        result.Add(buffer[i]);
                    }
                } while (count > 0);
            }
            return Encoding.UTF8.GetString(result.ToArray());
        }

        /// <summary>
        /// Inverse of SchemaContent: encodes the text as UTF-8, gzips it and overwrites the content
        /// column of the schema row with that id.
        /// </summary>
        public void SetSchemaContent(Guid schemaId, string schemaContent)
        {
            if (schemaContent == null)
            {
                throw new ArgumentNullException(nameof(schemaContent));
            }

            var schemaContentInBypes = Encoding.UTF8.GetBytes(schemaContent);
            using (var originalStream = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray so that the final block and gzip
                // footer are written. Disposing also closes originalStream, but
                // MemoryStream.ToArray still works on a closed stream.
                using (var compression = new GZipStream(originalStream, CompressionMode.Compress, false))
                {
                    compression.Write(schemaContentInBypes, 0, schemaContentInBypes.Length);
                }

                var zippedResult = originalStream.ToArray();

                try
                {
                    OpenConnection();

                    var sqlCommand = new OdbcCommand
                                         {
                                             CommandText = $"update {FullTableName("schemas")} set content=? where id=?",
                                             Connection = _connection,
                                             Parameters =
                                                 {
                                                     new OdbcParameter("content", zippedResult),
                                                     new OdbcParameter("id", schemaId.ToByteArray()),
                                                 }
                                         };
                    sqlCommand.ExecuteNonQuery();
                }
                finally
                {
                    CloseConnection();
                }
            }
        }

        /// <summary>
        /// Opens only when the connection is not already open, so it can follow TryToLogin, which
        /// leaves the connection open.
        /// </summary>
        private void OpenConnection()
        {
            if (_connection.State != ConnectionState.Open)
            {
                _connection.Open();
            }
        }

        /// <summary>
        /// Closes the connection from any state other than Closed. Because the connection is
        /// static, this affects every DataProvider instance.
        /// </summary>
        private void CloseConnection()
        {
            if (_connection.State != ConnectionState.Closed)
            {
                _connection.Close();
            }
        }
    }
}

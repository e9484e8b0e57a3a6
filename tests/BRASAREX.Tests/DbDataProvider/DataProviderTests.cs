/*
 * Tests the ODBC mine database provider end to end against a live data source. A mine, a schema
 * with its XML content and two documents are written, read back and partly deleted. TryToLogin is
 * static and runs before each new DataProvider, so every test logs in first. Assertions pick rows
 * by the ids made in the test, so rows left from other runs do not disturb them.
 */
using System;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using BRASAREX.DbDataProvider;
using Xunit;

namespace BRASAREX.Tests.DbDataProvider
{
    /// <summary>
    /// The mine database over ODBC: the data source BRASAREX with the tables of schema.sql, which
    /// .ci/run sets up on a PostgreSQL server of its own.
    /// </summary>
    public class DataProviderTests
    {
        private const string Dsn = "BRASAREX";
        private const string User = "brasarex";
        private const string Password = "brasarex";

        [Fact]
        public void MinePlanAndDocumentAreStoredAndReadBack()
        {
            DataProvider.TryToLogin(User, Password, Dsn);
            var db = new DataProvider();

            var mine = new Mine(db) { Name = "Рудник Северный" };
            db.InsertObject(mine);
            // The schema is tied to this mine through mine.Id, which MineSchemas filters by later.
            var schema = new Schema(db) { Name = "План 2024", MineId = mine.Id };
            db.InsertObject(schema);
            // Schema content is written by its own call, apart from the object row that
            // UpdateObject saves.
            db.SetSchemaContent(schema.Id, "<schema name=\"План\" />");
            schema.LastModifiedBy = User;
            schema.LastModifiedOn = new DateTime(2024, 5, 1, 10, 30, 0);
            db.UpdateObject(schema);
            var content = new byte[] { 1, 2, 3, 0, 255 };
            // A path-like Cyrillic file name, content holding a 0 and a 255 byte, and the custom
            // fields text must all come back unchanged.
            db.ImportDocumentContent(schema, "f1", @"C:\docs\Вентиляция.pdf", 2, content, "a=1");
            // Types of 100 and more are kept as hundreds.
            db.ImportDocumentContent(schema, "f2", "photo.png", 300, new byte[0], "");

            Assert.Equal("Рудник Северный", db.Mines().Single(m => m.Id == mine.Id).Name);
            var storedSchema = db.MineSchemas(mine.Id).Single();
            Assert.Equal((schema.Id, "План 2024", User, schema.LastModifiedOn),
                (storedSchema.Id, storedSchema.Name, storedSchema.LastModifiedBy, storedSchema.LastModifiedOn));
            Assert.Equal("<schema name=\"План\" />", db.SchemaContent(schema.Id));
            var documents = db.SchemaDocuments(schema.Id).OrderBy(d => d.InternalFileName).ToList();
            // Ordering by InternalFileName puts f1 first; the document imported with type 300
            // reads back as 3.
            Assert.Equal(new[] { (@"C:\docs\Вентиляция.pdf", 2, "a=1"), ("photo.png", 3, "") },
                documents.Select(d => (d.FileName, d.DocumentType, d.CustomFieldsText)));
            byte[] read = null;
            // The callback gets the content as a stream, and the test relies on it being a
            // MemoryStream.
            db.ReadDocumentContent(schema.Id, "f1", stream => read = ((MemoryStream)stream).ToArray());
            Assert.Equal(content, read);
            // Export writes the content to a file and returns that file's path, which the test
            // deletes afterwards.
            var exported = db.ExportDocumentContent(schema.Id, "f1", false);
            Assert.Equal(content, File.ReadAllBytes(exported));
            File.Delete(exported);

            // Document finds a document by schema id and internal name; deleting f2 leaves only
            // f1.
            db.DeleteObject(db.Document(schema.Id, "f2"));
            Assert.Single(db.SchemaDocuments(schema.Id));
        }

        [Fact]
        public void MissingMineSchemaOrDocumentGivesNothing()
        {
            DataProvider.TryToLogin(User, Password, Dsn);
            var db = new DataProvider();
            // A fresh Guid matches no row, so lists come back empty, the lookup and the export
            // give null, and the read callback never runs.
            var unknownId = Guid.NewGuid();

            Assert.Empty(db.MineSchemas(unknownId));
            Assert.Empty(db.SchemaDocuments(unknownId));
            Assert.Null(db.Document(unknownId, "f1"));
            Assert.Null(db.ExportDocumentContent(unknownId, "f1"));
            var readActionRan = false;
            db.ReadDocumentContent(unknownId, "f1", stream => readActionRan = true);
            Assert.False(readActionRan);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            // The first login, with the right password, shows that the data source can be reached,
            // so the exception below comes from the password alone.
            DataProvider.TryToLogin(User, Password, Dsn);

            Assert.Throws<OdbcException>(() => DataProvider.TryToLogin(User, "wrong", Dsn));
        }
    }
}

using System;
using System.Data.Odbc;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Represents document (file) that may be attached to item or schema.
    /// </summary>
    public class DbDocument : DbObject
    {
        public const string TableName = "documents";

        /// <inheritdoc />
        public DbDocument(DataProvider dataProvider)
            : base(dataProvider)
        {
        }

        /// <summary>
        /// Entire document name as it was given by the user.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// File name in database.
        /// </summary>
        public string InternalFileName { get; set; }

        /// <summary>
        /// Document type {Image, Plan, Other}.
        /// </summary>
        public int DocumentType { get; set; }

        /// <summary>
        /// Parsed lazily from CustomFieldsText on first access; later changes to CustomFieldsText
        /// are not parsed again.
        /// </summary>
        private FieldCollection _customFields;

        public FieldCollection CustomFields
        {
            get
            {
                if (_customFields == null)
                {
                    _customFields = new FieldCollection();
                    _customFields.Parse(CustomFieldsText);
                }

                return _customFields;
            }
        }
        
        public string CustomFieldsText { get; set; }

        /// <summary>
        /// Unique identifier for plan that current document is associated with.
        /// </summary>
        public Guid SchemaId { get; set; }

        internal override string DbTableName => TableName;

        /// <summary>
        /// Parameter names double as column names in the generated insert and update statements, so
        /// they must match the documents table.
        /// </summary>
        internal override void PopulateInsertUpdateParameters(OdbcCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            // Null strings are stored as empty strings, not as NULL.
            command.Parameters.Add(new OdbcParameter("file_name", FileName ?? ""));
            command.Parameters.Add(new OdbcParameter("internal_file_name", InternalFileName ?? ""));
            command.Parameters.Add(new OdbcParameter("doc_type", DocumentType));
            command.Parameters.Add(new OdbcParameter("custom_fields", CustomFieldsText ?? ""));
            // plan_id holds the schema's id in Guid.ToByteArray form, matching the queries in
            // DataProvider.
            command.Parameters.Add(new OdbcParameter("plan_id", SchemaId.ToByteArray()));
        }
    }
}

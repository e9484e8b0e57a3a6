using System;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// A schema as a row of the schema selection list.
    /// </summary>
    public class SchemaVM
    {
        public SchemaVM(Schema schema)
        {
            Schema = schema ?? throw new ArgumentNullException(nameof(schema));
        }

        public Schema Schema { get; }

        public string Name => Schema.Name;

        public string LastModified => Schema.LastModifiedOn.HasValue
            ? $"{Schema.LastModifiedOn:g} {Schema.LastModifiedBy}"
            : "";
    }
}

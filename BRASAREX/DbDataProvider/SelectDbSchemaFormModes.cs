namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Selects whether the schema form opens an existing schema or saves to one.
    /// </summary>
    internal enum SelectDbSchemaFormModes
    {
        SchemaOpening = 0,
        SchemaSaving = 1
    }
}

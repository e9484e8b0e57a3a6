/*
 * Database record for a mine schema, holding its name, the id of its mine and who last changed it
 * and when. It binds these values as ODBC parameters for insert and update statements aimed at
 * DbTableName. Only Name raises change notifications; the other properties are plain
 * auto-properties.
 */
using System;
using System.Data.Odbc;

namespace BRASAREX.DbDataProvider
{
    /// <summary>
    /// Schema (plan) of a mine stored in the database; its content is read and written separately.
    /// </summary>
    public sealed class Schema : DbObject
    {
        public const string TableName = "schemas";

        public Schema(DataProvider dataProvider)
            : base(dataProvider)
        {
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                // Assigning the same name again returns early, so PropertyChanged fires only on a
                // real change.
                if (_name == value)
                {
                    return;
                }

                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        public Guid MineId { get; set; }

        public string LastModifiedBy { get; set; }

        public DateTime? LastModifiedOn { get; set; }

        internal override string DbTableName => TableName;

        internal override void PopulateInsertUpdateParameters(OdbcCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            // A null name is stored as an empty string, while the two last-modified fields below
            // are sent as DBNull when unset.
            command.Parameters.Add(new OdbcParameter("name", Name ?? ""));
            // The mine id is passed as the 16-byte array from Guid.ToByteArray, so it goes to the
            // database as binary rather than as Guid text.
            command.Parameters.Add(new OdbcParameter("mine_id", MineId.ToByteArray()));
            command.Parameters.Add(new OdbcParameter("last_modified_by", (object)LastModifiedBy ?? DBNull.Value));
            command.Parameters.Add(new OdbcParameter("last_modified_on", (object)LastModifiedOn ?? DBNull.Value));
        }
    }
}

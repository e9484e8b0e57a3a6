/*
 * A mine row that holds only a name. The name starts as a fixed label and raises PropertyChanged
 * when it changes. It is the only column supplied, so an insert writes name and id.
 */
using System;
using System.Data.Odbc;

namespace BRASAREX.DbDataProvider
{
    public sealed class Mine : DbObject
    {
        public const string TableName = "mines";

        public Mine(DataProvider dataProvider)
            : base(dataProvider)
        {
            Name = "Рудник";
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                // Assigning the same value again raises no PropertyChanged event.
                if (_name == value)
                {
                    return;
                }

                _name = value;
                RaisePropertyChanged("Name");
            }
        }

        internal override string DbTableName => TableName;

        internal override void PopulateInsertUpdateParameters(OdbcCommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException(nameof(command));
            }

            command.Parameters.Add(new OdbcParameter("name", Name ?? ""));
        }
    }
}

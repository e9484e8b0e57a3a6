/*
 * Abstract base for objects stored in a database table. Each instance gets a required data
 * provider and a fresh Guid id when constructed. Derived types name their table and fill an ODBC
 * command's parameters for insert and update, and report property changes through PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Data.Odbc;
using System.Diagnostics.CodeAnalysis;

namespace BRASAREX.DbDataProvider
{
    public abstract class DbObject : INotifyPropertyChanged
    {
        protected DbObject(DataProvider dataProvider)
        {
            if (dataProvider == null)
            {
                throw new ArgumentNullException(nameof(dataProvider));
            }

            // A new id is assigned here, but the public setter lets it be overwritten later.
            Id = Guid.NewGuid();
            DataProvider = dataProvider;
        }

        public DataProvider DataProvider { get; private set; }

        public Guid Id { get; set; }

        internal abstract string DbTableName { get; }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "command", Justification = "Don't validate arguments of private methods")]
        internal abstract void PopulateInsertUpdateParameters(OdbcCommand command);

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            // A null name is rejected rather than raised.
            if (propertyName == null)
            {
                throw new ArgumentNullException(nameof(propertyName));
            }
            // With no subscribers the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * Wraps ADO.NET data-set updates so that database failures come out as one application exception
 * type. DatabaseExecuter holds a database context, a data adapter, a data set and a work table,
 * and callers set them through its properties. UpdateDataSet pushes the data set's pending changes
 * back through the adapter, logs any failure and rethrows it wrapped in DatabaseContextException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;

namespace Oratorio {
    /// <summary>
    /// The single exception type UpdateDataSet throws; the two-argument form keeps the underlying
    /// database error as InnerException.
    /// </summary>
    public class DatabaseContextException : Exception {
        public DatabaseContextException(string message)
            : base(message) {

        }
        public DatabaseContextException(string message, Exception innerException)
            : base(message, innerException) {

        }
    }

    /// <summary>
    /// Holds no connection logic of its own: the adapter and data set must be assigned through the
    /// properties before UpdateDataSet can do anything.
    /// </summary>
    public class DatabaseExecuter {
        // connection object
        private DatabaseContext _database; // current database

        // for dataset handling.
        private DbDataAdapter _adapter = null;
        private DataSet _dataSet = null;
        private DataTable _table = null; // work table in dataset.

        #region properties

        public DatabaseContext Database {
            get { return _database; }
            set { _database = value; }
        }
        public DbDataAdapter Adapter {
            get { return _adapter; }
            set { _adapter = value; }
        }
        public DataSet Data {
            get { return _dataSet; }
            set { _dataSet = value; }
        }
        public DataTable Table {
            get { return _table; }
            set { _table = value; }
        }

        #endregion

        /// <summary>
        /// Returns silently when no adapter is set, so calling it before an adapter is assigned is
        /// a no-op rather than an error.
        /// </summary>
        public void UpdateDataSet() {
            if (_adapter == null) {
                return;
            }

            // to update, DBMS uses the primary keys.
            try {
                // The adapter issues the insert, update and delete commands for the changed rows
                // in the assigned data set.
                _adapter.Update(_dataSet);
                ProgramUtility.WriteLine("update data set");
            }
            catch (DbException e1) {
                ProgramUtility.WriteLine(e1.ToString());
                throw new DatabaseContextException("Update data failed.", e1);
            }
            catch (DBConcurrencyException e2) {
                ProgramUtility.WriteLine(e2.ToString());
                throw new DatabaseContextException("Update data failed.", e2);
            }
            catch (InvalidOperationException e3) {
                ProgramUtility.WriteLine(e3.ToString());
                throw new DatabaseContextException("Update data failed.", e3);
            }
        }
    }
}

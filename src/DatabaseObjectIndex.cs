/*
 * Describes one index on a table: its catalog, schema and name, whether it is unique, and the
 * ordered columns it covers.
 */
using System.Collections.Generic;

namespace Oratorio {
    /// <summary>
    /// Encapsulate index on table
    /// </summary>
    public class DatabaseObjectIndex : DatabaseObject {
        private bool _isUnique;
        
        /// <summary>
        /// Starts as an empty list, so an index built by the constructor has no columns until
        /// callers add them or assign a new list.
        /// </summary>
        protected List<DatabaseColumn> _columnList = new List<DatabaseColumn>();

        #region properties
        
        public bool IsUnique {
            get { return _isUnique; }
            set { _isUnique = value; }
        }
        public List<DatabaseColumn> ColumnList {
            get { return _columnList; }
            set { _columnList = value; }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Sets only the inherited naming fields; IsUnique stays false until it is set.
        /// </summary>
        public DatabaseObjectIndex(string catalogName, string schemaName, string objectName) {
            _catalogName = catalogName;
            _schemaName = schemaName;
            _objectName = objectName;
        }

        #endregion

    }
}

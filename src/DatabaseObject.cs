namespace Oratorio {
    /// <summary>
    /// Named database object (table, index, ...) in a catalog and schema.
    /// </summary>
    public class DatabaseObject {
        protected string _catalogName;
        protected string _schemaName;
        protected string _objectName;

        public string ObjectName {
            get { return _objectName; }
            set { _objectName = value; }
        }
    }
}

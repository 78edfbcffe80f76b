/*
 * Describes one column of a database context: its name, its type and length kept as strings, and
 * whether it belongs to the primary key. Each property is a plain field with no checks or
 * conversion.
 */
namespace Oratorio
{
    /// <summary>
    /// DatabaseContext 列情報
    /// </summary>
    public class DatabaseContextColumn
    {
        private string _columnName;
        private string _typeString;
        /// <summary>
        /// The length is stored as text, like the type, so no numeric range is checked.
        /// </summary>
        private string _typeLength;
        /// <summary>
        /// A column counts as non-key until IsKey is set.
        /// </summary>
        private bool _isKey = false;


        /// <summary>
        /// 名前
        /// </summary>
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }


        /// <summary>
        /// 型文字列
        /// </summary>
        public string TypeString
        {
            get { return _typeString; }
            set { _typeString = value; }
        }


        /// <summary>
        /// データ長文字列
        /// </summary>
        public string TypeLength
        {
            get { return _typeLength; }
            set { _typeLength = value; }
        }


        /// <summary>
        /// 主キー
        /// </summary>
        public bool IsKey
        {
            get { return _isKey; }
            set { _isKey = value; }
        }
    }
}

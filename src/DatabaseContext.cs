/*
 * Declares the contract each database back end implements (connection, provider factory, script
 * generator, schema and object listings, and command and parameter creation), plus a page-fetching
 * interface and a plain column description that GetTableColumnList fills.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;


namespace Oratorio
{
  public interface DatabaseContext : IDisposable
  {
    DatabaseScriptGenerator ScriptGenerator { get; }

    int ProductTypeNumber { get; }
    bool Connected { get; }

    DbProviderFactory Factory { get; }
    DbConnection Connection { get; }
    string CurrentSchemaName { get; }
    string CurrentCatalogName { get; }

    void Close();
    string[] GetSchemaList();
    string GetCurrentSchema();

    DbDataAdapter CreateDataAdapter();
    DbCommand CreateCommand(string sql);
    DbCommandBuilder CreateCommandBuilder();
    DbParameter CreateParameter(string name, object value);

    string[] GetTableList(string catalog, string schema);
    string[] GetViewList(string catalog, string schema);
    DatabaseObjectIndex[] GetIndexList(string catalogFilter, string schemaFilter, string objectFilter);

    /// <summary>
    /// Results go into the list the caller passes rather than into a return value.
    /// </summary>
    void GetTableColumnList(string catalog, string schema, string tableName, List<DatabaseColumn> list);
  }

  public interface IDataPageRetriever
  {
    /// <summary>
    /// Takes a row boundary and a page size and returns those rows as a DataTable.
    /// </summary>
    DataTable SupplyPageOfData(int lowerPageBoundary, int rowsPerPage);
  }

  /// <summary>
  /// Plain holder for one column's metadata; every property is a settable pass-through to its
  /// field, with no validation.
  /// </summary>
  public class DatabaseColumn
  {
    private string _columnName;
    private string _typeString;
    private string _typeName;
    private string _typeLength;
    private bool _isKey;
    private bool _isNullable;
    private int _index;
    private bool _isDate;
    private bool _isNumber;

    public string ColumnName
    {
      get { return this._columnName; }
      set { this._columnName = value; }
    }
    /// <summary>
    /// TypeAndSize, TypeName and TypeLength are independent fields; setting one never updates the
    /// others.
    /// </summary>
    public string TypeAndSize
    {
      get { return this._typeString; }
      set { this._typeString = value; }
    }
    public string TypeName
    {
      get { return this._typeName; }
      set { this._typeName = value; }
    }
    public string TypeLength
    {
      get { return this._typeLength; }
      set { this._typeLength = value; }
    }
    public bool IsKey
    {
      get { return this._isKey; }
      set { this._isKey = value; }
    }
    public bool IsNullable
    {
      get { return this._isNullable; }
      set { this._isNullable = value; }
    }
    public int Index
    {
      get { return this._index; }
      set { this._index = value; }
    }
    public bool IsDate
    {
      get { return this._isDate; }
      set { this._isDate = value; }
    }
    public bool IsNumber
    {
      get { return this._isNumber; }
      set { this._isNumber = value; }
    }
  }
}

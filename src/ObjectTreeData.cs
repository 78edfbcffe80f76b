/*
 * Tag object for tree nodes, recording the node kind plus catalog, schema and name.
 * CreateReloadNode builds a child labelled NEW_NODE and tagged RELOAD, and IsReloadNode recognises
 * one, so callers can tell such placeholders from real nodes.
 */
using System;
using System.Windows.Forms;

namespace Oratorio
{
  public class ObjectTreeData
  {
    /// <summary>
    /// Text shown on placeholder reload nodes.
    /// </summary>
    public static readonly string NEW_NODE = "<.>";
    public enum NodeTypes
    {
      UNKNOWN
      , DATABASE
      , SCHEMA_LIST
      , TABLE_LIST
      , VIEW_LIST
      , DICTIONARY_LIST
      , SCHEMA
      , TABLE
      , VIEW
      , DICTIONARY
      , RELOAD
    }

    protected NodeTypes _nodeType;
    protected string _schema;
    protected string _catalog;
    protected string _name;

    public NodeTypes NodeType
    {
      get
      {
        return _nodeType;
      }
      set
      {
        _nodeType = value;
      }
    }

    public string Schema
    {
      get
      {
        return _schema;
      }
      set
      {
        _schema = value;
      }
    }

    public string Catalog
    {
      get
      {
        return _catalog;
      }
      set
      {
        _catalog = value;
      }
    }
    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
      }
    }


    public static TreeNode CreateReloadNode()
    {
      TreeNode node = new TreeNode(NEW_NODE);
      ObjectTreeData data = new ObjectTreeData(NodeTypes.RELOAD);
      node.Tag = data;
      return node;
    }

    public static bool IsReloadNode(TreeNode node)
    {
      if(node == null)
      {
        return false;
      }
      if(node.Tag == null)
      {
        return false;
      }
      // The cast throws InvalidCastException if a Tag holds some other type; only a null node or a
      // null tag yields false.
      ObjectTreeData data = (ObjectTreeData)(node.Tag);
      return (data._nodeType == NodeTypes.RELOAD);
    }

    /// <summary>
    /// Type and NodeType are two names for the same field.
    /// </summary>
    public NodeTypes Type
    {
      get
      {
        return this._nodeType;
      }
      set
      {
        this._nodeType = value;
      }
    }

    public ObjectTreeData(NodeTypes type)
    {
      this._nodeType = type;
    }
  }
}

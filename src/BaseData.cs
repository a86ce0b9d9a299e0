/*
 * Base for data records: an integer Index, an overridable Lock flag, and SetJson and GetJsonData
 * hooks that do nothing here. The base GetJsonData returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseData
{
    protected int _index = 0;
    protected bool _isLock;

    public int Index
    {
        get
        {
            return _index;
        }
        set
        {
            _index = value;
        }
    }

    public virtual bool Lock
    {
        get
        {
            return _isLock;
        }
        set
        {
            _isLock = value;
        }
    }

    public virtual void SetJson(Dictionary<string, object> json)  { }
    public virtual Dictionary<string, object> GetJsonData() { return null; }
}

/*
 * Base class for the data tables: Initialize rebuilds a table's lookups from its rows, and
 * SaveData adds one row.
 */
using UnityEngine;

public abstract class BaseDataTable : ScriptableObject
{
	public abstract void Initialize();

	public abstract void SaveData(object obj);

	public virtual void SaveData(string key, object obj) { }

	public virtual void Clear_Data() { }
}

/*
 * Lazily created single map from table positions to objects. SetObject only fills a cell that
 * GetObject reads as empty, and TryDestroyObject both destroys the object and drops its entry.
 */
using System.Collections.Generic;
using UnityEngine;

// The building map: a cell holds one live object; cells of a destroyed object read as empty.
public class GameMap
{
	private static GameMap _instance;
	/// <summary>
	/// TablePosition is a struct of three sbytes, so equal coordinates hit the same key.
	/// </summary>
	private readonly Dictionary<TablePosition, GameObject> _cells = new Dictionary<TablePosition, GameObject>();

	public static GameMap GetInstance()
	{
		return _instance ?? (_instance = new GameMap());
	}

	public GameObject GetObject(TablePosition pos)
	{
		GameObject o;
		return this._cells.TryGetValue(pos, out o) && o ? o : null;
	}

	public bool CanSetObject(TablePosition pos)
	{
		return !this.GetObject(pos);
	}

	public bool SetObject(GameObject o, TablePosition pos)
	{
		if (!this.CanSetObject(pos))
		{
			return false;
		}
		this._cells[pos] = o;
		return true;
	}

	public bool TryDestroyObject(TablePosition pos)
	{
		GameObject o = this.GetObject(pos);
		if (!o)
		{
			return false;
		}
		Object.Destroy(o);
		this._cells.Remove(pos);
		return true;
	}
}

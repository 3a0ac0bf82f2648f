/*
 * Turns world positions into GameMap cells by subtracting this object's position and rounding each
 * axis, then hands placement, lookup and removal to GameMap. Init must run before the other calls,
 * since they use the map it fetches. Ground builds go on even layers and need no "Col"-tagged
 * object in the 3×3 area below. Normal builds go on odd layers above an occupied cell. Multi-cell
 * objects are checked in full before any cell is written.
 */
using UnityEngine;
using System.Linq;

public class GameMapPositionConvertor : MonoBehaviour
{
    private static GameMapPositionConvertor _instance;
    private GameMap _gameMap;
	private float _offsetX, _offsetY, _offsetZ;
	private Vector3 _offset;

    // Use this for initialization
    private void Awake()
    {
        // The last instance to wake is the one GetInstance returns. The offset is cached here, so
        // moving this object later does not shift the grid.
        _instance = this;
		this._offset = this.transform.position;
		this._offsetX = this._offset.x;
		this._offsetY = this._offset.y;
		this._offsetZ = this._offset.z;
    }

    public void Init ()
    {
        this._gameMap = GameMap.GetInstance();
    }

    public bool CanSetBuild(Vector3 pos, BuildType type)
    {
        Vector3 r = pos - this._offset;
        // Offset-relative x and z must fit in -128..127 because they are cast to sbyte, and y must
        // lie in 0..64.
        if (r.x > 127 || r.x < -128 || r.y > 64 || r.y < 0 || r.z > 127 || r.z < -128)
        {
            return false;
        }
        switch (type)
        {
            case BuildType.Ground:
            {
				// Ground builds go only on even layers. For example, r.y 2.2 rounds to 2 and
				// passes, while 3.0 fails.
				if (System.Math.Round(r.y)%2 != 0)
					return false;
				if (System.Math.Round(r.y) != 0)
                {
                    // Above layer 0, the nine cells of the 3×3 block one layer down (x and z each
                    // ±1) are fetched.
                    GameObject[] gs = new GameObject[9];
					int l = 0;
                    for (sbyte i = -1; i <= 1; ++i)
                    {
                        for (sbyte j = -1; j <= 1; ++j)
                        {
                            // TablePosition.Create takes x, then z, then the layer.
                            gs[l++] = this._gameMap.GetObject(TablePosition.Create((sbyte)(System.Math.Round (r.x) + i), (sbyte)(System.Math.Round (r.z) + j), (sbyte)(System.Math.Round (r.y) - 1)));
                        }
                    }
                    if (gs.Any(o => o && o.tag.Equals("Col")))
                    {
						Debug.Log ("Any col");
                        return false;
                    }
                }
                break;
            }
            case BuildType.Normal:
            {
				// Normal builds go only on odd layers, and only over a cell that already holds an
				// object.
				if (System.Math.Round (r.y)%2 == 0)
					return false;
				if (!this._gameMap.GetObject(TablePosition.Create((sbyte)System.Math.Round(r.x), (sbyte)System.Math.Round (r.z), (sbyte)(System.Math.Round (r.y) - 1))))
                {
                    return false;
				}
                break;
            }
        }
		// Once the type rules pass, GameMap decides whether the target cell itself is free.
		return this._gameMap.CanSetObject(TablePosition.Create((sbyte)System.Math.Round (r.x), (sbyte)System.Math.Round (r.z), (sbyte)System.Math.Round (r.y)));
    }

    public bool SetBuild(Vector3 pos, Build build)
    {
		Vector3 r = pos - this._offset;
        if (r.x > 127 || r.x < -128 || r.y > 64 || r.y < 0 || r.z > 127 || r.z < -128)
        {
            return false;
        }
		bool placed = this._gameMap.SetObject(build.gameObject, TablePosition.Create((sbyte)System.Math.Round (r.x), (sbyte)System.Math.Round (r.z), (sbyte)System.Math.Round (r.y)));
        if (placed)
        {
			// Snaps the build to its cell: the rounded offset-relative coordinates plus the cached
			// offset.
			build.transform.position = new Vector3 ((float)System.Math.Round (r.x) + this._offsetX, (float)System.Math.Round (r.y) + this._offsetY, (float)System.Math.Round (r.z) + this._offsetZ);
        }
        return placed;
    }

    public bool SetBigObject(Vector3 pos, Vector3 size, Build build)
    {
		Vector3 r = pos - this._offset;
		if (r.x > 127 || r.x < -128 || r.y > 64 || r.y < 0 || r.z > 127 || r.z < -128 || size.x < 1 || size.y < 1 || size.z < 1)
        {
            return false;
        }
		// Every cell is checked before any is written, so a failed check leaves the map unchanged.
		// A size of 2.4 rounds to 2 cells along that axis.
		for (int k = 0 ; k < System.Math.Round (size.y) ; ++k)
        {
			for (int i = 0; i < System.Math.Round (size.x); ++i)
            {
				for (int j = 0; j < System.Math.Round (size.z); ++j)
                {
					if (r.x + i > 127 || r.y + k > 64 || r.z + j > 127 || !this._gameMap.CanSetObject(TablePosition.Create((sbyte)System.Math.Round(r.x + i), (sbyte)System.Math.Round(r.z + j), (sbyte)System.Math.Round(r.y + k))))
                    {
                        return false;
                    }
                }
            }
        }

		// Each covered cell gets a reference to the same build object, and SetObject results are
		// not checked here.
		for (int k = 0 ; k < System.Math.Round (size.y) ; ++k)
        {
			for (int i = 0; i < System.Math.Round (size.x); ++i)
            {
				for (int j = 0; j < System.Math.Round (size.z); ++j)
                {
					this._gameMap.SetObject(build.gameObject, TablePosition.Create ((sbyte)System.Math.Round (r.x + i), (sbyte)System.Math.Round (r.z + j), (sbyte)System.Math.Round (r.y + k)));
                }
            }
        }
        return true;
    }

    public bool TryDestroyObject(Vector3 pos)
    {
		Vector3 r = pos - this._offset;
		return this._gameMap.TryDestroyObject(TablePosition.Create((sbyte)System.Math.Round (r.x), (sbyte)System.Math.Round (r.z), (sbyte)System.Math.Round (r.y)));
    }
    public GameObject GetObject (Vector3 pos)
    {
		Vector3 r = pos - this._offset;
		return this._gameMap.GetObject(TablePosition.Create((sbyte)System.Math.Round (r.x), (sbyte)System.Math.Round (r.z), (sbyte)System.Math.Round (r.y)));
    }

    public static GameMapPositionConvertor GetInstance()
    {
        return _instance;
    }
}

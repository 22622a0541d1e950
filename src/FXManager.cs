/*
 * Spawns effect prefabs picked from _pool, using the FXID value as the index, through a static
 * instance set in Start.
 */
using UnityEngine;

public class FXManager : MonoBehaviour
{
    public GameObject[] _pool;
    public static FXManager instance;
    
	public void Start ()
    {
        instance = this;
	}

    public void GetFX(FXID type, Vector3 pos, Quaternion rot)
    {
        // _pool order must match the FXID values.
        UnityEngine.Object.Instantiate(_pool[(int)type], pos, rot);
    }

    public GameObject GetFXWithCopy(FXID type, Vector3 pos, Quaternion rot)
    {
        return Instantiate(_pool[(int)type], pos, rot) as GameObject;
    }
}

/*
 * Keeps inactive, reusable objects for each ObjType. Start prefills each PoolInfo with amount
 * clones parented to its container. GetPoolObj hands out the last listed object, or instantiates a
 * fresh one when the list is empty, and CoolObj deactivates an object and lists it again. Objects
 * taken from the list come back inactive, so callers place and activate them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PoolInfo
{
    public GameObject objPref;
    public GameObject container;
    /// <summary>
    /// The first PoolInfo with a matching type is used.
    /// </summary>
    public ObjType type;
    
    [HideInInspector]
    public List<GameObject> pool = new List<GameObject>();

    public int amount = 10;
}
public class ObjectPool : MonoBehaviour
{
    public static ObjectPool instance;

    [SerializeField] private List<PoolInfo> ListOfPool = new List<PoolInfo>();

    void Awake()
    {
        // A later ObjectPool leaves the first one as instance and is never registered.
        if(instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        for(int i = 0; i < ListOfPool.Count; i++)
        {
            FillPool(ListOfPool[i]);
        }
    }
    
    private void FillPool(PoolInfo info)
    {
        for(int i = 0; i < info.amount; i++)
        {
            GameObject tmp = Instantiate(info.objPref, info.container.transform);
            tmp.gameObject.SetActive(false);
            info.pool.Add(tmp);
        }
    }
    public GameObject GetPoolObj(ObjType type)
    {
        PoolInfo info = GetPoolByType(type);
        List<GameObject> pool = info.pool;
        GameObject tmp = null;

        if(pool.Count > 0)
        {
            tmp = pool[pool.Count - 1];
            pool.Remove(tmp);
        }
        else
        {
            tmp = Instantiate(info.objPref, info.container.transform);
        }
        return tmp;
    }
    public void CoolObj(GameObject ob, ObjType type)
    {
        ob.SetActive(false);
        List<GameObject> pool = GetPoolByType(type).pool;
        // An object returned twice is listed only once, so it cannot be handed out twice.
        if (!pool.Contains(ob))
        {
            pool.Add(ob);
        }
    }
    public PoolInfo GetPoolByType(ObjType type)
    {
        for(int i = 0; i < ListOfPool.Count; i++)
        {
            if (type == ListOfPool[i].type )
            {
                return ListOfPool[i];
            }
        }
        return null;
    }
}

public enum ObjType
{
    Arrow,
    Gem,
    Coin,
}

/*
 * MonoBehaviour pool that keeps inactive clones of several prefabs in one list and matches them to
 * a prefab by name. Awake preloads unless autoPreload is off, which leaves PreloadObjects to the
 * caller. The Pool variants reuse an inactive clone or create one, and the destroy methods remove
 * clones from both the list and the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    [HideInInspector]
    public GameObject firstPrefab{get{return prefabs[0];}}
    public GameObject[] prefabs;

    [HideInInspector]
    public List<GameObject> list;

    public Transform parent;
    public int noOfPreloadObjects = 1;

    public bool autoPreload = true;

    void Awake()
    {
        if (autoPreload) { PreloadObjects(); }
    }

    public void PreloadObjects()
    {
        list = new List<GameObject>();

        int length = prefabs.Length;
        for (int j = 0; j < length; j++)
        {
            // Creates noOfPreloadObjects clones per prefab, so 3 prefabs with 1 each give 3
            // clones.
            for (int i = 0; i < noOfPreloadObjects; i++)
            {
                Create(prefabs[j]);
            }
        }
    }

    public GameObject Pool(GameObject prefab)
    {
        int countList = list.Count;
        for (int i = 0; i < countList; i++)
        {
            // The name match works because Create gives each clone its prefab's name.
            if (list[i].activeSelf == false && prefab.name == list[i].name) { return list[i]; }
        }

        return Create(prefab);
    }

    public GameObject PoolRandomly()
    {
        // The integer Range excludes the maximum, so the index runs from 0 to Length-1.
        return Pool(prefabs[UnityEngine.Random.Range(0, prefabs.Length)]);
    }

    public GameObject PoolFirstPrefab()
    {
        return Pool(prefabs[0]);
    }

    public GameObject PoolPrefab(int prefabNumber)
    {
        return Pool(prefabs[prefabNumber]);
    }

    GameObject Create(GameObject prefab)
    {
        GameObject clone = GameObject.Instantiate(prefab);
        clone.name = prefab.name;
        clone.transform.parent = parent;
        clone.SetActive(false);

        list.Add(clone);

        return clone;
    }

    public void DestroyObject(GameObject obj)
    {
        list.Remove(obj);
        Destroy(obj);
    }

    public void DestroyObjects()
    {
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            Destroy(list[i]);
        }

        list.Clear();
    }
}

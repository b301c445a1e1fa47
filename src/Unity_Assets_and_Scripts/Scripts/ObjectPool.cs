/*
 * Static pooling helpers that keep clones of a prefab in a list the caller owns, handing back an
 * inactive clone before creating another. One pair of methods works on GameObject lists and a
 * generic pair works on lists of a component type. Preloading fills a list ahead of time. An item
 * counts as free only while its GameObject is inactive, so the caller has to activate what it gets
 * back, or the next request returns the same item.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    public static void PreloadObjects(int totalPreloadObjects, GameObject prefab, Transform parent, List<GameObject> list)
    {
        for (int i = 0; i < totalPreloadObjects; i++)
        {
            Create(prefab, parent, list);
        }
    }

    public static void PreloadObjects<T>(int totalPreloadObjects, GameObject prefab, Transform parent, List<T> list)
    {
        for (int i = 0; i < totalPreloadObjects; i++)
        {
            Create(prefab, parent, list);
        }
    }

    #region generic pooler
    /// <summary>
    /// Clones the prefab under parent, gives the clone the prefab's name and leaves it inactive,
    /// then stores the clone's T component in the list.
    /// </summary>
    static T Create<T>(GameObject prefab, Transform parent, List<T> list)
    {
        // Create a new Object
        GameObject clone = UnityEngine.Object.Instantiate(prefab, parent);
        clone.name = prefab.name;
        clone.SetActive(false);

        // add the object to the list
        T component = clone.GetComponent<T>();
        list.Add(component);

        return component;
    }

    public static T GetObject<T>(GameObject prefab, Transform parent, List<T> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Items may be GameObjects or components, so each is resolved to its GameObject before
            // its active state is checked.
            GameObject obj = list[i] as GameObject;
            if (obj == null)
            {
                Component component = list[i] as Component;
                if (component != null) { obj = component.gameObject; }
            }
            if (obj != null && obj.activeSelf == false)
            {
                return list[i];
            }
        }

        return Create(prefab, parent, list);
    }
    #endregion

    #region gameobject object pooler

    static GameObject Create(GameObject prefab, Transform parent, List<GameObject> list)
    {
        GameObject clone = GameObject.Instantiate(prefab);
        clone.name = prefab.name;
        clone.transform.SetParent(parent);
        clone.SetActive(false);

        list.Add(clone);

        return clone;
    }

    public static GameObject GetObject(GameObject prefab, Transform parent, List<GameObject> list)
    {
        // A fresh clone is added only after the whole list has been searched.
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (list[i].activeSelf == false)
            {
                return list[i];
            }
        }

        return Create(prefab, parent, list);
    }
    #endregion
}

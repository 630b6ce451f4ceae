/*
 * Advances every registered ITimedObject by Time.deltaTime each frame. Once an object is within
 * one second of its EndTime, it calls OnEndTime and removes the object. Objects join through the
 * AddToMainUpdate extension, which reaches the scene instance through Manager.
 */
using UnityEngine;
using System.Collections.Generic;
using TimeStamper;
using System;

public class MainUpdate : MonoBehaviour
{
    private static MainUpdate instance;
    [HideInInspector]
    public List<ITimedObject> timedObjects = new List<ITimedObject>();

    /// <summary>
    /// Caches the first MainUpdate found in the scene. With none present FindObjectOfType returns
    /// null, and AddToMainUpdate would then throw.
    /// </summary>
    public static MainUpdate Manager
    {
        get
        {
            if (instance == null)
            {
                instance = (MainUpdate)FindObjectOfType(typeof(MainUpdate));
            }
            return instance;
        }
    }

    public List<ITimedObject> TimedObjects
    {
        get
        {
            return timedObjects;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = (MainUpdate)FindObjectOfType(typeof(MainUpdate));
        }
    }

    public void Remove(ITimedObject item)
    {
        if (timedObjects.Contains(item))
        {
            timedObjects.Remove(item);
        }
    }

    public bool Contains(ITimedObject item)
    {
        return timedObjects.Contains(item);
    }

    void Update()
    {
        if (timedObjects.Count > 0)
        {
            for (int i = 0; i < timedObjects.Count; i++)
            {
                timedObjects[i].CurrentTime += Time.deltaTime;

                // Fires one second early: with EndTime 10, OnEndTime runs in the first frame where
                // CurrentTime reaches 9.
                if (timedObjects[i].CurrentTime >= timedObjects[i].EndTime - 1f)
                {
                    timedObjects[i].OnEndTime();
                    timedObjects.Remove(timedObjects[i]);
                }
            }
        }
    }
}

public static class MainUpdateExtension
{
    public static void AddToMainUpdate(this ITimedObject tObject)
    {
        MainUpdate.Manager.TimedObjects.Add(tObject);
    }
}

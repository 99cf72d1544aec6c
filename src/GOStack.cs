/*
 * Keeps a pool of copies of a template object, created inactive and optionally parented, so
 * callers reuse them instead of instantiating each time. Get hands out the first inactive copy and
 * grows the pool when none is free; Reset deactivates every copy to release them all at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class GOStack {
    GameObject parent;
    GameObject template;
    List<GameObject> objects = new List<GameObject>();

    public GOStack(GameObject parent, GameObject template, int size = 20) {
        this.parent = parent;
        this.template = template;

        for (int i = 0; i < size; i++) {
            objects.Add(GameObject.Instantiate(template));
            objects[i].SetActive(false);
            if (parent != null)
                objects[i].transform.SetParent(parent.transform);
        }
    }

    public void Reset() {
        for (int i = 0; i < objects.Count; i++) {
            objects[i].SetActive(false);
        }
    }

    public GameObject Get() {
        for (int i = 0; i < objects.Count; i++) {
            // Get never activates what it returns, so until the caller activates it, the next call
            // returns the same object.
            if (!objects[i].activeSelf) {
                return objects[i];
            }
        }

        objects.Add(GameObject.Instantiate(template));
        if (parent != null)
            objects[objects.Count - 1].transform.SetParent(parent.transform);

        return objects[objects.Count - 1];
    }
}

/*
 * Transform helpers that parent a child so it sits exactly at its parent's origin, optionally
 * after instantiating a prefab. The rest are depth-first walks of a hierarchy that set layers or
 * collect tagged transforms, each counting the starting object itself.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameObjectUtil
{
    /// <summary>
    /// SetParent keeps the world pose, so the local scale, rotation and position are reset
    /// afterwards to match the parent.
    /// </summary>
    public static void SetParentToLocalZero(this Transform aChild, Transform aParent)
    {
        aChild.SetParent(aParent);
        aChild.localScale = Vector3.one;
        aChild.localRotation = Quaternion.identity;
        aChild.localPosition = Vector3.zero;
    }

    public static T InstantiateAndParent<T>(GameObject aGameObject, Transform aParent)
    {
        var v_go = GameObject.Instantiate(aGameObject);
        SetParentToLocalZero(v_go.transform, aParent);

        if (typeof(T) == typeof(void))
            return default;

        return v_go.GetComponent<T>();
    }

    /// <summary>
    /// The excepted layer only stops the change on that object; its children are still visited.
    /// </summary>
    public static void SetLayerRecursively(GameObject aObj, int aLayer, int aExceptLayer)
    {
        if (aObj.layer != aExceptLayer)
        {
            aObj.layer = aLayer;
        }

        for (int v_index = 0; v_index < aObj.transform.childCount; v_index++)
        {
            SetLayerRecursively(aObj.transform.GetChild(v_index).gameObject, aLayer, aExceptLayer);
        }
    }

    public static void FindChildrenWithTag(Transform aTransform, string aTag, ref List<Transform> aChildrenList)
    {
        if (aTransform.gameObject.tag == aTag)
            aChildrenList.Add(aTransform);

        for (int i = 0; i < aTransform.childCount; i++)
            FindChildrenWithTag(aTransform.GetChild(i), aTag, ref aChildrenList);
    }

    /// <summary>
    /// Returns the first match in pre-order, the start transform included, or null when nothing
    /// carries the tag.
    /// </summary>
    public static Transform FindFirstChildWithTag(Transform aTransform, string aTag)
    {
        if (aTransform.gameObject.tag == aTag)
            return aTransform;

        for (int i = 0; i < aTransform.childCount; i++)
        {
            Transform child = FindFirstChildWithTag(aTransform.GetChild(i), aTag);
            if (child != null)
                return child;
        }

        return null;
    }

}

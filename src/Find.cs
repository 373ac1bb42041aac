/*
 * Static helpers that locate objects in a Unity transform hierarchy by name or by identity.
 * FindChildObject is the core search. Each FindChildComponent wrapper finds a descendant by name
 * and returns its component of one type, giving null when either the object or the component is
 * absent. FindParentObject searches the other way, up the ancestor chain.
 */
using UnityEngine;

public class Find
{
    
	// Use this for initialization
	public Find()
    {
	
	}

    /// <summary>
    /// Searches descendants only, never parent itself. At each level it checks all direct children
    /// before recursing into them in order, so a direct child wins over a deeper match. A match
    /// anywhere under the first child still wins over one under the second: if A holds X named
    /// Sprite and B holds Y named Sprite, X is returned.
    /// </summary>
    static public GameObject FindChildObject(GameObject parent, string objName)
    {
        // A null parent logs a warning and yields null rather than throwing.
        if (null == parent)
        {
            Debug.LogWarning("Find.FindChildObject() - error - if(null == parent)");
            return null;
        }

        Transform pare_t = parent.transform;

        for (int i = 0; i < pare_t.childCount; ++i)
        {
            Transform child_t = pare_t.GetChild(i);
            // Names must compare equal in full; a partial name does not match.
            if (child_t.name.CompareTo(objName) == 0)
            {
                return child_t.gameObject;
            }
        }
        for (int i = 0; i < pare_t.childCount; ++i)
        {
            Transform child_t = pare_t.GetChild(i);
            // Children without children are skipped, since recursing into them could only return
            // null.
            if (child_t.childCount > 0)
            {
                GameObject obj = FindChildObject(child_t.gameObject, objName);
                if (null != obj)
                {
                    return obj;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Follows the same order as FindChildObject but compares object identity. It returns true for
    /// a descendant at any depth, and false for parent itself or a null parent.
    /// </summary>
    static public bool IsChildObject(GameObject parent, GameObject child)
    {
        if (null == parent)
        {
            Debug.LogWarning("Find.FindChildObject() - error - if(null == parent)");
            return false;
        }

        Transform pare_t = parent.transform;

        for (int i = 0; i < pare_t.childCount; ++i)
        {
            Transform child_t = pare_t.GetChild(i);
            if (child_t.gameObject == child)
            {
                return true;
            }
        }
        for (int i = 0; i < pare_t.childCount; ++i)
        {
            Transform child_t = pare_t.GetChild(i);
            if (child_t.childCount > 0 && IsChildObject(child_t.gameObject, child))
            {
                return true;
            }
        }

        return false;
    } 



    /// <summary>
    /// Takes a runtime Type, for components the typed wrappers below do not cover.
    /// </summary>
    static public Component FindChildComponent(GameObject parent, string objName, System.Type type)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(type);
    }

    static public UIWidget FindChildComponentWidget(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        // The as cast yields null when the found object has no UIWidget, so callers must check the
        // result.
        return obj.GetComponent(typeof(UIWidget)) as UIWidget;
    }

    static public UILabel FindChildComponentLabel(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(UILabel)) as UILabel;
    }
    static public UIButton FindChildComponentButton(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(UIButton)) as UIButton;
    }
    static public UIScrollView FindChildComponentScroll(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(UIScrollView)) as UIScrollView;
    }
    static public UISlider FindChildComponentSlider(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(UISlider)) as UISlider;
    }
    static public UIScrollBar FindChildComponentScrollBar(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(UIScrollBar)) as UIScrollBar;
    }
    static public SpringPanel FindChildComponentSpringPanel(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(SpringPanel)) as SpringPanel;
    }
    static public UISprite FindChildComponentSprite(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(UISprite)) as UISprite;
    }
    static public UIInput FindChildComponentInput(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(UIInput)) as UIInput;
    }
    static public UIPopupList FindChildComponentPopList(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(UIPopupList)) as UIPopupList;
    }
    static public UITexture FindChildComponentTexture(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(UITexture)) as UITexture;
    }
    static public UITable FindChildComponentTable(GameObject parent, string objName)
    {
        GameObject obj = FindChildObject(parent, objName);
        if (null == obj) return null;

        return obj.GetComponent(typeof(UITable)) as UITable;
    }
    /// <summary>
    /// Walks up from child's parent to the root and returns the nearest ancestor whose name
    /// contains containkey as a substring. child itself is not tested and must not be null.
    /// </summary>
    static public GameObject FindParentObject(GameObject child, string containkey)
    {
        Transform parent_t = child.transform.parent;

        while (null != parent_t)
        {
            if (parent_t.name.Contains(containkey))
            {
                return parent_t.gameObject;
            }

            parent_t = parent_t.parent;
        }

        return null;
    }
}

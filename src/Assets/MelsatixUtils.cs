/*
 * Static Unity helpers with no shared state. They build rich-text color tags from a Color, a hex
 * string or a rarity index. They walk a transform hierarchy breadth-first to shift or set sorting
 * orders or to tint renderers. They also decide whether a shop item is unlocked by room level and
 * format a number of seconds as hours and minutes.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;

public class MelsatixUtils
{

    public MelsatixUtils() { }

    /// <summary>
    /// Each channel is multiplied by 255 and truncated before being written as two hex digits, so
    /// 0.5 gives 127 and "7F"; alpha is fixed at "ff". A channel above 1 produces more than two
    /// digits.
    /// </summary>
    public static string colorWord(string _s, Color _c)
    {
        string cw = string.Empty;

        int r = (int)(_c.r * 255);
        int g = (int)(_c.g * 255);
        int b = (int)(_c.b * 255);

        string R = r.ToString("X2");
        string G = g.ToString("X2");
        string B = b.ToString("X2");

        cw = cw + "<color=#" + R + G + B + "ff>" + _s + "</color>";
        return cw;
    }
    /// <summary>
    /// Expects color as six hex digits RRGGBB with no '#', because '#' and the alpha "ff" are added
    /// here.
    /// </summary>
    public static string colorWord(string _s, string color)
    {
        string cw = string.Empty;

        //<color=#RRGGBBAA>Text</color>
        cw = cw + "<color=#" + color + "ff>" + _s + "</color>";
        return cw;
    }

    /// <summary>
    /// Rarity 0, or any value other than 1 to 3, stays grey, written "7F7F7F". Rarity 1 has green
    /// 0.46875 × 255 = 119.53, truncated to "77", and blue "00". Rarity 2 gives "FF00FF" and rarity
    /// 3 gives "00FFFF".
    /// </summary>
    public static string RarityColor(string _s, int _rare)
    {
        string cw = "";
        Color c = Color.grey;
        if (_rare == 0)
        {
            c = UnityEngine.Color.grey;
        }
        else if (_rare == 1)
        {
            c = new Color(0.99607843f, 0.46875f, 0);
        }
        else if (_rare == 2)
        {
            c = UnityEngine.Color.magenta;
        }
        else if (_rare == 3)
        {
            c = UnityEngine.Color.cyan;
        }
        int r = (int)(c.r * 255);
        int g = (int)(c.g * 255);
        int b = (int)(c.b * 255);

        string R = r.ToString("X2");
        string G = g.ToString("X2");
        string B = b.ToString("X2");

        cw = cw + "<color=#" + R + G + B + "ff>" + _s + "</color>";
        return cw;
    }


    public static void AllChildAddSO_3D(Transform _t, int _sorting_plus)
    {
        // Breadth-first walk: the list grows while i moves through it, so each added child is
        // expanded later in turn. Children whose names contain "MovingChar" are never added, so
        // their whole subtree keeps its sorting order; the root is always included.
        List<Transform> childList = new List<Transform>();
        childList.Add(_t);
        for (int i = 0; i < childList.Count; i++)
        {
            foreach (Transform child in childList[i])
            {
                if (!childList.Contains(child) && !child.gameObject.name.Contains("MovingChar"))
                {
                    childList.Add(child);
                }
            }
        }

        foreach (Transform child in childList)
        {
            if (child.GetComponent<SpriteRenderer>() != null || child.GetComponent<MeshRenderer>() != null)
            {
                // GetComponent<Renderer> finds the SpriteRenderer or MeshRenderer checked above,
                // since both are Renderers. The shift is relative, so two calls with 2 add 4.
                child.GetComponent<Renderer>().sortingOrder += _sorting_plus;
            }
            if (child.GetComponent<Canvas>() != null)
            {
                child.GetComponent<Canvas>().sortingOrder += _sorting_plus;
            }
        }
    }

    /// <summary>
    /// Same walk without the "MovingChar" exclusion; the order is set to an absolute value, so
    /// repeated calls give the same result.
    /// </summary>
    public static void AllChildSO_3D(Transform _t, int _sorting)
    {
        List<Transform> childList = new List<Transform>();
        childList.Add(_t);
        for (int i = 0; i < childList.Count; i++)
        {
            foreach (Transform child in childList[i])
            {
                if (!childList.Contains(child))
                {
                    childList.Add(child);
                }
            }
        }

        foreach (Transform child in childList)
        {
            if (child.GetComponent<SpriteRenderer>() != null || child.GetComponent<MeshRenderer>() != null)
            {
                child.GetComponent<Renderer>().sortingOrder = _sorting;
            }
            if (child.GetComponent<Canvas>() != null)
            {
                child.GetComponent<Canvas>().sortingOrder = _sorting;
            }
        }
    }

    public static void AllChildColor_3D(Transform _t, Color _color)
    {
        List<Transform> childList = new List<Transform>();
        childList.Add(_t);
        for (int i = 0; i < childList.Count; i++)
        {
            foreach (Transform child in childList[i])
            {
                if (!childList.Contains(child))
                {
                    childList.Add(child);
                }
            }
        }

        foreach (Transform child in childList)
        {
            if (child.GetComponent<SpriteRenderer>() != null)
            {
                child.GetComponent<SpriteRenderer>().color = _color;
            }
            if (child.GetComponent<MeshRenderer>() != null)
            {
                // Reading MeshRenderer.material gives this renderer its own material instance, so
                // objects that shared the material keep their color. Canvas nodes are not tinted.
                child.GetComponent<MeshRenderer>().material.color = _color;
            }
        }
    }

    public static bool CheckIsConstructing()
    {
        UserProfile myProfile = StaticHelper.GetUserProfile();

        return true;
    }

    /// <summary>
    /// Item 1 is unlocked at any level; items 2 to 5 need room level 3, 5, 7 and 8; any other ID
    /// returns false. A level 6 room, for example, unlocks items 1 to 3.
    /// </summary>
    public static bool CheckShopItemIsUnlocked(DataObject.UserShopItem _usi,DataObject.UserShopRoom _usr)
    {
        int itemID = (int)_usi.getShopItemID();
        int roomLevel = (int)_usr.getUserShopRoomLevel();
        bool isUnlocked = false;
        if (itemID == 1)
        {
            isUnlocked = true;
        }
        else if (itemID == 2 && roomLevel >= 3)
        {
            isUnlocked = true;
        }
        else if (itemID == 3 && roomLevel >= 5)
        {
            isUnlocked = true;
        }
        else if (itemID == 4 && roomLevel >= 7)
        {
            isUnlocked = true;
        }
        else if (itemID == 5 && roomLevel >= 8)
        {
            isUnlocked = true;
        }
        return isUnlocked;
    }


    /// <summary>
    /// Hours are left out when zero, minutes are padded to two digits and leftover seconds are
    /// dropped: 5400 gives "1h30m" and 125 gives "02m". A zero minute part is shown as 1, so 3600
    /// gives "1h01m" and 30 gives "01m".
    /// </summary>
    public static string secondToHrMin(long second)
    {
        string clock = string.Empty;
        int hr = (int)(second / 3600f);
        if (hr > 0)
        {
            clock = clock + hr.ToString() + "h";
        }
        int mi = (int)(second % 3600f / 60f);
        if (mi < 10)
        {
            if (mi == 0)
            {
                mi = 1;
            }
            clock = clock + "0" + mi.ToString() + "m";
        }
        else
        {
            clock = clock + mi.ToString() + "m";
        }
        return clock;
    }
}

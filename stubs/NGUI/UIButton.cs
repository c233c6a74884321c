// Stand-in for NGUI's UIButton: a click runs its handlers while it is enabled, with
// UIButton.current set to it. The host delivers a click by sending "OnClick" to the object.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public bool isEnabled = true;

    public string normalSprite = string.Empty;

    public List<Action> onClick = new List<Action>();

    void OnClick()
    {
        if (!isEnabled || !enabled || !gameObject.activeInHierarchy)
        {
            return;
        }
        UIButton previous = current;
        current = this;
        try
        {
            foreach (Action handler in onClick.ToArray())
            {
                handler();
            }
        }
        finally
        {
            current = previous;
        }
    }
}

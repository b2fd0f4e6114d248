/*
 * Places the attached GUIText once, in Start, by setting its pixel offset from the screen size, an
 * alignment per axis and margins. Each alignment value's name is compared with "left", "center",
 * "right", "bottom" and "top"; any other name leaves that axis of the offset as it was.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUIText))]
public class GUItxt : MonoBehaviour
{
    public alignX2 Hoz_align;
    public alignY2 Vert_align;
    public int Hoz_margin;
    public int Vert_margin;
    public bool fitScreen;

    public virtual void Start()
    {
        useGUILayout = false;
        // On screens 320 pixels tall or less with fitScreen set, the text turns white and the
        // vertical margin is forced to 30, replacing the inspector value before the vertical step
        // below reads it.
        if (fitScreen && Screen.height <= 320)
        {
            guiText.material.color = Color.white;
            Vert_margin = 30;
        }
        string horizontal = Hoz_align.ToString();
        Vector2 offset;
        if (horizontal == "left")
        {
            int x = 0 + Hoz_margin;
            offset = guiText.pixelOffset;
            offset.x = x;
            guiText.pixelOffset = offset;
        }
        else if (horizontal == "center")
        {
            float x = Screen.width * 0.5f;
            offset = guiText.pixelOffset;
            offset.x = x;
            guiText.pixelOffset = offset;
        }
        else if (horizontal == "right")
        {
            // Margins count inward from the right edge: width 480 and margin 10 give x = 470. The
            // center cases ignore the margins.
            int x = Screen.width - Hoz_margin;
            offset = guiText.pixelOffset;
            offset.x = x;
            guiText.pixelOffset = offset;
        }
        string vertical = Vert_align.ToString();
        if (vertical == "bottom")
        {
            int y = 0 + Vert_margin;
            offset = guiText.pixelOffset;
            offset.y = y;
            guiText.pixelOffset = offset;
        }
        else if (vertical == "center")
        {
            float y = Screen.height * 0.5f;
            offset = guiText.pixelOffset;
            offset.y = y;
            guiText.pixelOffset = offset;
        }
        else if (vertical == "top")
        {
            int y = Screen.height - Vert_margin;
            offset = guiText.pixelOffset;
            offset.y = y;
            guiText.pixelOffset = offset;
        }
    }

    public virtual void Main()
    {
    }
}

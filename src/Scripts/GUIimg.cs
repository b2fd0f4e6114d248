/*
 * Places the attached GUITexture once, in Start, by rewriting its pixel inset from the screen
 * size, the texture's own size, an alignment per axis and margins. Alignment values are matched by
 * name against "left", "center", "right", "bottom" and "top"; any other name leaves that
 * coordinate untouched.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class GUIimg : MonoBehaviour
{
    public alignX Hoz_align;
    public alignY Vert_align;
    public double Hoz_margin;
    public double Vert_margin;
    public bool fitScreen;
    private double height;
    private double width;

    public virtual void Start()
    {
        useGUILayout = false;
        Rect inset;
        // With fitScreen on screens 320 pixels tall or less, the inset is halved in both
        // dimensions. The width and height cached below take the halved values, so positioning
        // uses the smaller size.
        if (fitScreen && Screen.height <= 320)
        {
            float halfWidth = guiTexture.pixelInset.width * 0.5f;
            inset = guiTexture.pixelInset;
            inset.width = halfWidth;
            guiTexture.pixelInset = inset;
            float halfHeight = guiTexture.pixelInset.height * 0.5f;
            inset = guiTexture.pixelInset;
            inset.height = halfHeight;
            guiTexture.pixelInset = inset;
        }
        width = guiTexture.pixelInset.width;
        height = guiTexture.pixelInset.height;
        string horizontal = Hoz_align.ToString();
        if (horizontal == "left")
        {
            double x = 0 + Hoz_margin;
            inset = guiTexture.pixelInset;
            inset.x = (float)x;
            guiTexture.pixelInset = inset;
        }
        else if (horizontal == "center")
        {
            // Centers the image and shifts it by the margin: screen width 480 and image width 100
            // give x = 240 - 50 = 190.
            double x = Screen.width * 0.5f - width * 0.5f + Hoz_margin;
            inset = guiTexture.pixelInset;
            inset.x = (float)x;
            guiTexture.pixelInset = inset;
        }
        else if (horizontal == "right")
        {
            double x = Screen.width - width - Hoz_margin;
            inset = guiTexture.pixelInset;
            inset.x = (float)x;
            guiTexture.pixelInset = inset;
        }
        string vertical = Vert_align.ToString();
        if (vertical == "bottom")
        {
            double y = 0 + Vert_margin;
            inset = guiTexture.pixelInset;
            inset.y = (float)y;
            guiTexture.pixelInset = inset;
        }
        else if (vertical == "center")
        {
            double y = Screen.height * 0.5f - height * 0.5f + Vert_margin;
            inset = guiTexture.pixelInset;
            inset.y = (float)y;
            guiTexture.pixelInset = inset;
        }
        else if (vertical == "top")
        {
            // Keeps the image's top edge Vert_margin below the screen top: screen height 320,
            // image height 64 and margin 10 give y = 246.
            double y = Screen.height - height - Vert_margin;
            inset = guiTexture.pixelInset;
            inset.y = (float)y;
            guiTexture.pixelInset = inset;
        }
    }

    public virtual void Main()
    {
    }
}

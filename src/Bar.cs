/*
 * Draws a horizontal IMGUI bar from two one-pixel textures and fills the share of the rect that
 * matches where Value sits between MinValue and MaxValue. Init must build the textures before any
 * Draw.
 */
using System;

using UnityEngine;
public class Bar 
{
    // Health Attributes
    public float MaxValue;
    public float Value;
    public float MinValue;
    public readonly Color ForeColor;
    public readonly Color BackColor;
    private Texture2D _txFore;
    private Texture2D _txBack;
    private bool Initialized;
    public Bar(Color foreColor, Color backColor, float value, float maxValue, float minValue = 0f) 
    {
        Value = value;
        MinValue = minValue;
        MaxValue = maxValue;
        ForeColor = foreColor;
        BackColor = backColor;
    }
    public void Init() 
    {
        // A one-pixel texture with repeat wrap is stretched by DrawTexture into a solid block of
        // one colour.
        this._txFore = new Texture2D(1, 1) { wrapMode = TextureWrapMode.Repeat };
        _txFore.SetPixel(0, 0, ForeColor);
        _txFore.Apply();

        this._txBack = new Texture2D(1, 1) { wrapMode = TextureWrapMode.Repeat };
        _txBack.SetPixel(0, 0, BackColor);
        _txBack.Apply();

        Initialized = true;
    }

    public void Draw(Rect rect) 
    {
        if (!Initialized) 
        {
            throw new InvalidOperationException("This bar has not been initialized! Use Init before the first Draw call");
        }
        //draw the background
        GUI.DrawTexture(rect, this._txBack);
        //draw the filled-in part
        GUI.DrawTexture(new Rect(rect.x, rect.y, ((Value -  MinValue) / (MaxValue - MinValue)) * rect.width, rect.height), this._txFore);
    }
    /// <summary>
    /// Packs the four coordinates into a Rect and draws the same way.
    /// </summary>
    public void Draw(float x, float y, float w, float h) 
    {
        this.Draw(new Rect(x, y, w, h));
    }

}

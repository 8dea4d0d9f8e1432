/*
 * Holds a color as hue in degrees, saturation, lightness and alpha, and converts it to and from
 * Unity's Color. Implicit operators let either form be assigned to the other, with alpha carried
 * through unchanged. Both directions use the standard HSL formulas with channels in the 0 to 1
 * range.
 */
using UnityEngine;
using System; 
 
[Serializable] 
public class HSLColor 
{ 
    public float h, s, l, a; 
     
    public HSLColor(float h, float s, float l, float a) 
    { 
        this.h = h; 
        this.s = s; 
        this.l = l; 
        this.a = a; 
    } 
     
    public HSLColor(float h, float s, float l) 
    { 
        this.h = h; 
        this.s = s; 
        this.l = l; 
        this.a = 1f; 
    } 
     
    public HSLColor(Color c) 
    { 
        HSLColor temp = FromRGBA(c); 
        h = temp.h; 
        s = temp.s; 
        l = temp.l; 
        a = temp.a; 
    } 
 
    public static HSLColor FromRGBA(Color c) 
    { 
        float a = c.a; 
         
        float cMin = Mathf.Min( Mathf.Min(c.r, c.g), c.b ); 
        float cMax = Mathf.Max( Mathf.Max(c.r, c.g), c.b ); 
         
        float h, s, l; 
        l = (cMin + cMax) / 2f; 
        // Greys have no hue or saturation, which also avoids dividing by a zero delta.
        if ( cMin == cMax) 
        { 
            s = 0f; 
            h = 0f; 
        } 
        else 
        { 
            float delta = cMax - cMin; 
             
            if (l <= 0.5f) 
            { 
                s = delta / (cMax + cMin); 
            } 
            else 
            { 
                s = delta / (2 - (cMax + cMin) ); 
            } 
             
            h = 0f; 
            // Hue starts as a sector position from the largest channel; magenta (1, 0, 1) matches
            // the red branch first, giving -1, then -60, which Repeat wraps to 300.
            if (c.r == cMax) 
            { 
                h = (c.g - c.b) / delta; 
            } 
            else if (c.g == cMax) 
            { 
                h = 2f + (c.b - c.r) / delta; 
            } 
            else if (c.b == cMax) 
            { 
                h = 4f + (c.r - c.g) / delta; 
            } 
             
            h = Mathf.Repeat(h * 60f, 360f); 
        } 
         
        return new HSLColor(h, s, l, a); 
    } 
     
    public Color ToRGBA() 
    { 
        float a=this.a; 
         
        float r, g, b; 
         
        float m2; 
        if (l <= 0.5f) 
        { 
            m2 = l * (1 + s); 
        } 
        else 
        { 
            m2 = l + s - l * s; 
        } 
        float m1 = 2 * l - m2; 
        if ( s == 0f) 
        { 
            float v = l; 
            b = v; 
            g = v; 
            r = v;  
        } 
        else 
        { 
            // Red and blue sample the hue curve 120 degrees either side; pure red, h 0, s 1, l
            // 0.5, gives m2 1, m1 0 and channels 1, 0, 0.
            r = Value(m1, m2, h+120); 
            g = Value(m1, m2, h); 
            b = Value(m1, m2, h-120); 
        } 
         
        return new Color(r, g, b, a); 
    }     
     
    static float Value(float n1, float n2, float hue) 
    { 
        // Piecewise hue curve: rises from n1 to n2 over 0 to 60, stays at n2 to 180, falls back by
        // 240 and stays at n1 after.
        hue = Mathf.Repeat(hue, 360f); 
        if (hue < 60f) 
        { 
            return n1 + (n2-n1) * hue / 60f; 
        } 
        else if (hue < 180f) 
        { 
            return n2; 
        } 
        else if (hue < 240f) 
        { 
            return n1 + (n2-n1) * (240f-hue) / 60f; 
        } 
        return n1; 
    } 
     
    public static implicit operator HSLColor (Color src) 
    { 
        return FromRGBA(src); 
    } 
     
    public static implicit operator Color (HSLColor src) 
    { 
        return src.ToRGBA(); 
    } 

}

/*
 * Recolours sprites. GetUpdatedSprite copies a sprite's pixels into a new texture after
 * changeColor rewrites them. Each pixel that is not fully transparent and whose hue and saturation
 * lie near one of five base colours takes the matching target hue. It keeps its brightness and
 * saturation offset from that base colour. hueInRange does the matching. _ColorSet holds hue in
 * degrees and saturation and brightness on a 0–100 scale.
 */
using UnityEngine;

public class ColorHelper {
    public struct _ColorSet{
        public float hue;
        public float saturation;
        public float bright;
        public _ColorSet(float h,float s,float b){
            hue = h;
            saturation = s;
            bright = b;
        }
    }

    const float RANGE = 0.05f;

    static _ColorSet[] baseHueList = new _ColorSet[]{
        new _ColorSet(223,98,97),
        new _ColorSet(300,100,100),
        new _ColorSet(150,97,100),
        new _ColorSet(73,100,100),
        new _ColorSet(249,100,90)
    };

    public static Sprite GetUpdatedSprite(Sprite root,_ColorSet[] target){
        Texture2D mytexture = new Texture2D((int)root.rect.width, (int)root.rect.height);
        Color[] mypixle = root.texture.GetPixels();
        mypixle = changeColor(mypixle, target);
        mytexture.SetPixels(mypixle);
        mytexture.Apply();
        // Sprite.Create takes the pivot normalised to the rect; root.pivot is in pixels.
        return Sprite.Create(mytexture, root.rect, new Vector2(root.pivot.x / root.rect.width, root.pivot.y / root.rect.height));

    }

    static Color[] changeColor(Color[] rootPixels, _ColorSet[] target){
        int x = rootPixels.Length;
        for (int i = 0; i < x; i++)
        {
            // Fully transparent pixels, and pixels with zero saturation or brightness, are left
            // unchanged.
            if (rootPixels[i].a > 0)
            {
                float h; float s; float b;

                Color.RGBToHSV(rootPixels[i], out h, out s, out b);

                if (s > 0 && b > 0)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        // The first matching base colour wins. Index j % 4 makes the fifth base
                        // colour use target[0], so target needs at least four entries.
                        if (hueInRange(baseHueList[j], h, s))
                        {
                            // The pixel's 0–1 values are scaled to 0–100 and keep their offset
                            // from the base. For example, base brightness 97, pixel 0.9 and target
                            // 80 give 80 + (90 − 97) = 73, which becomes 0.73 for HSVToRGB.
                            b = target[j % 4].bright + (b*100f - baseHueList[j].bright);
                            s = target[j % 4].saturation + (s*100f-baseHueList[j].saturation);
                            Color mycolor = Color.HSVToRGB(target[j % 4].hue/360, s/100f, b/100f);
                            // Only RGB is replaced, so the pixel keeps its original alpha.
                            rootPixels[i].r = mycolor.r;
                            rootPixels[i].g = mycolor.g;
                            rootPixels[i].b = mycolor.b;
                            break;
                        }
                    }
                }
            }
        }
        return rootPixels;
    }

    /// <summary>
    /// Hue and saturation are compared on a 0-1 scale, each with a 0.05 window that wraps around 0
    /// and 1.
    /// </summary>
    static bool hueInRange(_ColorSet c, float h, float s){
        float nH = c.hue / 360f;
        float nS = c.saturation / 100f;

        float hueUpper = nH + RANGE;
        if (hueUpper > 1)
            hueUpper--;
        float hueLower = nH - RANGE;
        if(hueLower<0)
            hueLower++;

        float satUpper = nS + RANGE;
        if(satUpper>1)
            satUpper--;
        float satLower = nS - RANGE;
        if(satLower<0)
            satLower++;

        // A window that wraps (satUpper < satLower) matches values outside the gap. For example,
        // base saturation 100 gives satUpper 0.05 and satLower 0.95, so s must be below 0.05 or
        // above 0.95.
        if (satUpper < satLower) {
            if (s < satUpper || s > satLower) {
                if (hueUpper < hueLower) {
                    if (h < hueUpper || h > hueLower) {
                        return true;
                    }
                }
                if ((h > hueLower) && (h < hueUpper)) {
                    return true;
                }
            }
        }

        // Both bounds are exclusive, and when the saturation window wraps this test can never
        // pass.
        if (s > satLower && s < satUpper) {
            if (hueUpper < hueLower) {
                if (h < hueUpper || h > hueLower) {
                    return true;
                }
            }
            if ((h > hueLower) && (h < hueUpper)) {
                return true;
            }
        }
        return false;
    }
}

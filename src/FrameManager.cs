/*
 * Represents one animation frame image with its display time and an optional event key, and
 * recolours it either with a material plus tint or with a hue-adjusted sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameManager : MonoBehaviour
{
    private Image Frame;
    public float StayTime = 0.15f;
    public string EventKey;

    void Awake()
    {
        Frame = gameObject.GetComponent<Image>();
    }

    /// <summary>
    /// The Image is fetched here as well, in case this runs before Awake. A material takes
    /// precedence, and the colour is applied only with it; with neither a material nor a hue set,
    /// nothing changes.
    /// </summary>
    internal void LoadFrameData(Color color, Material targetMaterial = null, ColorHelper._ColorSet[] targetHue = null)
    {
        if (Frame == null)
        {
            Frame = gameObject.GetComponent<Image>();
        }
        if (targetMaterial != null)
        {
            Frame.material = targetMaterial;
            Frame.color = color;
        }
        else if (targetHue != null)
        {
            Frame.sprite = ColorHelper.GetUpdatedSprite(Frame.sprite, targetHue);
        }
    }

    internal void SetEvent (string key)
    {
        EventKey = key;
    }
}

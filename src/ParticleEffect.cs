/*
 * Spawns ribbon images from a prefab as children of this object, each with a random sprite. They
 * start at y -480, either centred or in two groups at x -270 and 270.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParticleEffect : MonoBehaviour
{
    public GameObject PF_Ribbon;
    public Sprite[] RibbonSprtes;
    public int ParticlaCount;
    
    internal void StartEfect(bool isDouble)
    {
        Vector3 startPos = Vector3.zero;
        startPos.y = -480.000F;        
        if(isDouble)
            startPos.x = -270.000F;
        else
            startPos.x = 0;

        for (int i = 0; i < ParticlaCount; i++)
        {
            Image obj = Instantiate(PF_Ribbon).GetComponent<Image>();
            // Position is set before parenting; SetParent with false keeps the local values, so
            // each ribbon lands at startPos relative to this transform.
            obj.transform.localPosition = startPos;
            obj.transform.SetParent(transform, false);
            // The int overload of Random.Range excludes its upper bound, so any sprite index can
            // come up; the array must not be empty.
            int idx = Random.Range(0, RibbonSprtes.Length);
            obj.sprite = RibbonSprtes[idx];
            obj.SetNativeSize();
        }

        // Double mode mirrors the first group at x 270, which makes twice ParticlaCount ribbons in
        // total.
        if (isDouble)
        {
            startPos.x = 270;
            for (int i = 0; i < ParticlaCount; i++)
            {
                Image obj = Instantiate(PF_Ribbon).GetComponent<Image>();
                obj.transform.localPosition = startPos;
                obj.transform.SetParent(transform, false);
                int idx = Random.Range(0, RibbonSprtes.Length);
                obj.sprite = RibbonSprtes[idx];
                obj.SetNativeSize();
            }
        }
    }

}

/*
 * Plays a looping pulse from two UI images. Each image grows from scale 1 toward MaxScale while
 * fading out. When the visible image is half faded, the hidden one restarts at scale 1 and full
 * alpha, so the two overlap in turns. OnEnable restarts the cycle with only R1 shown at full
 * alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class BorderEmitter : MonoBehaviour {
    public Image R1;
    public Image R2;
    public float MaxScale = 1.2f;

    Vector3 finalScale;
    float fadeSpeed;

    void Awake () {
        // finalScale is computed once here, so changing MaxScale after Awake does not change the
        // target scale.
        finalScale = new Vector3 (MaxScale, MaxScale, 1f);
        // Alpha drops by 0.05 each frame, whatever the frame time: from 1 it reaches 0.5 after 10
        // frames and 0 after 20.
        fadeSpeed = 0.05f;
    }
    void OnEnable () {
        R1.transform.localScale = Vector3.one;
        R2.transform.localScale = Vector3.one;
        R2.gameObject.SetActive (false);
        R1.gameObject.SetActive (true);
        Color C = R1.color;
        C.a = 1f;
        R1.color = C;
    }

    void Update () {
        if (R1.gameObject.activeInHierarchy) {
            // Each frame moves 3% of the remaining distance to finalScale, so growth slows as the
            // image nears MaxScale.
            Vector3 S = Vector3.Lerp (R1.transform.localScale, finalScale, 3f * 0.01f);
            R1.transform.localScale = S;
            Color C = R1.color;
            C.a -= fadeSpeed;
            R1.color = C;

            if (!R2.gameObject.activeInHierarchy) {
                if (C.a <= 0.5f) {
                    R2.gameObject.SetActive (true);
                    R2.transform.localScale = Vector3.one;
                    Color _C = R2.color;
                    _C.a = 1f;
                    R2.color = _C;
                }
            }

            if (C.a <= 0f) {
                R1.gameObject.SetActive (false);
            }
        }

        if (R2.gameObject.activeInHierarchy) {
            Vector3 S = Vector3.Lerp (R2.transform.localScale, finalScale, 3f * 0.01f);
            R2.transform.localScale = S;
            Color C = R2.color;
            C.a -= fadeSpeed;
            R2.color = C;

            if (!R1.gameObject.activeInHierarchy) {
                if (C.a <= 0.5f) {
                    R1.gameObject.SetActive (true);
                    R1.transform.localScale = Vector3.one;
                    Color _C = R1.color;
                    _C.a = 1f;
                    R1.color = _C;
                }
            }
            if (C.a <= 0f) {
                R2.gameObject.SetActive (false);
            }
        }
    }
}

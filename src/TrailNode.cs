/*
 * Makes a UI Image fade in quickly, then fade out slowly, and then destroys its own GameObject.
 * Both phases advance only in FixedUpdate and stop while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrailNode : MonoBehaviour
{
    public float StayTime = 0.2f;

    Image effectImage;
    float fadeSpeed;
    bool isPopped;

    // Start is called before the first frame update
    void Start()
    {
        this.effectImage = this.transform.GetComponent<Image>();
        // Fade-out step per fixed tick, e.g. fixedDeltaTime 0.02 and StayTime 0.2 give 0.1, so the
        // fade-out takes about ten ticks.
        this.fadeSpeed = Time.fixedDeltaTime / StayTime;

        this.isPopped = false;

        Color tempColor = this.effectImage.color;
        // Start invisible so the first FixedUpdate begins the fade-in from zero.
        tempColor.a = 0.0f;
        this.effectImage.color = tempColor;
    }

    void FixedUpdate()
    {
        if (GamePlayController.GetInstance().GamePaused)
        {
            return;
        }

        if (!this.isPopped)
        {
            Color tempColor = this.effectImage.color;
            // The fade-in runs four times faster than the fade-out, e.g. 0.4 per tick with the 0.1
            // step.
            tempColor.a += this.fadeSpeed * 4;
            this.effectImage.color = tempColor;

            if (tempColor.a >= 1.0f)
            {
                this.isPopped = true;
            }
        }
        else
        {
            Color tempColor = this.effectImage.color;
            // The check comes before the subtraction, so destruction happens one tick after alpha
            // reaches zero or below.
            if (tempColor.a <= 0.0f)
            {
                Destroy(this.gameObject);
            }
            else
            {
                tempColor.a -= this.fadeSpeed;
                this.effectImage.color = tempColor;
            }
        }
    }
}

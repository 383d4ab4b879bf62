/*
 * Runs the two-step bowling aim. StartBowlingControl starts a coroutine that swings the length
 * marker between its start and end position and scale until FixLength is called. The coroutine
 * then swings the line marker sideways at the chosen height until FixLine is called. FixLine asks
 * GamePlayController for the next ball and shows the swipe control. The coroutine reads the
 * SelectingLength and SelectingLine flags, which the handlers set, to know when to move on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BowlingControl : MonoBehaviour {
    public Image LengthIndicator;
    public float Length_StartY;
    public float Length_EndScale;
    public float Length_EndY;

    public Image LineIndicator;
    public float Line_StartX;
    public float Line_EndX;

    public Button ButtonLength;
    public Button ButtonLine;

    public SwipeControlBowl SwipeBowling;

    internal bool SelectingLength;
    internal bool SelectingLine;

    void Awake () {
        ButtonLength.gameObject.SetActive (false);
        ButtonLine.gameObject.SetActive (false);
        SwipeBowling.gameObject.SetActive (false);
        LineIndicator.gameObject.SetActive (false);
        LengthIndicator.gameObject.SetActive (false);
    }

    internal void StartBowlingControl () {
        Debug.Log ("Bowling control starts ...");
        SelectingLength = true;
        SelectingLine = false;
        LineIndicator.gameObject.SetActive (false);
        ButtonLength.gameObject.SetActive (true);
        LengthIndicator.gameObject.SetActive (true);
        SwipeBowling.gameObject.SetActive (false);
        StartCoroutine (GetUserControl ());
    }

    IEnumerator GetUserControl () {
        Debug.Log ("starting getting input");

        //setting length
        Vector3 target = new Vector3 (0f, Length_EndY, 0f);
        Vector3 startY = new Vector3 (0f, Length_StartY, 0f);
        Vector3 targetScale = new Vector3 (Length_EndScale, Length_EndScale, 1f);
        Vector3 startScale = Vector3.one;
        LengthIndicator.transform.localPosition = startY;
        LengthIndicator.transform.localScale = startScale;
        while (SelectingLength) {
            // The coroutine steps every Time.fixedDeltaTime seconds, not once per rendered frame.
            yield return new WaitForSeconds (Time.fixedDeltaTime);
            // Each step covers 5% of the remaining gap. When the marker is within 5 units of the
            // target, start and target swap and the marker snaps to the new start, so it sweeps
            // back and forth.
            LengthIndicator.transform.localPosition = Vector3.Lerp (LengthIndicator.transform.localPosition, target, 50f * 0.001f);
            LengthIndicator.transform.localScale = Vector3.Lerp (LengthIndicator.transform.localScale, targetScale, 50f * 0.001f);
            if (Vector3.Distance (LengthIndicator.transform.localPosition, target) <= 5) {
                Vector3 t = target;
                target = startY;
                startY = t;

                t = targetScale;
                targetScale = startScale;
                startScale = t;

                LengthIndicator.transform.localPosition = startY;
                LengthIndicator.transform.localScale = startScale;
            }
        }
        // The length marker keeps its last position and scale after being hidden, and the line
        // marker reads them.
        LengthIndicator.gameObject.SetActive (false);
        LineIndicator.gameObject.SetActive (true);

        // Only the start X is scaled by the length marker's scale: Line_StartX -100 at scale 0.8
        // starts at -80, while the end stays at Line_EndX.
        Vector3 Start = new Vector3 (Line_StartX * LengthIndicator.transform.localScale.x, LengthIndicator.transform.localPosition.y, 0f);
        LineIndicator.transform.localPosition = Start;

        //setting line
        target = new Vector3 (Line_EndX, LengthIndicator.transform.localPosition.y, 0f);
        LineIndicator.transform.localPosition = Start;
        LineIndicator.transform.localScale = LengthIndicator.transform.localScale;
        while (SelectingLine) {
            yield return new WaitForSeconds (Time.fixedDeltaTime);
            LineIndicator.transform.localPosition = Vector3.Lerp (LineIndicator.transform.localPosition, target, 50f * 0.001f);
            if (Vector3.Distance (LineIndicator.transform.localPosition, target) <= 5) {
                Vector3 t = target;
                target = Start;
                Start = t;

                t = targetScale;
                targetScale = startScale;
                startScale = t;

                LineIndicator.transform.localPosition = Start;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Ending the length loop and enabling the line loop in the same call lets the coroutine pass
    /// straight from its first loop into its second. If SelectingLine were still false at that
    /// point, the line step would be skipped.
    /// </summary>
    public void FixLength () {
        SelectingLength = false;
        SelectingLine = true;
        ButtonLength.gameObject.SetActive (false);
        ButtonLine.gameObject.SetActive (true);
    }

    /// <summary>
    /// The coroutine leaves its loop on its next step, and the line marker stays where it stopped.
    /// </summary>
    public void FixLine () {
        SelectingLine = false;
        ButtonLine.gameObject.SetActive (false);
        GamePlayController.GetInstance ().InitiateNextBall ();
        SwipeBowling.gameObject.SetActive (true);
    }

    /// <summary>
    /// Hides every button and indicator, matching the state Awake leaves.
    /// </summary>
    internal void Reset () {
        ButtonLength.gameObject.SetActive (false);
        ButtonLine.gameObject.SetActive (false);
        SwipeBowling.gameObject.SetActive (false);
        LineIndicator.gameObject.SetActive (false);
        LengthIndicator.gameObject.SetActive (false);
    }
}

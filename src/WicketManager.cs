/*
 * Drives the wicket animations: idle states on start, swapping the striker's idle for its break
 * animation on demand.
 */
using UnityEngine;

public class WicketManager : MonoBehaviour
{
    public AnimationManager WicketIdleStrike;
    public AnimationManager WicketBreakStrike;
    public AnimationManager WicketIdleNonStrike;
    public Rect WicketRect;
    // Start is called before the first frame update
    void Start()
    {
        this.ResetWickets();
    }

    internal void StrikerWicketBreak()
    {
        // Stops the idle striker animation first so only the break animation shows.
        this.WicketIdleStrike.Reset();
        this.WicketBreakStrike.PlayAnim(false);
    }

    internal void ResetWickets()
    {
        // Reverses StrikerWicketBreak and restarts the non-striker idle animation as well.
        this.WicketBreakStrike.Reset();
        this.WicketIdleStrike.PlayAnim(false);
        this.WicketIdleNonStrike.PlayAnim(false);
    }
}

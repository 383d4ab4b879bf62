/*
 * Switches the umpire between a standing animation and an "out" signal animation, resetting one
 * before playing the other.
 */
using UnityEngine;

public class UmpireManager : MonoBehaviour
{
    public AnimationManager UmPireStand;
    public AnimationManager UmPireSignalOut;

    bool showingOut;
    // Start is called before the first frame update
    void Start()
    {
        this.UmPireStand.PlayAnim(false);
        this.showingOut = false;
    }

    internal void ShowOut()
    {
        this.showingOut = true;
        this.UmPireStand.Reset();
        this.UmPireSignalOut.PlayAnim(false);
    }

    internal void Reset()
    {
        // Only undoes the out signal if ShowOut ran, so repeated calls leave the standing
        // animation alone.
        if (this.showingOut)
        {
            this.UmPireSignalOut.Reset();
            this.UmPireStand.PlayAnim(false);
        }
        this.showingOut = false;
    }
}

/// <summary>
/// Receives an AnimationManager's events: the end of a cycle and a frame that carries an EventKey.
/// </summary>
public interface AnimEventListener
{
    void OnAnimCycleEnd(AnimationManager anim);

    void OnFrameEventTrigger(AnimationManager anim, FrameManager frame);
}

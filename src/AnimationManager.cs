/*
 * Plays a flip-book animation from the FrameManager children, showing one child at a time for that
 * frame's StayTime. Awake collects the frames, sums their times and hides them all. Init loads
 * colour data into each frame and tags event keys on chosen frames. PlayAnim resets and starts the
 * UpdateFrames coroutine. The coroutine advances frames, holds while GamePlayController reports a
 * pause, and tells the attached listener about tagged frames and about each cycle end. A
 * non-looping run stops on the last frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Utilities for managing and playing animation
/// </summary>
public class AnimationManager : MonoBehaviour
{
    private FrameManager[] FrameList;
    private int curIndex;
    private int totalFrames;
    private float totalTime;
    public bool Loop;
    public float PlayingTime
    {
        get { return totalTime; }
    }
    private bool playing;
    public bool PlayingAnim
    {
        get { return playing; }
    }
    private AnimEventListener attachedListener;
    private bool isListenerAttached;
    public bool StandAlone;

    //Setup animation here before entering scene
    private void Awake()
    {
        totalTime = 0;
        FrameList = gameObject.GetComponentsInChildren<FrameManager>();
        // With no child frames the array is empty, so totalFrames and totalTime both stay 0.
        if (FrameList != null)
        {
            totalFrames = FrameList.Length;
            foreach(FrameManager FrameElement in FrameList)
            {
                totalTime += FrameElement.StayTime;
            }
        }
        else
        {
            totalFrames = 0;
        }
        isListenerAttached = false;
        curIndex = 0;

        // Every frame starts hidden, so nothing shows until PlayAnim.
        Reset();

    }

    //Load frame data
    internal void Init(Color color, Material targetMaterial = null, AnimEventListener listener = null, List<_EventData> events = null, ColorHelper._ColorSet[] targetHue = null)
    {
        foreach(FrameManager Frame in FrameList)
        {
            Frame.gameObject.SetActive(false);
            Frame.LoadFrameData(color, targetMaterial, null);
        }
        if (events != null)
        {
            foreach (_EventData EventElement in events)
            {
                // frame_id indexes FrameList directly, so it must lie in 0..totalFrames-1.
                FrameList[EventElement.frame_id].SetEvent(EventElement.event_key);
            }
        }
        if (listener != null)
        {
            attachedListener = listener;
            isListenerAttached = true;
        }
    }

    internal void PauseAnim()
    {
        playing = false;
        // Stopping the coroutine means playback can only restart through PlayAnim, which begins
        // again at frame 0.
        StopAllCoroutines();
    }

    internal void Reset()
    {
        playing = false;
        curIndex = 0;

        foreach(FrameManager fr in FrameList)
        {
            fr.gameObject.SetActive(false);
        }

        StopAllCoroutines();
    }

    //Frame updating coroutine
    private IEnumerator UpdateFrames()
    {
        // PlayAnim has already shown the first frame; this wait gives it its own StayTime before
        // the loop advances.
        yield return new WaitForSeconds(FrameList[curIndex].StayTime);
        
        while(true)
        {
            if (playing)
            {
                // While the game is paused the loop rechecks once per frame, so frames never
                // advance during a pause.
                if (!GamePlayController.GetInstance().GamePaused)
                {
                    FrameList[curIndex].gameObject.SetActive(false);

                    curIndex += 1;

                    // Example with 4 frames: after index 3 curIndex becomes 4, which equals
                    // totalFrames. A looping run wraps to 0 and reports a cycle end; otherwise the
                    // loop breaks.
                    if (curIndex == totalFrames)
                    {
                        if (Loop)
                        {
                            curIndex = 0;
                            if (isListenerAttached)
                            {
                                attachedListener.OnAnimCycleEnd(this);
                            }
                        }
                        else break;// break the loop;
                    }
                    FrameList[curIndex].gameObject.SetActive(true);


                    // Events fire when a tagged frame appears, not when it ends.
                    if (!string.IsNullOrEmpty(FrameList[curIndex].EventKey))
                    {
                        //Each time a new frame is shown, raise events if needed.
                        if (isListenerAttached)
                        {
                            attachedListener.OnFrameEventTrigger(this, FrameList[curIndex]);
                        }
                    }


                    yield return new WaitForSeconds(FrameList[curIndex].StayTime);
                }
                else
                    yield return new WaitForSeconds(Time.deltaTime);
            }
        }

        //Exited loop
        playing = false;
        // Leaves the last frame visible and reports OnAnimCycleEnd once, the same callback used on
        // each loop wrap.
        curIndex = totalFrames-1;
        FrameList[curIndex].gameObject.SetActive(true);
        if (isListenerAttached)
        {
            attachedListener.OnAnimCycleEnd(this);
        }
    }

    internal void SetListener(AnimEventListener listener)
    {
        attachedListener = listener;

        if (!listener.Equals(null))
            isListenerAttached = true;
        else
            isListenerAttached = false;
    }

    internal void PlayAnim(bool animLooping = false)
    {
        Reset();
        Loop = animLooping;
        // curIndex is 0 after Reset, so the first frame appears at once.
        FrameList[curIndex].gameObject.SetActive(true);
        playing = true;
        StartCoroutine(UpdateFrames());
    }

    internal int GetTotalFrameCount()
    {
        return totalFrames;
    }

    internal int GetActiveFrameIndex()
    {
        return curIndex;
    }

    internal float GetTimeTillFrame(int fid)
    {
        float time = 0;
        // The sum includes frame fid. With stay times 0.1, 0.2 and 0.3, fid 2 gives 0.6, the
        // moment frame 2 ends.
        for (int i=0; i<=fid; i++)
        {
            time += FrameList[i].StayTime;
        }
        return time;
    }

    internal float GetTimeTillEvent(string evnt)
    {
        float time = 0;
        // Sums the frames before the first frame whose EventKey equals evnt, which is the moment
        // that frame appears. Keys "", "", "hit" at 0.1 each give 0.2. With no match the result is
        // the whole total.
        for (int f_id = 0; f_id < FrameList.Length && (string.IsNullOrEmpty(FrameList[f_id].EventKey) || !evnt.Equals(FrameList[f_id].EventKey)); f_id++)
        {
            time += FrameList[f_id].StayTime;
        }
        return time;
    }

    /// <summary>
    /// Pairs a frame index with an event key for Init.
    /// </summary>
    public struct _EventData
    {
        public int frame_id;
        public string event_key;

        public _EventData(int id, string key)
        {
            frame_id = id;
            event_key = key;
        }
    }
}

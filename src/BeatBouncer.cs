/*
 * Animates this object's transform once per beat. On each beat callback from the BeatSync object
 * tagged "BeatSync" it restarts a coroutine that drives either local scale or local position from
 * the maximum value down to the minimum and back up within one beat. Awake must find the BeatSync
 * before OnEnable subscribes. Bounce stores the beat timing in fields that the running coroutine
 * reads every frame, so each new beat overwrites them and cancels the previous bounce first.
 */
using UnityEngine;
using System.Collections;

public class BeatBouncer : MonoBehaviour {

    public BeatSync beatSync;
    public BounceType bounceType;
    public Vector3 minScale;
    public Vector3 maxScale;
    public Vector3 minPos;
    public Vector3 maxPos;
    /// <summary>
    /// Fraction of the beat spent moving toward the minimum; the remainder is spent returning to
    /// the maximum. At 120 bpm a beat is 0.5 s, so 0.25 gives 0.125 s down and 0.375 s back up.
    /// </summary>
    public float bounceRatio;
    public bool useAlternateMinScale;
    /// <summary>
    /// Static, so one value is shared by every BeatBouncer; it is read only by instances whose
    /// useAlternateMinScale is set.
    /// </summary>
    public static Vector3 alternateMinScale;

    private float bpm;
    private float bounceStartTime;
    private float beatLength;
    private float phase1Length;
    private float phase2Length;
    private float bounceEndTime;
    private float bouncePhase1EndTime;

    void Awake()
    {
        beatSync = GameObject.FindWithTag("BeatSync").GetComponent<BeatSync>();
    }

    void OnEnable()
    {
        beatSync.delegateEveryBeat += Bounce;
        // BeatSync clears this flag at the start of its next Update. If the beat already fired
        // earlier this frame, before this subscription existed, the object bounces right away
        // instead of waiting a whole beat.
        if (beatSync.beatFiredThisUpdate)
        {
            Bounce();
        }
    }

    void OnDisable()
    {
        beatSync.delegateEveryBeat -= Bounce;
    }

    void Bounce()
    {
        // Only one bounce coroutine may write the transform at a time; a beat that arrives
        // mid-bounce restarts from the maximum.
        StopAllCoroutines();
        bpm = beatSync.current_bpm;

        bounceStartTime = Time.time;

        beatLength = 60f / bpm;
        phase1Length = beatLength * bounceRatio;
        phase2Length = beatLength * (1.0F - bounceRatio);
        bouncePhase1EndTime = bounceStartTime + phase1Length;
        bounceEndTime = bounceStartTime + beatLength;

        // A BounceType other than Scale or Position starts no coroutine, so the object stays
        // still.
        switch (bounceType)
        {
            case BounceType.Scale:
                StartCoroutine(BounceCoroutineScale());
                break;
            case BounceType.Position:
                StartCoroutine(BounceCoroutinePosition());
                break;
        }
    }

    IEnumerator BounceCoroutineScale()
    {

        while (Time.time < bounceEndTime)
        {

            if (Time.time < bouncePhase1EndTime)
            {
                if (!useAlternateMinScale)
                {
                    // Linear interpolation from maxScale at bounceStartTime to the minimum at
                    // bouncePhase1EndTime.
                    gameObject.transform.localScale = maxScale - (maxScale - minScale) * (Time.time - bounceStartTime) / phase1Length;
                }
                else
                {
                    gameObject.transform.localScale = maxScale - (maxScale - alternateMinScale) * (Time.time - bounceStartTime) / phase1Length;
                }
            }
            else
            {
                if (!useAlternateMinScale)
                {
                    // Rises linearly from the minimum back toward maxScale, reaching it at
                    // bounceEndTime, where the loop ends.
                    gameObject.transform.localScale = minScale + (maxScale - minScale) * (Time.time - bouncePhase1EndTime) / phase2Length;
                }
                else
                {
                    gameObject.transform.localScale = alternateMinScale + (maxScale - alternateMinScale) * (Time.time - bouncePhase1EndTime) / phase2Length;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Same two-phase shape as the scale bounce, using minPos and maxPos, with no alternate
    /// minimum.
    /// </summary>
    IEnumerator BounceCoroutinePosition()
    {

        while (Time.time < bounceEndTime)
        {

            if (Time.time < bouncePhase1EndTime)
            {
                gameObject.transform.localPosition = maxPos - (maxPos - minPos) * (Time.time - bounceStartTime) / phase1Length;
            }
            else
            {
                gameObject.transform.localPosition = minPos + (maxPos - minPos) * (Time.time - bouncePhase1EndTime) / phase2Length;
            }

            yield return null;
        }
    }
}

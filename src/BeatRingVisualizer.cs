/*
 * Spawns ring sprites centred on the rmsRings object and grows each one until it reaches maxSize,
 * then deactivates it so its pool can reuse it. A regular beat ring takes one object from pool 1
 * and one from pool 2, and both grow at the shared increaseRate. Life-loss rings come from pool 3
 * and grow at lifeRingIncreaseRate. The life-loss and game-end waves fire several rings spaced by
 * a time gap. The game-end wave raises increaseRate, tells the GameGrid to start its second end
 * phase, and restores the default rate once pools 1 and 2 are empty. Growing rings read
 * increaseRate every frame, so changing it also changes the speed of rings already in flight.
 */
using UnityEngine;
using System.Collections;

public class BeatRingVisualizer : MonoBehaviour {

    public GameGrid gameGrid;
    public ObjectPooler beatRingPool1;
    public ObjectPooler beatRingPool2;
    public ObjectPooler beatRingPool3;
    public GameObject rmsRings;
    public ColorMap colorMap;

    public Vector3 position;
    public float maxSize = 35;
    public float increaseRate = 20; // Unity Units per second
    public float defaultIncreaseRate = 20; // Unity Units per second
    public float gameEndIncreaseRate = 80; // Unity Units per second
    public float gameEndWaveTimeGap = 0.05F;
    public int gameEndNumberOfRings = 8;
    public float lifeRingIncreaseRate = 20; // Unity Units per second
    public float lifeWaveTimeGap = 0.05F;
    public int lifeNumberOfRings = 8;

    // Use this for initialization
    void Start () {
        UpdateSpriteColors();
	}

    /// <summary>
    /// Tints every object now in pool 1 and pool 2 with its own ColorMap entry; pool 3 objects are
    /// left untouched.
    /// </summary>
    public void UpdateSpriteColors()
    {
        SpriteRenderer spriteRenderer;
        foreach(GameObject pooledObject in beatRingPool1.pooledObjects)
        {
            spriteRenderer = pooledObject.renderer as SpriteRenderer;
            spriteRenderer.color = colorMap.GetColor(1, 5);
        }

        foreach (GameObject pooledObject in beatRingPool2.pooledObjects)
        {
            spriteRenderer = pooledObject.renderer as SpriteRenderer;
            spriteRenderer.color = colorMap.GetColor(2, 5);
        }
    }

    public void ClearAllBeatRings()
    {

        // Stops every ring coroutine and any running wave, including the life-loss wave started by
        // name, so nothing reactivates or regrows a ring after this. The rate is reset here
        // because a stopped game-end wave never reaches its own reset.
        StopAllCoroutines();
        increaseRate = defaultIncreaseRate;

        for (int i = 0; i < beatRingPool1.pooledObjects.Count; i++)
        {
            beatRingPool1.pooledObjects[i].SetActive(false);
        }
        for (int i = 0; i < beatRingPool2.pooledObjects.Count; i++)
        {
            beatRingPool2.pooledObjects[i].SetActive(false);
        }
        for (int i = 0; i < beatRingPool3.pooledObjects.Count; i++)
        {
            beatRingPool3.pooledObjects[i].SetActive(false);
        }
    }

    // Fire Defaulting to Use of Dynamic Rms Scale
    public void BeatRingFire()
    {
        BeatRingFire(true);
    }

    /// <summary>
    /// Sets the shared rate, so rings already growing also change speed.
    /// </summary>
    public void BeatRingFire(float increaseRateIn)
    {
        increaseRate = increaseRateIn;
        BeatRingFire(true);
    }

    /// <summary>
    /// Fires nothing when either pool has no object to hand out.
    /// </summary>
    public void BeatRingFire(bool useRmsScale)
    {

        GameObject beatRing;
        GameObject beatRing2;

        beatRing = beatRingPool1.GetPooledObject();
        if (beatRing == null)
        {
            return;
        }
        beatRing2 = beatRingPool2.GetPooledObject();
        if (beatRing2 == null)
        {
            return;
        }

        float startSize;
        if (useRmsScale)
        {
            // Starting from the RMS ring's current x scale makes the beat ring emerge from the
            // edge of the RMS ring instead of from a point.
            startSize = rmsRings.transform.localScale.x;
        }
        else
        {
            startSize = 0;
        }

        // Caches the spawn point; rings always appear where rmsRings is at the moment they are
        // fired.
        position = rmsRings.transform.position;
        beatRing.transform.position = position;
        beatRing2.transform.position = position;
        beatRing.SetActive(true);
        beatRing2.SetActive(true);

        StartCoroutine(BeatRingCoroutine(beatRing, startSize));
        StartCoroutine(BeatRingCoroutine(beatRing2, startSize));
    }

    public void LifeRingWave()
    {
        // Started by name, so StopAllCoroutines in ClearAllBeatRings also ends it.
        StartCoroutine("LifeRingWaveCoroutine");
    }

    public IEnumerator LifeRingWaveCoroutine()
    {
        // With the defaults of 8 rings and a 0.05 s gap, the wave is fired over about 0.4 s.
        for (int i = 0; i < lifeNumberOfRings; i++)
        {
            LifeLossRingFire(false);
            yield return new WaitForSeconds(lifeWaveTimeGap);
        }
    }

    public void LifeLossRingFire(bool useRmsScale)
    {
        GameObject beatRing;

        beatRing = beatRingPool3.GetPooledObject();

        if (beatRing == null)
        {
            return;
        }

        float startSize;
        if (useRmsScale)
        {
            startSize = rmsRings.transform.localScale.x;
        }
        else
        {
            startSize = 0;
        }

        position = rmsRings.transform.position;
        beatRing.transform.position = position;
        beatRing.SetActive(true);

        StartCoroutine(LifeRingCoroutine(beatRing, startSize));
    }


    /// <summary>
    /// Size grows by increaseRate × deltaTime each frame, using the rate read fresh that frame.
    /// From 0 to 35 at 20 units per second takes about 1.75 s. The z scale stays 1 because the ring
    /// is a flat sprite.
    /// </summary>
    IEnumerator BeatRingCoroutine(GameObject beatRing, float startSize)
    {
        float currentSize = startSize;

        while (currentSize < maxSize)
        {
            currentSize += increaseRate * Time.deltaTime;
            beatRing.transform.localScale = new Vector3(currentSize, currentSize, 1);
            yield return null;
        }
        beatRing.SetActive(false);
    }

    /// <summary>
    /// Uses its own rate, so game-end speed changes do not affect life-loss rings.
    /// </summary>
    IEnumerator LifeRingCoroutine(GameObject beatRing, float startSize)
    {
        float currentSize = startSize;

        while (currentSize < maxSize)
        {
            currentSize += lifeRingIncreaseRate * Time.deltaTime;
            beatRing.transform.localScale = new Vector3(currentSize, currentSize, 1);
            yield return null;
        }
        beatRing.SetActive(false);
    }

    public void GameEndFire()
    {
        StartCoroutine(GameEndCoroutine());
    }

    IEnumerator GameEndCoroutine()
    {
        // At the default of 80 units per second, a ring grows from 0 to 35 in about 0.44 s.
        increaseRate = gameEndIncreaseRate;

        for (int i = 0; i < gameEndNumberOfRings; i++)
        {
            BeatRingFire(false);
            yield return new WaitForSeconds(gameEndWaveTimeGap);
        }

        // Runs as soon as the last ring is fired, while the rings are still growing.
        gameGrid.EndGamePhase2(false);

        bool wait = true;
        // Polls once per gap until no object in pools 1 or 2 is active; pool 3 is not checked.
        while (wait)
        {
            wait = false;
            foreach (GameObject testObject in beatRingPool1.pooledObjects)
            {
                if (testObject.activeSelf)
                {
                    wait = true;
                }
            }
            foreach (GameObject testObject in beatRingPool2.pooledObjects)
            {
                if (testObject.activeSelf)
                {
                   wait = true;
                }
            }
            yield return new WaitForSeconds(gameEndWaveTimeGap);
        }
        // Restored only after all beat rings are gone, so rings in flight keep the fast game-end
        // rate until they finish.
        increaseRate = defaultIncreaseRate;

    }
}

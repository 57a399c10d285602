/*
 * Spins this object around its z axis while the game manager reports no game over, using one of
 * six motion patterns picked at random on start. Start finds the GameManager and then launches the
 * Rotate coroutine. Rotate applies a rotation each frame of speed times Time.deltaTime, so speeds
 * are in degrees per second. The patterns range from constant slow or fast spins to repeating
 * cycles of timed steady phases and linear speed ramps, some of which pass through zero and
 * reverse direction. The speed and interval fields are shared across patterns, so changing one
 * alters every pattern that reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainCircle : MonoBehaviour
{
    /// <summary>
    /// Read only for its gameOver flag, which the pattern loops test to decide whether to keep
    /// rotating. It is assigned in Start before Rotate is started.
    /// </summary>
    GameManager gameManager;

    /// <summary>
    /// Angular speeds in degrees per second. The sign used in each z rotation, not these values,
    /// sets the direction.
    /// </summary>
    int fastRotationSpeed = 200;
    int slowRotationSpeed = 80;

    /// <summary>
    /// Durations in seconds: how long a steady fast or slow phase lasts, and how long each linear
    /// ramp between two speeds takes.
    /// </summary>
    float fastRotationSpeedInterval = 2;
    float slowRotationSpeedInterval = 1;
    float rotationSpeedInterpolationInterval = 2;

    /// <summary>
    /// The GameManager must sit on an object named exactly "Main Camera". If there is none, Find
    /// returns null, GetComponent throws here and no rotation starts. The integer overload of
    /// Random.Range excludes its upper bound, so the index is 1 to 6, one per switch case, each
    /// equally likely.
    /// </summary>
    void Start()
    {
        gameManager = GameObject.Find("Main Camera").GetComponent<GameManager>();

        int randomIndex = Random.Range(1, 7);
        StartCoroutine(Rotate(randomIndex));
    }

    void Update()
    {

    }

    /// <summary>
    /// Patterns 1 and 2 check gameOver every frame. Patterns 3 to 6 check it only at the top of
    /// each outer cycle, so they finish the current multi-second cycle before stopping. The
    /// coroutine then ends and leaves the object at whatever angle it reached.
    /// </summary>
    IEnumerator Rotate(int index)
    {
        switch (index)
        {
            // Constant slow spin in the negative z direction, at 80 degrees per second.
            case 1:
                while (gameManager.gameOver == false)
                {
                    transform.Rotate(new Vector3(0, 0, -slowRotationSpeed * Time.deltaTime));
                    yield return null;
                }
                break;
            // Same as case 1, but at the fast speed of 200 degrees per second.
            case 2:
                while (gameManager.gameOver == false)
                {
                    transform.Rotate(new Vector3(0, 0, -fastRotationSpeed * Time.deltaTime));
                    yield return null;
                }
                break;
            // Never changes direction: fast for 2 s, ramp down to slow over 2 s, slow for 1 s,
            // ramp back up over 2 s, then fast for 2 s. Across cycles the two fast phases meet,
            // giving about 4 s of fast spin at each join.
            case 3:
                while (gameManager.gameOver == false)
                {
                    float elapsedTime = 0;
                    // The <= test keeps the loop running until elapsedTime first exceeds the
                    // interval, so each phase lasts its interval plus part of a frame.
                    while (elapsedTime <= fastRotationSpeedInterval)
                    {
                        elapsedTime += Time.deltaTime;
                        transform.Rotate(new Vector3(0, 0, -fastRotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime = 0;
                    while (elapsedTime <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime += Time.deltaTime;
                        // elapsedTime is increased before the lerp, so t starts just above 0.
                        // Example: at 1 s of 2, Lerp(200, 80, 0.5) gives 140 degrees per second.
                        // On the last frame t exceeds 1, and Mathf.Lerp clamps it, so the speed
                        // never goes past 80.
                        float rotationSpeed = Mathf.Lerp(fastRotationSpeed, slowRotationSpeed, elapsedTime / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime = 0;
                    while (elapsedTime <= slowRotationSpeedInterval)
                    {
                        elapsedTime += Time.deltaTime;
                        transform.Rotate(new Vector3(0, 0, -slowRotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime = 0;
                    while (elapsedTime <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(slowRotationSpeed, fastRotationSpeed, elapsedTime / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime = 0;
                    while (elapsedTime <= fastRotationSpeedInterval)
                    {
                        elapsedTime += Time.deltaTime;
                        transform.Rotate(new Vector3(0, 0, -fastRotationSpeed * Time.deltaTime));
                        yield return null;
                    }
                }
                break;
            case 4:
                // Alternates direction: slow positive spin, a ramp to a stop, then a build to fast
                // negative spin. The flag lets the first cycle start straight at slow positive
                // speed, while each later cycle must first unwind the fast negative spin left by
                // the cycle before.
                bool skipInterpolation = true;
                while (gameManager.gameOver == false)
                {
                    // Reversal prefix, from the second cycle on. It ramps the fast negative spin
                    // down to zero and then up to slow speed in the positive direction, so the
                    // slow phase after it starts with no jump in speed. The log line fires each
                    // time it runs.
                    if (skipInterpolation == false)
                    {
                        Debug.Log("called");
                        float elapsedTime = 0;
                        while (elapsedTime <= rotationSpeedInterpolationInterval)
                        {
                            elapsedTime += Time.deltaTime;
                            float rotationSpeed = Mathf.Lerp(fastRotationSpeed, 0, elapsedTime / rotationSpeedInterpolationInterval);
                            transform.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime));
                            yield return null;
                        }

                        elapsedTime = 0;
                        while (elapsedTime <= rotationSpeedInterpolationInterval)
                        {
                            elapsedTime += Time.deltaTime;
                            float rotationSpeed = Mathf.Lerp(0, slowRotationSpeed, elapsedTime / rotationSpeedInterpolationInterval);
                            // The positive sign makes this ramp turn the opposite way to the one
                            // above.
                            transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
                            yield return null;
                        }
                    }

                    float elapsedTime2 = 0;
                    while (elapsedTime2 <= slowRotationSpeedInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        transform.Rotate(new Vector3(0, 0, slowRotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime2 = 0;
                    // Slows the positive spin to zero over 2 s. The next ramp then builds up in
                    // the negative direction, so the object reverses smoothly.
                    while (elapsedTime2 <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(slowRotationSpeed, 0, elapsedTime2 / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime2 = 0;
                    while (elapsedTime2 <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(0, fastRotationSpeed, elapsedTime2 / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    // Holds fast negative speed, which is the speed the next cycle's prefix ramps
                    // down from.
                    elapsedTime2 = 0;
                    while (elapsedTime2 <= fastRotationSpeedInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        transform.Rotate(new Vector3(0, 0, -fastRotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    // The flag is cleared only after the first full cycle. If it were cleared
                    // before the phases, the first cycle would run the prefix and ramp down from a
                    // fast negative speed the object never had.
                    if (skipInterpolation == true)
                    {
                        skipInterpolation = false;
                    }
                }

                break;
            // The first cycle is fast positive for 2 s, then down, up and down between fast and
            // slow, slow for 1 s, up again, down to zero, and then builds to fast negative for 2
            // s. Each later cycle adds a prefix that ramps from fast negative through zero back to
            // fast positive.
            case 5:
                bool skipInterpolation2 = true;
                while (gameManager.gameOver == false)
                {
                    // Unwinds the fast negative spin and builds back to fast positive, matching
                    // the speed the next phase holds.
                    if (skipInterpolation2 == false)
                    {
                        float elapsedTime = 0;
                        while (elapsedTime <= rotationSpeedInterpolationInterval)
                        {
                            elapsedTime += Time.deltaTime;
                            float rotationSpeed = Mathf.Lerp(fastRotationSpeed, 0, elapsedTime / rotationSpeedInterpolationInterval);
                            transform.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime));
                            yield return null;
                        }

                        elapsedTime = 0;
                        while (elapsedTime <= rotationSpeedInterpolationInterval)
                        {
                            elapsedTime += Time.deltaTime;
                            float rotationSpeed = Mathf.Lerp(0, fastRotationSpeed, elapsedTime / rotationSpeedInterpolationInterval);
                            transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
                            yield return null;
                        }
                    }

                    float elapsedTime2 = 0;
                    while (elapsedTime2 <= fastRotationSpeedInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        transform.Rotate(new Vector3(0, 0, fastRotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    // These three ramps form a fast-slow-fast-slow wave over 6 s. Each 2 s ramp
                    // starts at the speed the previous one ended on, so the speed never jumps.
                    elapsedTime2 = 0;
                    while (elapsedTime2 <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(fastRotationSpeed, slowRotationSpeed, elapsedTime2 / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime2 = 0;
                    while (elapsedTime2 <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(slowRotationSpeed, fastRotationSpeed, elapsedTime2 / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime2 = 0;
                    while (elapsedTime2 <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(fastRotationSpeed, slowRotationSpeed, elapsedTime2 / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime2 = 0;
                    while (elapsedTime2 <= slowRotationSpeedInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        transform.Rotate(new Vector3(0, 0, slowRotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime2 = 0;
                    while (elapsedTime2 <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(slowRotationSpeed, fastRotationSpeed, elapsedTime2 / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    // Brings the positive spin to a stop. The sign stays positive, so the object
                    // keeps turning the same way until it halts.
                    elapsedTime2 = 0;
                    while (elapsedTime2 <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(fastRotationSpeed, 0, elapsedTime2 / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    // Passes through zero and changes to the negative direction before the cycle
                    // ends at fast speed, from which the next cycle's reversal ramps down.
                    elapsedTime2 = 0;
                    while (elapsedTime2 <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(0, fastRotationSpeed, elapsedTime2 / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime2 = 0;
                    while (elapsedTime2 <= fastRotationSpeedInterval)
                    {
                        elapsedTime2 += Time.deltaTime;
                        transform.Rotate(new Vector3(0, 0, -fastRotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    if (skipInterpolation2 == true)
                    {
                        skipInterpolation2 = false;
                    }
                }

                break;
            // A back-and-forth swing with no steady phase after the first cycle. The first cycle
            // is fast positive for 2 s, then ramps to zero and on to fast negative. Each later
            // cycle runs four 2 s ramps: fast negative to zero, zero to fast positive, fast
            // positive to zero and zero to fast negative.
            case 6:
                bool skipInterpolation3 = true;
                while (gameManager.gameOver == false)
                {
                    if (skipInterpolation3 == false)
                    {
                        float elapsedTime = 0;
                        while (elapsedTime <= rotationSpeedInterpolationInterval)
                        {
                            elapsedTime += Time.deltaTime;
                            float rotationSpeed = Mathf.Lerp(fastRotationSpeed, 0, elapsedTime / rotationSpeedInterpolationInterval);
                            transform.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime));
                            yield return null;
                        }

                        elapsedTime = 0;
                        while (elapsedTime <= rotationSpeedInterpolationInterval)
                        {
                            elapsedTime += Time.deltaTime;
                            float rotationSpeed = Mathf.Lerp(0, fastRotationSpeed, elapsedTime / rotationSpeedInterpolationInterval);
                            transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
                            yield return null;
                        }
                    }

                    // The steady fast positive phase runs only in the first cycle. Later cycles
                    // reach fast positive through the prefix ramp instead.
                    if (skipInterpolation3 == true)
                    {
                        float elapsedTime2 = 0;
                        while (elapsedTime2 <= fastRotationSpeedInterval)
                        {
                            elapsedTime2 += Time.deltaTime;
                            transform.Rotate(new Vector3(0, 0, fastRotationSpeed * Time.deltaTime));
                            yield return null;
                        }
                    }

                    // Ramps from fast positive to zero and then to fast negative, so each cycle
                    // ends at the speed the next cycle's prefix starts from.
                    float elapsedTime3 = 0;
                    while (elapsedTime3 <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime3 += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(fastRotationSpeed, 0, elapsedTime3 / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    elapsedTime3 = 0;
                    while (elapsedTime3 <= rotationSpeedInterpolationInterval)
                    {
                        elapsedTime3 += Time.deltaTime;
                        float rotationSpeed = Mathf.Lerp(0, fastRotationSpeed, elapsedTime3 / rotationSpeedInterpolationInterval);
                        transform.Rotate(new Vector3(0, 0, -rotationSpeed * Time.deltaTime));
                        yield return null;
                    }

                    if (skipInterpolation3 == true)
                    {
                        skipInterpolation3 = false;
                    }
                }

                break;
        }
    }
}

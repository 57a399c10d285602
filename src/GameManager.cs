/*
 * Runs the knife-throwing loop with knife pooling. Start fills a pool of inactive knives. Update
 * then routes each tap by state flags: the first tap hides the tap-to-play canvas and places a
 * knife, later taps fire the current knife, and taps on the next-round screen go to UIManager.
 * Knife reads and writes the gameOver and currentKnife fields and calls GetKnife to bring in the
 * next knife.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject zeroObstaclesCirclePrefab;
    public GameObject twoObstaclesCirclePrefab;
    public GameObject threeObstaclesCirclePrefab;
    public GameObject fourObstaclesCirclePrefab;
    public GameObject mainCircle;
    public GameObject knifePrefab;
    public GameObject currentKnife;
    public List<GameObject> knifes = new List<GameObject>();
    private Vector3 knifeSpawnPosition = new Vector3(0.0f, -3.0f, 0.0f);
    public bool gameOver;
    public bool onTapToPlayCanvas = true;
    public bool onTapToStartNextRoundCanvas;

    // Start is called before the first frame update
    void Start()
    {
        // Builds 20 inactive knives up front so most throws can reuse one instead of instantiating
        // mid-game.
        for (int i = 0; i < 20; i++)
        {
            GameObject knife = Instantiate(knifePrefab);
            knife.SetActive(false);
            knifes.Add(knife);
        }
    }

    public void SpawnMainCircle()
    {
        var circleType = Random.value;

        // Random.value falls in [0, 1], split into four equal bands; for example 0.6 fails the
        // first two tests and picks the three-obstacle circle, while exactly 1.0 falls through to
        // the four-obstacle one.
        if (circleType <= 0.25f)
        {
            mainCircle = Instantiate(zeroObstaclesCirclePrefab);
            mainCircle.transform.position = new Vector3(0.0f, 1.75f, 0.0f);
        }
        else if (circleType <= 0.50f)
        {
            mainCircle = Instantiate(twoObstaclesCirclePrefab);
            mainCircle.transform.position = new Vector3(0.0f, 1.75f, 0.0f);
        }
        else if (circleType <= 0.75f)
        {
            mainCircle = Instantiate(threeObstaclesCirclePrefab);
            mainCircle.transform.position = new Vector3(0.0f, 1.75f, 0.0f);
        }
        else
        {
            mainCircle = Instantiate(fourObstaclesCirclePrefab);
            mainCircle.transform.position = new Vector3(0.0f, 1.75f, 0.0f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The else-if chain lets a single tap trigger at most one action per frame, with the
        // tap-to-play check taking priority.
        if (onTapToPlayCanvas && Input.GetMouseButtonDown(0))
        {
            onTapToPlayCanvas = false;
            GetComponent<UIManager>().tapToPlayCanvas.SetActive(false);
            GetComponent<UIManager>().gameCanvas.SetActive(true);

            currentKnife = GetKnife();
            currentKnife.transform.position = knifeSpawnPosition;
            currentKnife.SetActive(true);
        }
        else if (!gameOver && !onTapToStartNextRoundCanvas && Input.GetMouseButtonDown(0))
        {
            ShootKnife();
        }
        else if (onTapToStartNextRoundCanvas && Input.GetMouseButtonDown(0))
        {
            GetComponent<UIManager>().StartNextRound();
        }
    }

    /// <summary>
    /// Returns the first inactive knife in the pool. Knives that stay active, such as ones stuck in
    /// a circle, are never handed out again, and the pool grows by one whenever every knife is
    /// active.
    /// </summary>
    public GameObject GetKnife()
    {
        foreach (GameObject knife in knifes)
        {
            if (!knife.activeInHierarchy)
            {
                return knife;
            }
        }

        GameObject newKnife = Instantiate(knifePrefab);
        newKnife.SetActive(false);
        knifes.Add(newKnife);
        return newKnife;
    }

    public void ShootKnife()
    {
        // Firing only enables the Knife component; its Update then moves the knife while its
        // moving flag is set.
        currentKnife.GetComponent<Knife>().enabled = true;
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the screens and the score, and keeps the circle's hit points from round to round.
/// </summary>
public class UIManager : MonoBehaviour
{
    public GameObject tapToPlayCanvas;
    public GameObject gameCanvas;
    public GameObject tapToStartNextRoundCanvas;
    public GameObject gameOverCanvas;
    public Text gameScoreText;
    public int circleHitPoints;
    private int gameScore;
    private GameManager gameManager;
    private AdManager adManager;

    /// <summary>
    /// Every circle takes this many knives before the round ends.
    /// </summary>
    int circleHitPointsPerRound = 5;

    // Start is called before the first frame update
    void Start()
    {
        gameManager = GetComponent<GameManager>();
        adManager = GetComponent<AdManager>();

        gameManager.SpawnMainCircle();
        circleHitPoints = circleHitPointsPerRound;
    }

    public void DecrementCircleHitPoints()
    {
        circleHitPoints = circleHitPoints - 1;
    }

    public void incrementGameScore()
    {
        gameScore = gameScore + 1;
        gameScoreText.text = gameScore.ToString();
    }

    public void showTapToStartNextRoundCanvas()
    {
        // GameManager.Update sends the next tap to StartNextRound while this flag is set.
        tapToStartNextRoundCanvas.SetActive(true);
        gameManager.onTapToStartNextRoundCanvas = true;
        adManager.showBannerAd();
    }

    public void StartNextRound()
    {
        tapToStartNextRoundCanvas.SetActive(false);
        gameManager.onTapToStartNextRoundCanvas = false;
        adManager.hideBannerAd();

        // The round's knives go back to the pool: off the circle, upright, inactive and disabled, so
        // that GetKnife hands them out again and they wait for a tap.
        foreach (GameObject knife in gameManager.knifes)
        {
            knife.transform.SetParent(null);
            knife.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
            knife.GetComponent<Knife>().enabled = false;
            knife.SetActive(false);
        }

        Destroy(gameManager.mainCircle);
        gameManager.SpawnMainCircle();
        circleHitPoints = circleHitPointsPerRound;

        gameManager.currentKnife = gameManager.GetKnife();
        gameManager.currentKnife.transform.position = new Vector3(0.0f, -3.0f, 0.0f);
        gameManager.currentKnife.SetActive(true);
    }

    public void showGameOverCanvas()
    {
        gameOverCanvas.SetActive(true);
        adManager.showInterstitialAd();
    }
}

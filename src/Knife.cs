/*
 * Moves a thrown knife upward and settles what it hits. Hitting the main circle pins the knife to
 * it, updates hit points and score through UIManager, and then either shows the next-round screen
 * or brings in the next knife through GameManager. Any other collider ends the game.
 */
using UnityEngine;

public class Knife : MonoBehaviour
{
    private GameManager gameManager;
    private UIManager uiManager;
    private bool moving = true;
    private int movementSpeed = 50;

    void Start()
    {
        // Both managers must sit on the object named "Main Camera", or later calls through these
        // fields fail.
        gameManager = GameObject.Find("Main Camera").GetComponent<GameManager>();
        uiManager = GameObject.Find("Main Camera").GetComponent<UIManager>();
    }

    private void OnEnable()
    {
        // Start runs only once per object, so a pooled knife that is reactivated gets its moving
        // flag reset here.
        moving = true;
    }

    void Update()
    {
        if (moving)
        {
            transform.Translate(new Vector3(0.0f, Time.deltaTime * movementSpeed, 0.0f));
            if (transform.position.y > -0.5f)
            {
                transform.position = new Vector3(transform.position.x, -0.4f, transform.position.z);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "main circle")
        {
            moving = false;
            // Parenting to the struck object makes the knife follow that object's transform from
            // then on.
            transform.SetParent(collider.gameObject.transform);

            uiManager.DecrementCircleHitPoints();
            uiManager.incrementGameScore();

            // Hit points are decremented before this check, so the round ends on the hit that
            // brings them to zero.
            if (uiManager.circleHitPoints == 0)
            {
                GameObject.Find("Main Camera").GetComponent<UIManager>().showTapToStartNextRoundCanvas();
            }
            else
            {
                GameObject newKnife = gameManager.GetKnife();
                // Uses the same spawn point as GameManager's knifeSpawnPosition, so each new knife
                // starts where the first one did.
                newKnife.transform.position = new Vector3(0.0f, -3.0f, 0.0f);
                newKnife.SetActive(true);
                gameManager.currentKnife = newKnife;
            }
        }
        else
        {
            moving = false;
            gameManager.gameOver = true;
            transform.SetParent(collider.gameObject.transform);
            
            GameObject.Find("Main Camera").GetComponent<UIManager>().showGameOverCanvas();
        }
    }
}

/*
 * Launches a 2D ball slingshot-style and reacts to what it hits. Mouse down records a start point.
 * Dragging shows an arrow aimed opposite the drag. Release sends the ball that way at a fixed
 * speed and starts a run timer. After a launch, canInteract stays false, so each ball is fired
 * once. Collisions are handled by tag: they play sounds only while the volume toggle shows the
 * orange sprite, swap or remove walls, report the time on "Finish", and on "Lost" count losses in
 * PlayerPrefs to decide when to show ads.
 */
using UnityEngine;
using UnityEngine.UI;
public class BallController : MonoBehaviour
{
    public Rigidbody2D ball;
    private Vector2 MouseStartPosition;
    private Vector2 MouseEndPosition;
    /// <summary>
    /// didClick gates dragging so a drag only counts after a click; canInteract turns false after a
    /// real launch and then blocks new clicks and releases.
    /// </summary>
    public bool didClick = false;
    public bool didDrag = false;
    public bool canInteract = true;
    private float ballVelocityX;
    private float ballVelocityY;
    /// <summary>
    /// Launch speed; drag length only sets direction, never strength.
    /// </summary>
    public float constatantSpeed;
    public GameObject arrow;
    public GameObject NextButton;
    public AudioSource BallMusic;
    public Sprite Layer_Orange;
    public Sprite Layer_Blue;
    public GameObject VoliumeImage;
    public GameObject GameOverMusic;

    public GameObject RestartButton;
    /// <summary>
    /// Shown in turn on NextwallRemove for the first two "NextWall" hits.
    /// </summary>
    public Sprite[] nextwall = new Sprite[2];
    public GameObject RedWall;
    public GameObject NextwallRemove;
    /// <summary>
    /// Mirrors the PlayerPrefs key "ReclamCount", so the loss tally survives scene reloads.
    /// </summary>
    private int LossCount;
    int PinkCount;
    public Text TimerText;
    private float StartTime;
    bool TimerRunning;


    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("BestRecord" + Buttons.PlayedLevel))
        {
        }
        LossCount = PlayerPrefs.GetInt("ReclamCount", LossCount);
    }

    // Update is called once per frame

    void Update()
    {
        if (TimerRunning == true)
        {
            float ElapsedTime = Time.time - StartTime;
            // Example: ElapsedTime 75.3 gives (int)75 / 60 = 1 and 75.3 % 60 = 15.30, shown as
            // "1:15.30".
            string minutes = ((int)ElapsedTime / 60).ToString();
            string seconds = (ElapsedTime % 60).ToString("f2");
            TimerText.text = minutes + ":" + seconds;
        }
        if (Input.GetMouseButtonDown(0) && canInteract == true)
        {
            MouseClicked();
        }
        if (Input.GetMouseButton(0) && didClick)
        {
            MouseDragged();
        }
        if (Input.GetMouseButtonUp(0) && canInteract == true)
        {
            ReleaseMouse();
        }
    }

    public void MouseClicked()
    {
        MouseStartPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        didClick = true;
    }

    public void MouseDragged()
    {
        didDrag = true;
        arrow.SetActive(true);
        Vector2 MouseDragPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Start minus current point, so the aim points away from the drag direction, like pulling
        // back a slingshot.
        float aimX = MouseStartPosition.x - MouseDragPosition.x;
        float aimY = MouseStartPosition.y - MouseDragPosition.y;
        // A drag upward is clamped so the arrow never turns below the horizontal.
        if (aimY <= 0)
        {
            aimY = 0.01f;
        }
        // Atan2(x, y) measures the angle from +Y toward +X; it is negated because Unity's z
        // rotation turns counterclockwise. Example: aimX 1, aimY 1 gives 45°, so the arrow is
        // rotated -45°, i.e. 45° clockwise.
        float MouseAngle = Mathf.Rad2Deg * Mathf.Atan2(aimX, aimY);
        arrow.transform.rotation = Quaternion.Euler(0, 0, -MouseAngle);
    }

    public void ReleaseMouse()
    {
        arrow.SetActive(false);
        MouseEndPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        ballVelocityX = MouseStartPosition.x - MouseEndPosition.x;
        ballVelocityY = MouseStartPosition.y - MouseEndPosition.y;
        // Normalizing fixes the speed at constatantSpeed. A release on the start point gives a
        // zero vector, which stays zero.
        ball.velocity = new Vector2(ballVelocityX, ballVelocityY).normalized * constatantSpeed;
        // A click without movement leaves the ball resting and input enabled, so the player can
        // aim again.
        if (ball.velocity == Vector2.zero)
        {
            return;
        }
        didClick = false;
        didDrag = false;
        canInteract = false;
        StartTime = Time.time;
        TimerRunning = true;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "NextWall")
        {
            // The toggle sprite stands for the sound setting: orange means on, blue means muted.
            if (VoliumeImage.GetComponent<SpriteRenderer>().sprite == Layer_Orange)
            {
                BallMusic.volume = 1f;
                BallMusic.Play();
            }
            if (VoliumeImage.GetComponent<SpriteRenderer>().sprite == Layer_Blue)
            {
                BallMusic.volume = 0f;
            }

            // PinkCount starts at 0: the first hit shows nextwall[0], the second nextwall[1], and
            // the third destroys the wall.
            if (PinkCount < 2)
            {
                NextwallRemove.GetComponent<SpriteRenderer>().sprite = nextwall[PinkCount];
                PinkCount++;
            }
            else
            {
                Destroy(NextwallRemove);
            }
        }
        if (collision.gameObject.tag == "Finish")
        {
            TimerRunning = false;
            // Elapsed time in milliseconds, e.g. 12.345 s reports 12345.
            GooglePlayServer.AddScoreToLeaderboard((int)((Time.time - StartTime) * 1000), Buttons.PlayedLevel);
            // Destroy takes effect at the end of the frame, so the lines after it still run.
            Destroy(gameObject);
            NextButton.SetActive(true);
            if (VoliumeImage.GetComponent<SpriteRenderer>().sprite == Layer_Orange)
            {
                NextButton.GetComponent<AudioSource>().Play();
            }
        }
        if (collision.gameObject.tag == "BallMusic")
        {
            if (VoliumeImage.GetComponent<SpriteRenderer>().sprite == Layer_Orange)
            {
                BallMusic.volume = 1f;
                BallMusic.Play();
            }
            if (VoliumeImage.GetComponent<SpriteRenderer>().sprite == Layer_Blue)
            {
                BallMusic.volume = 0f;
            }
        }
        if (collision.gameObject.tag == "Lost")
        {
            TimerRunning = false;
            LossCount = PlayerPrefs.GetInt("ReclamCount", LossCount);
            // The stored tally 0..12 is incremented on each loss; an interstitial shows when it
            // reads 6 and a rewarded video when it reads 12. The next loss after that finds 13 and
            // resets it to 0 without an ad, so the cycle repeats every 14 losses.
            if (LossCount <= 12)
            {
                Debug.Log("ReclamCount" + LossCount);
                if (LossCount == 6)
                {
                    VisitADHelper.ShowAD();
                }
                if (LossCount == 12)
                {
                    VisitADHelper.ShowADVideoRewarded();
                }
                LossCount++;
                PlayerPrefs.SetInt("ReclamCount", LossCount);
            }
            else
            {
                LossCount = 0;
                PlayerPrefs.SetInt("ReclamCount", LossCount);
            }
            if (VoliumeImage.GetComponent<SpriteRenderer>().sprite == Layer_Orange)
            {
                GameOverMusic.GetComponent<AudioSource>().Play();
                // Both branches move the Restart button onto the Next button's place and size;
                // only the game-over sound depends on the toggle.
                RestartButton.transform.position = NextButton.transform.position;
                RestartButton.transform.localScale = NextButton.transform.localScale;
            }
            else
            {
                RestartButton.transform.position = NextButton.transform.position;
                RestartButton.transform.localScale = NextButton.transform.localScale;
            }
            Destroy(gameObject);
        }
        if (collision.gameObject.tag == "RemoveWall")
        {
            // RedWall is removed either way; the sound plays only when sound is on.
            if(VoliumeImage.GetComponent<SpriteRenderer>().sprite == Layer_Orange)
            {
                BallMusic.Play();
                Destroy(RedWall);
            }
            else
            {
                Destroy(RedWall);
            }
        }
    }
}

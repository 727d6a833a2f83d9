using UnityEngine;
using UnityEngine.UI;
public class BallController : MonoBehaviour
{
    public Rigidbody2D ball;
    private Vector2 MouseStartPosition;
    private Vector2 MouseEndPosition;
    public bool didClick = false;
    public bool didDrag = false;
    public bool canInteract = true;
    private float ballVelocityX;
    private float ballVelocityY;
    public float constatantSpeed;
    public GameObject arrow;
    public GameObject NextButton;
    public AudioSource BallMusic;
    public Sprite Layer_Orange;
    public Sprite Layer_Blue;
    public GameObject VoliumeImage;
    public GameObject GameOverMusic;

    public GameObject RestartButton;
    public Sprite[] nextwall = new Sprite[2];
    public GameObject RedWall;
    public GameObject NextwallRemove;
    private int ReclamCount;
    int PinkCount;
    public Text TimerText;
    private float StartTime;
    bool Select;


    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.HasKey("BestRecord" + Buttons.PlayedLevel))
        {
        }
        ReclamCount = PlayerPrefs.GetInt("ReclamCount", ReclamCount);
    }

    // Update is called once per frame

    void Update()
    {
        if (Select == true)
        {
            float NextRecord = Time.time - StartTime;
            string minutes = ((int)NextRecord / 60).ToString();
            // The seconds wrap at 60 while minutes count whole minutes, so 75.5 seconds shows as
            // "1:15.50".
            string seconds = (NextRecord % 60).ToString("f2");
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
        float tempX = MouseStartPosition.x - MouseDragPosition.x;
        float tempY = MouseStartPosition.y - MouseDragPosition.y;
        // A drag upward is clamped so the arrow never turns below the horizontal.
        if (tempY <= 0)
        {
            tempY = 0.01f;
        }
        // Atan2 takes x before y, so the angle is measured from straight up, and negating it turns
        // the arrow clockwise toward the flick direction.
        float MouseAngle = Mathf.Rad2Deg * Mathf.Atan2(tempX, tempY);
        arrow.transform.rotation = Quaternion.Euler(0, 0, -MouseAngle);
    }

    public void ReleaseMouse()
    {
        arrow.SetActive(false);
        MouseEndPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The ball flies opposite to the drag, from the release point back toward the press point.
        ballVelocityX = MouseStartPosition.x - MouseEndPosition.x;
        ballVelocityY = MouseStartPosition.y - MouseEndPosition.y;
        ball.velocity = new Vector2(ballVelocityX, ballVelocityY).normalized * constatantSpeed;
        // A release at the press point gives a zero vector, so input stays enabled and the timer
        // does not start until a real flick.
        if (ball.velocity == Vector2.zero)
        {
            return;
        }
        didClick = false;
        didDrag = false;
        canInteract = false;
        // The run timer starts at launch, not at level load.
        StartTime = Time.time;
        Select = true;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "NextWall")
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

            // The first two hits swap the wall through nextwall[0] and nextwall[1]; the third hit
            // destroys it.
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
            Select = false;
            GooglePlayServer.AddScoreToLeaderboard((int)((Time.time - StartTime) * 1000), Buttons.PlayedLevel);
            // Destroying the ball also stops its Update, so the timer and input end here.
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
            Select = false;
            ReclamCount = PlayerPrefs.GetInt("ReclamCount", ReclamCount);
            // The counter persists across runs: ads show when it reaches 6 and 12, and the value
            // after 12 resets it to 0, a cycle of 14 losses.
            if (ReclamCount <= 12)
            {
                Debug.Log("ReclamCount" + ReclamCount);
                if (ReclamCount == 6)
                {
                    VisitADHelper.ShowAD();
                }
                if (ReclamCount == 12)
                {
                    VisitADHelper.ShowADVideoRewarded();
                }
                ReclamCount++;
                PlayerPrefs.SetInt("ReclamCount", ReclamCount);
            }
            else
            {
                ReclamCount = 0;
                PlayerPrefs.SetInt("ReclamCount", ReclamCount);
            }
            if (VoliumeImage.GetComponent<SpriteRenderer>().sprite == Layer_Orange)
            {
                GameOverMusic.GetComponent<AudioSource>().Play();
                // The restart button takes over the Next button's position and scale in both
                // branches; only the game-over sound depends on the toggle.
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

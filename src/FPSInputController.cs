/*
 * Turns touch input into first-person player actions and draws a countdown label. Awake caches the
 * motor and gun handler from this object. Start looks up the on-screen buttons, resets the shared
 * static flags and sets the timer start. Each unpaused frame, Update fires or zooms for touches
 * that begin on those buttons and passes screen drag and touch directions to the motor as aim and
 * movement. OnGUI draws an optional shooting texture and the countdown label. The static Gamepause
 * flag controls both the input handling and the label.
 */
using UnityEngine;

/// <summary>
/// Unity adds an FPSController whenever this component is added, so the GetComponent call in Awake
/// has one to find.
/// </summary>
[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour
{

    private GameObject mobileControls;
	public static bool hideZoomer;
    private FPSController FPSmotor;
    private Gun _gun;
    private GunHanddle gunHanddle;
	// Use this for initialization

	void Start ()
	{
		
		Debug.Log (this.gameObject.name + " name");
		// Static fields keep their values across scene loads, so Start clears hideZoomer and
		// Gamepause each time a scene with this component begins.
		hideZoomer = false;
        mobileControls = GameObject.Find("MobileControlls");
        Gamepause = false;
		Application.targetFrameRate = 60;
        PlayerN = GameObject.Find("PlayerN");
        isHide = false;
        GunView = GameObject.Find("GunView");
        // The move area is the whole screen; Update shoots and zooms when a touch begins on a button.
        touchMove = new TouchScreenVal(new Rect(0, 0, Screen.width, Screen.height));
        // Both button objects must exist under these exact names, because Find returns null
        // otherwise and this line would then throw before the timer is reset.
        ShootingBtn = GameObject.Find("ShootingBtn").GetComponent<GUITexture>();
        ZommingBtn = GameObject.Find("ZommingBtn").GetComponent<GUITexture>();

        // Restarts the elapsed-time origin, so the countdown in OnGUI is measured from this
        // component's Start.
        ResetTimer();		
	}

    /// <summary>
    /// Awake runs before Start and before the first Update, so the motor and gun handler are cached
    /// before input starts being read.
    /// </summary>
    private void Awake()
    {
        FPSmotor = GetComponent<FPSController>();
        gunHanddle = GetComponent<GunHanddle>();
        // Searches the GunHanddle's object and its children for the Gun.
        _gun = gunHanddle.GetComponentInChildren<Gun>();

    }



    void ShootActive()
    {

    }


    void ShootInactive()
    {

    }
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            MovingControls(Input.mousePosition);
        }
        if (!Gamepause) { 

            // Multi-touch is enabled again every unpaused frame, so one finger can shoot while
            // another drags to aim or move.
            Input.multiTouchEnabled = true;
            foreach (Touch touch in Input.touches)
            {
                // The inner loop finds the index whose fingerId matches the current touch, so
                // GetTouch(i) reads that same finger's position.
                for (int i = 0; i < Input.touchCount; i++)

                {
                    // Only the Began phase counts, so a finger held on the shoot button fires once
                    // rather than on every frame.
                    if (touch.phase == TouchPhase.Began && Input.GetTouch(i).fingerId == touch.fingerId)
                    {
                        Rect rect = ShootingBtn.GetScreenRect();
                        if (rect.Contains(Input.GetTouch(i).position))
                        {
                            gunHanddle.Shoot();

                        }

                        Rect zomm = ZommingBtn.GetScreenRect();
                        if (zomm.Contains(Input.GetTouch(i).position))
                        {
                            gunHanddle.Zoom();

                        }
                    }
                }
            }

            // Drag direction steers the view. For example, a drag of (3, -1) is passed unchanged
            // to Aim.
            Vector2 movement = touchMove.OnDragDirection(true);
            FPSmotor.Aim(movement);

            Vector2 move = touchMove.OnTouchDirection(false);
            // The 2D touch direction is mapped onto the ground plane: x stays x, y becomes z and
            // the vertical part is zero, so (1, 0.5) becomes (1, 0, 0.5).
            FPSmotor.Move(new Vector3(move.x, 0, move.y));

            // Passes whether the "Jump" button is currently held, not just pressed this frame.
            FPSmotor.Jump(Input.GetButton("Jump"));
        }

    }






    private TouchScreenVal touchMove;
    private TouchScreenVal touchAim;

    private TouchScreenVal touchShoot;

    private TouchScreenVal touchZoom;

    private GameObject PlayerN;
    public Texture2D ShootingBt;
    GUITexture BulletReloadBtn;
    GUITexture ShootingBtn;
    GUITexture ZommingBtn;
    bool isHide = false;
    public GUITexture healthBar;
    GUITexture closeButton;
	GameObject GunView;
	GameObject TargetMessage;
    bool targetmsgbool = false;



    GameObject PausePage;
    GUITexture Pause_BG;
    GUITexture Home_BT;
    GUITexture Reset;
    GUITexture More_BT;
    GUITexture PuaseButton;
    public static bool Gamepause;


    GUITexture Blackpatch;
    GUITexture CloseBtn;
    GUITexture timerpatch;
    Vector3 playerPos1;
    Vector3 playerPos1_2;
    Vector3 playerPos1_3;
    Vector3 playerPos1_4;
    Vector3 playerPos1_5;
    Vector3 playerPos1_6;
    Vector3 playerPos1_7;
    Vector3 playerPos1_8;
    Vector3 playerPos1_9;
    Vector3 playerPos1_10;

    Vector3 playerPos2;
    Vector3 playerPos2_2;
    Vector3 playerPos2_3;

    Vector3 playerPos2_4;
    Vector3 playerPos2_5;
    Vector3 playerPos2_6;

    Vector3 playerPos2_7;
    Vector3 playerPos2_8;
    Vector3 playerPos2_9;
    Vector3 playerPos2_10;

    GUIStyle myStyle = new GUIStyle();
    Font myFont;

    public static float initTime;
    int totalTime;
    string timstring;

    public static float startTime;

    public static float restSeconds; // precise amount

    public static int roundedRestSeconds; // rounded up to next integer

    int displaySeconds;
    int displayMinutes;
    int countDownSeconds;

    string text;
    void OnGUI()
    {
        if (ShootingBt)
        {
            // The button is 15.8% of the screen height on each side, so it scales with the
            // display. For example, 1080 px high gives about 171 px. The negative factors place it
            // right of and below the centre: x = width/2 + 2.45 * buttonSize.
            float buttonSize = (Screen.height) * 0.158f;
            GUI.DrawTexture(new Rect((Screen.width * 0.5f) - buttonSize * -2.45f,
           (Screen.height * 0.5f) - buttonSize * -0.478f, buttonSize, buttonSize), ShootingBt);

        }

        myStyle.font = myFont;
        myStyle.normal.textColor = Color.cyan;
        myStyle.fontSize = 35;

        // Get the total number of seconds since the start.
        float tSec = Time.time - startTime;
        // For example, with initTime 60 and 12.4 s elapsed, totalTime is RoundToInt(47.6), which
        // is 48.
        totalTime = Mathf.RoundToInt(initTime - tSec);
        restSeconds = countDownSeconds - tSec;
        // Rounding up keeps a partial second on show. With countDownSeconds 30 and tSec 25.8,
        // restSeconds is 4.2 and roundedRestSeconds is 5.
        roundedRestSeconds = Mathf.CeilToInt(restSeconds);
        if (!Gamepause)
        {
            // The label starts at about 45% of the screen width and one fifteenth of its height,
            // and it is hidden while the game is paused.
            GUI.Label(new Rect(Screen.width / 2.22f, Screen.height / 15f, Screen.width / 3, Screen.height / 3), timstring, myStyle);
        }
        if (timstring == "00:00")
        {

        }

    }
    /// <summary>
    /// Because it is static, other code can call it to restart the countdown without needing a
    /// reference to this component.
    /// </summary>
    public static void ResetTimer()
    {
        startTime = Time.time;
    }
	void MovingControls (Vector2 position)
	{
	}

}

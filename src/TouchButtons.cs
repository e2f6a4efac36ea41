/*
 * Turns touch, axis and button input for one player into actions. Movement sets direction on
 * matching NewerMove components on the Main Camera, gravity flips the player's Gravity and
 * rotation, shoot starts ShootAnimation, and Cancel loads the Menu scene. On Android it draws four
 * buttons for player one and tests touches against them. The player is re-found whenever missing
 * or inactive. Direction resets to 0 on frames with no movement input.
 */
using System;
using UnityEngine;

public class TouchButtons : MonoBehaviour
{
    public Texture leftImage;
    public Texture rightImage;
    public Texture gravityImage;
    public Texture shootImage;
    public GameObject player;

    public int playerNumber = 1;
    public String horizontal = "Horizontal";
    public String vertical = "Vertical";
    public String fire1 = "Fire1";
    public String fire2 = "Fire2";
    public float buttonSize = 6;

    public bool dash;


    Rect rightIconRect;
    Rect leftIconRect;
    Rect gravityIconRect;
    Rect shootIconRect;

    bool touchedG;
    float rechargeG;

    float backCount;


    void Start()
    {
        // Each instance disables itself and any sibling with the same playerNumber when that
        // player is absent, for example player 2 with NumberOfPlayers 1.
        TouchButtons[] buttons = gameObject.GetComponents<TouchButtons>();
        foreach (TouchButtons t in buttons) {
            if (t.playerNumber == playerNumber && PlayerPrefs.GetInt("NumberOfPlayers") < playerNumber) {t.enabled = false;}
        }

        if (Application.platform != RuntimePlatform.Android) {
            return;
        }

        // Buttons are squares of side Screen.width / buttonSize along the bottom edge in GUI
        // coordinates; a 1200-wide screen with buttonSize 6 gives 200-pixel squares at x 0, 200,
        // 800 and 1000.
        rightIconRect = new Rect(Screen.width / buttonSize, Screen.height - Screen.width / buttonSize, Screen.width / buttonSize, Screen.width / buttonSize);
        leftIconRect = new Rect(0f, Screen.height - Screen.width / buttonSize, Screen.width / buttonSize, Screen.width / buttonSize);
        gravityIconRect = new Rect(Screen.width - Screen.width / (buttonSize/2), Screen.height - Screen.width / buttonSize, Screen.width / buttonSize, Screen.width / buttonSize);
        shootIconRect = new Rect(Screen.width - Screen.width / buttonSize, Screen.height - Screen.width / buttonSize, Screen.width / buttonSize, Screen.width / buttonSize);
    }

    void OnGUI() {
        if (Application.platform != RuntimePlatform.Android) {
            return;
        }

        if (playerNumber == 1){
            GUI.DrawTexture(leftIconRect, leftImage);
            GUI.DrawTexture(rightIconRect, rightImage);
            GUI.DrawTexture(gravityIconRect, gravityImage);
            GUI.DrawTexture(shootIconRect, shootImage);
        }
        
    }

    void Update() {
        if (player == null) {
            if (playerNumber == 1) {
                player = GetComponent<PlayerSearcher>().searchPlayer1();
            }
            if (playerNumber == 2) {
                player = GetComponent<PlayerSearcher>().searchPlayer2();
            }
            GetComponent<CheckpointController>().Start(); //Call this to make sure the player is at the correct checkpoint
        } else if (player.active == false) {
            if (playerNumber == 1) {
                player = GetComponent<PlayerSearcher>().searchPlayer1();
            }
            if (playerNumber == 2) {
                player = GetComponent<PlayerSearcher>().searchPlayer2();
            }
            GetComponent<CheckpointController>().Start(); //Call this to make sure the player is at the correct checkpoint
        }


        bool pressing = false;

        rechargeG -= Time.deltaTime;

        foreach (Touch touch in Input.touches) {
            Vector2 pos = touch.position;
            // Touch positions count y upward, so y is flipped to match the rectangles built in GUI
            // coordinates.
            pos.y = Screen.height - pos.y;

            if (rightIconRect.Contains(pos)) {
                right(pressing);
                pressing = true;
            }
            if (leftIconRect.Contains(pos)) {
                left(pressing);
                pressing = true;
            }
            // touchedG blocks repeat flips until rechargeG, set to 1 second on each flip, counts
            // down to 0.
            if (gravityIconRect.Contains(pos) && !touchedG) {
                gravity();
            }
            // Shooting needs the animation idle and the Fire recharge at or below zero, the same
            // gate as the fire1 path.
            if (shootIconRect.Contains(pos) && !player.GetComponent<ShootAnimation>().active && player.GetComponent<Fire>().rechargeValue <= 0) {
                shoot();
            }
        }

        // The 0.1 threshold ignores small axis drift; touch and axis in the same direction just
        // set the same value twice.
        if (Input.GetAxis(horizontal) > 0.1) {
            right(pressing);
            pressing = true;
        }
        if (Input.GetAxis(horizontal) < -0.1){
            left(pressing);
            pressing = true;
        }
        // Vertical input past 0.1 either way, or fire2, flips gravity.
        if (Input.GetAxis(vertical) > 0.1 || Input.GetAxis(vertical) < -0.1 || Input.GetButton(fire2)) {
            if (!touchedG) {
                gravity();
            }
        }
        if (Input.GetButton(fire1) && !player.GetComponent<ShootAnimation>().active && player.GetComponent<Fire>().rechargeValue <= 0) {
            shoot();
        }

        // go back to menu
        if (Input.GetButton("Cancel")) {
            back();
        }

        // dash is applied after this reset, so while dash is set, direction ends each frame at -1.
        if (!pressing) {
            NewerMove[] moves = GameObject.Find("Main Camera").GetComponents<NewerMove>();
            foreach (NewerMove newerM in moves) {
                if (newerM.playerNumber == playerNumber) {
                    newerM.direction = 0;
                }
            }
        }

        if (rechargeG <= 0) {
            touchedG = false;
        }

        if (dash == true) {
            right(pressing);
            pressing = true;
        }
    }

    /// <summary>
    /// Right sets -1 and left sets +1; callers keep their own pressing flag.
    /// </summary>
    void right(bool pressing) {
        NewerMove[] moves = GameObject.Find("Main Camera").GetComponents<NewerMove>();
        foreach (NewerMove newerM in moves) {
            if (newerM.playerNumber == playerNumber) {
                newerM.direction = -1;
            }
        }
        pressing = true;
    }

    void left(bool pressing) {
        NewerMove[] moves = GameObject.Find("Main Camera").GetComponents<NewerMove>();
        foreach (NewerMove newerM in moves) {
            if (newerM.playerNumber == playerNumber) {
                newerM.direction = 1;
            }
        }
        pressing = true;
    }

    void gravity() {
        // Keeps only y gravity, negated, and zeroes x and z, turning the player 180 degrees about
        // x to match.
        player.GetComponent<Gravity>().gravityForThisObject = new Vector3(0, player.GetComponent<Gravity>().gravityForThisObject.y * -1, 0);
        player.transform.localEulerAngles = new Vector3(player.transform.localEulerAngles.x + 180, player.transform.localEulerAngles.y, player.transform.localEulerAngles.z);
        touchedG = true;
        rechargeG = 1f;
    }

    void shoot() {
        // Copies the current gravity into Fire before the animation starts; the animation later
        // calls Fire.shoot.
        player.GetComponent<Fire>().gravity = player.GetComponent<Gravity>().gravityForThisObject;
        player.GetComponent<ShootAnimation>().active = true;
    }

    void back() {
        Destroy(gameObject);
        SceneLoader.LoadScene("Menu");
    }
}

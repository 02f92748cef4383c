/*
 * Draws and runs a stage select screen with Unity's immediate-mode GUI: 48 stage buttons on two
 * swipeable pages for either the main set or an add-on set, plus return, shop and add-on buttons
 * and a pack purchase dialog. Start sizes the layout from the screen and loads saved progress from
 * PlayerPrefs. Update turns a horizontal mouse drag, measured through raycast hit points, into
 * raydis, and StageMove uses it to slide stagebgX between the two pages. OnGUI reads stagebgX,
 * stageMove and buyp to place and enable everything. It talks to the rest of the game through
 * static GameOption flags, the static buyst and buyn, and messages to the object tagged
 * GameManager.
 */
using UnityEngine;

public partial class SelectMenu : MonoBehaviour {

    public Texture2D stagebg; 
    /// <summary>
    /// Horizontal page offset in screen widths: 0 shows the first page and 1 the second. StageMove
    /// keeps it within 0 to 1, and values in between mean a slide is under way.
    /// </summary>
    private float stagebgX;

    /// <summary>
    /// Main-set progress. It starts at 1 so the first stage is open even with no save, and Start
    /// only ever raises it.
    /// </summary>
    int stage = 1;

    /// <summary>
    /// rayPos is the world point hit when the current press began; rayPos2 is the latest hit during
    /// the drag.
    /// </summary>
    Vector3 rayPos;
    Vector3 rayPos2;

    /// <summary>
    /// isray is true from the first hit of a press until release. raydis is the drag distance in
    /// world x, positive when the latest hit lies at a lower x than the first.
    /// </summary>
    bool isray;
    float raydis;
    
    public Texture2D ui_castle;
    public Texture2D ui_castlec;

    public Texture2D ui_castledestory01;
    public Texture2D ui_castledestory02;
    public Texture2D ui_castledestory03;


    public Texture2D star;
    public Texture2D star_e;

    public Texture2D n0;
    public Texture2D n1;
    public Texture2D n2;
    public Texture2D n3;
    public Texture2D n4;
    public Texture2D n5;
    public Texture2D n6;
    public Texture2D n7;
    public Texture2D n8;
    public Texture2D n9;

    float stageBtnSize;

    /// <summary>
    /// Grid layout: lengthX1 is the left margin, lengthX2 the column pitch, lengthY1 the top of the
    /// first row and lengthY2 the row pitch.
    /// </summary>
    float lengthX1, lengthX2;
    float lengthY1, lengthY2;

    float stageBtnSizeY;

    /// <summary>
    /// True while a page slide runs; stage buttons and new drag samples are ignored meanwhile.
    /// </summary>
    bool stageMove;

    public Texture2D retruntxt;
    public Texture2D retruntxtC;

    public Texture2D itemtxt;
    public Texture2D itemtxtC;

    /// <summary>
    /// btnUp is the top of the bottom button row, and btnsize is the square size of its buttons.
    /// </summary>
    float btnUp;
    float btnsize;

    public Texture2D dottxt;
    public Texture2D sdottxt;

    public Texture2D addonBtn;
    public Texture2D addonLock;

    float dotSize;

    public Texture2D packTxt;
    public Texture2D rom1;
    public Texture2D rom2;
    /// <summary>
    /// Add-on set progress, read like stage but starting at 0, so no add-on stage is open until a
    /// saved value above zero exists.
    /// </summary>
    int add1st = 0;

    public Texture2D packbuy;
    public Texture2D packbuyw;

    public Texture2D pyes;
    public Texture2D pyesc;
    public Texture2D pno;
    public Texture2D pnoc;

    /// <summary>
    /// buyp is true while the pack dialog is open. buyst and buyn are static and are set when the
    /// player accepts; Start clears buyst, and while it stays true no button on this screen reacts.
    /// </summary>
    bool buyp;
    public static bool buyst = false;
    public static int buyn;
    

    // Use this for initialization
    void Start()
    {
        buyst = false;
        // Screen.height and Screen.width are ints, so these divisions truncate before the float is
        // stored: at 720 pixels high, stageBtnSize is 102 and stageBtnSizeY is 122.4.
        stageBtnSize = Screen.height / 7;

        lengthX1 = (Screen.width / 21);
        lengthX2 = (Screen.width / 8.7f);
        lengthY1 = (Screen.height / 4);
        lengthY2 = (Screen.height / 24) + stageBtnSize;

        stageBtnSizeY = stageBtnSize + stageBtnSize * 0.2f;

        // Picks the page holding the last played stage, alternating every 24 stages: 30 gives 1
        // (second page), 60 gives 0 again, and at 97 or above nothing matches and stagebgX keeps
        // 0.
        if (GameOption.playedStage < 25)
        {
            stagebgX = 0;
        }
        else if (GameOption.playedStage < 49)
        {
            stagebgX = 1;
        }
        else if (GameOption.playedStage < 73)
        {
            stagebgX = 0;
        }
        else if (GameOption.playedStage < 97)
        {
            stagebgX = 1f;
        }
        // OptionButtonSize is taken as a fraction of the screen height.
        btnsize = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().OptionButtonSize * Screen.height;

        // The bottom row starts one sixth of the height above the bottom edge, at y 600 on a 720
        // pixel screen.
        btnUp = Screen.height - Screen.height / 6;

        dotSize = Screen.width / 30;

        // Keeps the larger of the default and the saved value, so a missing or zero key leaves
        // stage at 1.
        if (PlayerPrefs.GetInt("stage") > stage)
        {
            stage = PlayerPrefs.GetInt("stage");
        }

        if (PlayerPrefs.GetInt("ad1_stage") > add1st)
        {
            add1st = PlayerPrefs.GetInt("ad1_stage");
        }
    }

    

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;

        hit = new RaycastHit();

        if (GameOption.shop_Open)
        {
            // Opening the shop drops a drag in progress, so a later press starts a new one instead
            // of being measured from the old point.
            isray = false;
        }

        if (!GameOption.option_open&&!GameOption.shop_Open&&!buyp)
        {
            // StageMove runs every frame here whether or not a button is held, acting on the last
            // raydis measured.
            StageMove();
            
            if (Input.GetMouseButton(0) && !stageMove)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // Both branches need a collider under the pointer; a press that hits nothing
                // stores no point.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity) && !isray)
                {
                    rayPos = hit.point;
                    isray = true;
                }
                else if (Physics.Raycast(ray, out hit, Mathf.Infinity) && isray)
                {
                    rayPos2 = hit.point;
                    raydis = rayPos.x - rayPos2.x;
                }
            }
            else if (Input.GetMouseButtonUp(0) && isray)
            {
                // Clearing isray makes the next press record a fresh rayPos.
                isray = false;

            }

        }

    }

    void OnGUI()
    {
        if (RentanixLogo.isLogo)
        {
            return;
        }
        // With depth 1, GUI scripts using a lower depth draw over this screen.
        GUI.depth = 1;

        // The add-on set can be bought while this scene is open, so its progress is read again.
        if (PlayerPrefs.GetInt("ad1_stage") > add1st)
        {
            add1st = PlayerPrefs.GetInt("ad1_stage");
        }

        GUIStyle bgStyle = new GUIStyle();
        bgStyle.normal.background = stagebg;
        GUIStyle castleStyle = new GUIStyle();
        castleStyle.normal.background = ui_castle;
        castleStyle.active.background = ui_castlec;
        GUIStyle destory1 = new GUIStyle();
        destory1.normal.background = ui_castledestory01;
        destory1.active.background = ui_castledestory01;
        GUIStyle destory2 = new GUIStyle();
        destory2.normal.background = ui_castledestory02;
        destory2.active.background = ui_castledestory02;
        GUIStyle destory3 = new GUIStyle();
        destory3.normal.background = ui_castledestory03;
        destory3.active.background = ui_castledestory03;
        GUIStyle starStyle = new GUIStyle();
        starStyle.normal.background = star;
        GUIStyle starEStyle = new GUIStyle();
        starEStyle.normal.background = star_e;

        // Digit textures are indexed by value, so numStyle[d] draws digit d.
        Texture2D[] num = new Texture2D[10] { n0, n1, n2, n3, n4, n5, n6, n7, n8, n9 };
        GUIStyle[] numStyle = new GUIStyle[10];
        for (int i = 0; i < 10; i++)
        {
            numStyle[i] = new GUIStyle();
            numStyle[i].normal.background = num[i];
        }

        GUIStyle returnStyle = new GUIStyle();
        returnStyle.normal.background = retruntxt;
        returnStyle.active.background = retruntxtC;
        GUIStyle itemStyle = new GUIStyle();
        itemStyle.normal.background = itemtxt;
        itemStyle.active.background = itemtxtC;
        GUIStyle dotStyle = new GUIStyle();
        dotStyle.normal.background = dottxt;
        GUIStyle sdotStyle = new GUIStyle();
        sdotStyle.normal.background = sdottxt;
        GUIStyle addonStyle = new GUIStyle();
        addonStyle.normal.background = addonBtn;
        GUIStyle addonLockStyle = new GUIStyle();
        addonLockStyle.normal.background = addonLock;
        GUIStyle romStyle = new GUIStyle();
        if (GameOption.addOnType == 0)
        {
            romStyle.normal.background = rom1;
        }
        else
        {
            romStyle.normal.background = rom2;
        }

        // Buttons react only while no option panel, shop or purchase dialog is open.
        bool free = !GameOption.option_open && !GameOption.shop_Open && !buyp && !buyst && !GameOption.itemCheck;

        // The saved progress is the next stage to play: stages up to it are open, stages below it
        // are cleared.
        int progress = stage;
        string starKey = "";
        // levelAdd maps a stage number to its scene index: main stage n loads scene n + 1, add-on
        // stage n loads scene n + 49. starKey prefixes the star keys, giving "5star" or
        // "ad1_5star".
        int levelAdd = 1;
        if (GameOption.addOnType == 1)
        {
            progress = add1st;
            starKey = "ad1_";
            levelAdd = 49;
        }

        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", bgStyle);

        // Two pages of 24 stages, 8 columns and 3 rows each, shifted left by stagebgX screens.
        for (int n = 1; n <= 48; n++)
        {
            // Example: stage 30 gives page 1 and index 5, so column 5 of row 0; with stagebgX at 1
            // its page offset is zero and it sits at lengthX1 + 5 * lengthX2.
            int page = (n - 1) / 24;
            int index = (n - 1) % 24;
            float x = lengthX1 + (index % 8) * lengthX2 + (page - stagebgX) * Screen.width;
            float y = lengthY1 + (index / 8) * lengthY2;
            Rect btnRect = new Rect(x, y, stageBtnSize, stageBtnSizeY);

            if (n <= progress)
            {
                GUIStyle btnStyle = castleStyle;
                int stars = 0;
                if (n < progress)
                {
                    // An unset star key reads as 0 and, like 1, shows the first damage texture; 3
                    // or more show the third.
                    stars = PlayerPrefs.GetInt(starKey + n + "star");
                    if (stars <= 1)
                    {
                        btnStyle = destory1;
                    }
                    else if (stars == 2)
                    {
                        btnStyle = destory2;
                    }
                    else
                    {
                        btnStyle = destory3;
                    }
                }

                // While the pack dialog is open the stage is only drawn, so the dialog gets the tap.
                if (buyp)
                {
                    GUI.Label(btnRect, "", btnStyle);
                }
                else if (GUI.Button(btnRect, "", btnStyle))
                {
                    // GUI.Button returns true even for a blocked tap; this check decides whether
                    // the tap loads the stage.
                    if (free && !stageMove)
                    {
                        // SendMessage asks the GameManager object to run its Select method before
                        // the flags are set and the scene is loaded.
                        GameObject.FindGameObjectWithTag("GameManager").SendMessage("Select");
                        GameOption.sceneChange = true;
                        GameOption.isRePlay = false;
                        Application.LoadLevel(n + levelAdd);
                    }
                }

                if (n < progress)
                {
                    // Three star slots, each 0.3 of the button size, start 0.05 in and span 0.05
                    // to 0.95 of the button; filled stars come first and empty ones after.
                    for (int k = 0; k < 3; k++)
                    {
                        if (k < stars)
                        {
                            GUI.Label(new Rect(x + stageBtnSize * 0.05f + k * stageBtnSize * 0.3f, y, stageBtnSize * 0.3f, stageBtnSize * 0.3f), "", starStyle);
                        }
                        else
                        {
                            GUI.Label(new Rect(x + stageBtnSize * 0.05f + k * stageBtnSize * 0.3f, y, stageBtnSize * 0.3f, stageBtnSize * 0.3f), "", starEStyle);
                        }
                    }
                }
            }
            else
            {
                GUI.Label(btnRect, "", castleStyle);
            }

            float numW = stageBtnSize * 0.25f;
            float numH = stageBtnSize * 0.3f;
            // Digits sit near the bottom of the button, their top 1.2 digit heights above it.
            float numY = y + stageBtnSizeY - numH * 1.2f;
            // Two-digit numbers put the tens digit left of the button centre and the units right
            // of it, so 37 draws 3 then 7. The loop stops at 48, so n / 10 stays within the digit
            // array.
            if (n >= 10)
            {
                GUI.Label(new Rect(x + stageBtnSize / 2 - numW, numY, numW, numH), "", numStyle[n / 10]);
                GUI.Label(new Rect(x + stageBtnSize / 2, numY, numW, numH), "", numStyle[n % 10]);
            }
            else
            {
                GUI.Label(new Rect(x + stageBtnSize / 2 - numW / 2, numY, numW, numH), "", numStyle[n]);
            }
        }

        // Page dots, the current page drawn with dottxt.
        if (stagebgX < 0.5f)
        {
            // Both dots are centred vertically in the bottom button row.
            GUI.Label(new Rect(Screen.width / 2 - dotSize * 1.1f, btnUp + (btnsize - dotSize) / 2, dotSize, dotSize), "", dotStyle);
            GUI.Label(new Rect(Screen.width / 2 + dotSize * 0.1f, btnUp + (btnsize - dotSize) / 2, dotSize, dotSize), "", sdotStyle);
        }
        else
        {
            GUI.Label(new Rect(Screen.width / 2 - dotSize * 1.1f, btnUp + (btnsize - dotSize) / 2, dotSize, dotSize), "", sdotStyle);
            GUI.Label(new Rect(Screen.width / 2 + dotSize * 0.1f, btnUp + (btnsize - dotSize) / 2, dotSize, dotSize), "", dotStyle);
        }

        if (GUI.Button(new Rect(lengthX1, btnUp, btnsize, btnsize), "", returnStyle))
        {
            if (free)
            {
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("Click");
                // This only raises the flag; leaving the screen is up to whatever reads
                // GameOption.isRetrun.
                GameOption.isRetrun = true;
            }
        }
        if (GUI.Button(new Rect(lengthX1 + btnsize * 1.2f, btnUp, btnsize, btnsize), "", itemStyle))
        {
            if (free)
            {
                // Once shop_Open is set, free is false and Update stops dragging, so this screen
                // ignores input until the flag is cleared.
                GameOption.shop_Open = true;
                GameOption.shopStart = true;
            }
        }

        // The add-on set button at the right; rom1 or rom2 beside it tells which set is shown.
        float addX = Screen.width - lengthX1 - btnsize;
        GUI.Label(new Rect(addX - btnsize * 0.6f, btnUp + btnsize / 4, btnsize / 2, btnsize / 2), "", romStyle);
        // A nonzero saved add-on progress counts as owning the set. The button then toggles
        // addOnType, which switches the grid, the scene offset and the star keys on the next OnGUI
        // call.
        if (PlayerPrefs.GetInt("ad1_stage") != 0)
        {
            if (GUI.Button(new Rect(addX, btnUp, btnsize, btnsize), "", addonStyle))
            {
                if (free)
                {
                    GameObject.FindGameObjectWithTag("GameManager").SendMessage("Click");
                    if (GameOption.addOnType == 0)
                    {
                        GameOption.addOnType = 1;
                    }
                    else
                    {
                        GameOption.addOnType = 0;
                    }
                }
            }
        }
        else
        {
            if (GUI.Button(new Rect(addX, btnUp, btnsize, btnsize), "", addonLockStyle))
            {
                // The dialog opens only when the GameManager's VelneDex component has packclose
                // false.
                if (free && !GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().packclose)
                {
                    buyp = true;
                }
            }
        }

        // The pack dialog: packbuyw is its frame, packTxt its text and packbuy its price.
        if (buyp)
        {
            GUIStyle frameStyle = new GUIStyle();
            frameStyle.normal.background = packbuyw;
            GUIStyle packStyle = new GUIStyle();
            packStyle.normal.background = packTxt;
            GUIStyle priceStyle = new GUIStyle();
            priceStyle.normal.background = packbuy;
            GUIStyle yesStyle = new GUIStyle();
            yesStyle.normal.background = pyes;
            yesStyle.active.background = pyesc;
            GUIStyle noStyle = new GUIStyle();
            noStyle.normal.background = pno;
            noStyle.active.background = pnoc;

            // The dialog is 3/5 of the width and 2/3 of the height, offset by 1/5 and 1/6, so it
            // is centred; rects inside the group are relative to its corner.
            float w = Screen.width / 5 * 3;
            float h = Screen.height / 3 * 2;
            GUI.BeginGroup(new Rect(Screen.width / 5, Screen.height / 6, w, h));
            GUI.Label(new Rect(0, 0, w, h), "", frameStyle);
            GUI.Label(new Rect(w / 2 - w * 0.35f, h * 0.08f, w * 0.7f, h * 0.4f), "", packStyle);
            GUI.Label(new Rect(w / 3, h * 0.5f, w / 3, h / 5), "", priceStyle);
            // Yes and No sit side by side, each a fifth of w wide, with a gap of 0.2 of that width
            // centred on the middle.
            if (GUI.Button(new Rect(w / 2 - w / 5 * 1.1f, h / 4 * 3, w / 5, h / 5), "", yesStyle))
            {
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("Click");
                // Yes only records the request: buyn stays 1 and buyst stays true for other code
                // to act on, and buyst blocks every button here meanwhile.
                buyn = 1;
                SelectMenu.buyst = true;
                buyp = false;
            }
            if (GUI.Button(new Rect(w / 2 + w / 5 * 0.1f, h / 4 * 3, w / 5, h / 5), "", noStyle))
            {
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("Click");
                buyp = false;
            }
            GUI.EndGroup();
        }
    }

    void StageMove()
    {
        // A drag of at least 0.8 world units starts a slide of 0.08 per frame. Going from one page
        // to the other takes 13 frames, the last step overshooting to 1.04 or -0.04 before the
        // clamp.
        if (Mathf.Abs(raydis) >= 0.8f)
        {
            stageMove = true;

            if (raydis > 0 && stagebgX != 1)
            {
                stagebgX += 0.08f;
            }
            if (raydis < 0 && stagebgX != 0)
            {
                stagebgX -= 0.08f;
            }
        }

        // The clamp makes the ends exactly 0 and 1, which the != tests above and the end check
        // below rely on.
        stagebgX = Mathf.Clamp(stagebgX, 0, 1);

        // Reaching either end clears stageMove in the same frame, so stage taps and drags work
        // again.
        if (stagebgX <= 0 || stagebgX >= 1)
        {
            stageMove = false;
        }
    }
}

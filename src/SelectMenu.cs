using UnityEngine;

public partial class SelectMenu : MonoBehaviour {

    public Texture2D stagebg; 
    private float stagebgX;

    int stage = 1;

    Vector3 rayPos;
    Vector3 rayPos2;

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

    float lengthX1, lengthX2;
    float lengthY1, lengthY2;

    float stageBtnSizeY;

    bool stageMove;

    public Texture2D retruntxt;
    public Texture2D retruntxtC;

    public Texture2D itemtxt;
    public Texture2D itemtxtC;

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
    int add1st = 0;

    public Texture2D packbuy;
    public Texture2D packbuyw;

    public Texture2D pyes;
    public Texture2D pyesc;
    public Texture2D pno;
    public Texture2D pnoc;

    bool buyp;
    public static bool buyst = false;
    public static int buyn;
    

    // Use this for initialization
    void Start()
    {
        buyst = false;
        // Integer division: the button size is the screen height divided by 7 and rounded down
        // before it is stored, so it is a whole number of pixels.
        stageBtnSize = Screen.height / 7;

        lengthX1 = (Screen.width / 21);
        lengthX2 = (Screen.width / 8.7f);
        lengthY1 = (Screen.height / 4);
        lengthY2 = (Screen.height / 24) + stageBtnSize;

        stageBtnSizeY = stageBtnSize + stageBtnSize * 0.2f;

        // Page 0 covers played stages below 25 and from 49 to 72; page 1 covers 25 to 48 and 73 to
        // 96. Played stages of 97 or more leave stagebgX at 0.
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
        btnsize = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().OptionButtonSize * Screen.height;

        btnUp = Screen.height - Screen.height / 6;

        dotSize = Screen.width / 30;

        if (PlayerPrefs.GetInt("stage") > stage)
        {
            stage = PlayerPrefs.GetInt("stage");
        }

        // This compares against the main-stage progress, not add1st, so add-on progress stays 0
        // unless it is higher than that.
        if (PlayerPrefs.GetInt("ad1_stage") > stage)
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
            isray = false;
        }

        // Dragging and the page slide run only while no option, shop or purchase dialog is open,
        // so raydis stays frozen while one is open.
        if (!GameOption.option_open&&!GameOption.shop_Open&&!buyp)
        {
            StageMove();
            
            if (Input.GetMouseButton(0) && !stageMove)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // The first hit of a press records the drag start. Later hits measure how far the
                // drag has moved from it along world X.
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
                isray = false;

            }

        }

    }

    void StageMove()
    {
        // A drag of 0.8 world units or more moves the page by 0.08 per frame. At that rate it
        // takes about 13 frames to go from page 0 to page 1.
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

        // The clamp catches any overshoot, and reaching 0 or 1 ends the move so that clicks work
        // again.
        stagebgX = Mathf.Clamp(stagebgX, 0, 1);

        if (stagebgX <= 0 || stagebgX >= 1)
        {
            stageMove = false;
        }
    }
}

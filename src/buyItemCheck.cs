/*
 * Shows a purchase confirmation dialog on Android and routes purchase requests between the game
 * and the Android activity. OnGUI draws the dialog when GameOption.itemCheck or SelectMenu.buyst
 * is set. Confirming calls PopPurchaseDlg, which turns internal item IDs into store names with
 * ItempassA and passes them to the activity's call_IAB. The result comes back as a string to
 * AndroidLog, which maps it to an internal ID through BuyItem and sends a BuyItem message to the
 * camera or the game manager. InitIAP must run before any call on jo, and Start runs it once per
 * process through the static isIAP flag.
 */
using UnityEngine;
using System;
using System.Text;

public class buyItemCheck : MonoBehaviour
{
    private GUIStyle backS = new GUIStyle();
    private GUIStyle yesS = new GUIStyle();
    private GUIStyle noS = new GUIStyle();
    private GUIStyle won = new GUIStyle();
    public Texture2D back;
    public Texture2D yes;
    public Texture2D yesd;
    public Texture2D no;
    public Texture2D nod;
    public Texture2D w1000;
    public Texture2D w2000;
    /// <summary>
    /// Static, so the activity lookup in Start happens only for the first instance.
    /// </summary>
    public static bool isIAP;
    /// <summary>
    /// Integer division comes before the multiply: a 1282-pixel width gives 1282 / 5 = 256, and 256
    /// times 3 = 768.
    /// </summary>
    float x = Screen.width / 5 * 3;
    float y = Screen.height / 3 * 2;

    /// <summary>
    /// Holds the Unity player's current Android activity once InitIAP has run; every Java call here
    /// goes through it.
    /// </summary>
    public static AndroidJavaObject jo = null;


    void Start()
    {

        if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().platform == Platform.Android)
        {
            backS.normal.background = back;
            yesS.normal.background = yes;
            yesS.active.background = yesd;
            noS.normal.background = no;
            noS.active.background = nod;

            if (!isIAP)
            {
                InitIAP();
                isIAP = true;
            }
        }
    }
    /// <summary>
    /// Like FreeCharges, calls a named Java method on jo, which InitIAP must already have set.
    /// </summary>
    void Kakao()
    {
        jo.Call("goKaKaoLinkAd");
    }
    void FreeCharges()
    {
        jo.Call("call_TNK");
    }
    void InitIAP()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    /// <summary>
    /// Paid IDs go to the store only on Android; elsewhere the request is dropped. A heart request
    /// is ignored when heartsys is on, and a barrier goes to the store until PlayerPrefs barbuy
    /// reads ok. Every other ID is granted at once by sending BuyItem with an empty string.
    /// </summary>
    public void PopPurchaseDlg(String itemID)
    {
        if (itemID == "st1" || itemID == "t2" || itemID == "t3" || itemID == "t4" || itemID == "t5" || itemID == "t6" || itemID == "set200" || itemID == "set500")
        {
            if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().platform == Platform.Android)
            {
                itemID = ItempassA(itemID);
                jo.Call("call_IAB", itemID);
            }
        }
        else
        {
            if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().heartsys && itemID == "heart")
            {
                return;
            }
            if (itemID == "barrier" && PlayerPrefs.GetString("barbuy") != "ok")
            {
                if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().platform == Platform.Android)
                {
                    itemID = ItempassA(itemID);
                    jo.Call("call_IAB", itemID);
                }
            }
            else
            {

                GameObject.FindWithTag("GameManager").SendMessage("BuyItem", string.Empty);
            }
        }
    }



    /// <summary>
    /// Maps internal IDs to store product names, returning any unlisted ID unchanged; BuyItem
    /// performs the reverse mapping.
    /// </summary>
    string ItempassA(String n)
    {
        switch (n)
        {
            case "t2":
                n = "buckshot";
                break;
            case "t3":
                n = "Ironshot";
                break;
            case "t4":
                n = "Bomb";
                break;
            case "t5":
                n = "Boomerang";
                break;
            case "t6":
                n = "Kite";
                break;
            case "barrier":
                n = "barrier";
                break;
            case "set200":
                n = "Itemset1";
                break;
            case "set500":
                n = "Itemset2";
                break;
            case "st1":
                n = "Stage package";
                break;
        }
        return n;
    }

    /// <summary>
    /// Maps the same IDs to a second set of product names; unlisted IDs pass through unchanged.
    /// </summary>
    string ItempassG(String n)
    {

        switch (n)
        {
            case "t2":
                n = "shootsam_02";
                break;
            case "t3":
                n = "shootsam_03";
                break;
            case "t4":
                n = "shootsam_04";
                break;
            case "t5":
                n = "shootsam_05";
                break;
            case "t6":
                n = "shootsam_06";
                break;
            case "barrier":
                n = "shootsam_01";
                break;
            case "set200":
                n = "shootsam_07";
                break;
            case "set500":
                n = "shootsam_08";
                break;
            case "st1":
                n = "shootsam_09";
                break;
        }
        return n;
    }

    /// <summary>
    /// Receives the purchased product name. The stage package maps to 1 and is sent to the main
    /// camera; every other result goes to the game manager.
    /// </summary>
    void AndroidLog(String newAndroidLog)
    {
        newAndroidLog = BuyItem(newAndroidLog);
        if (newAndroidLog == "1")
        {
            GameObject.FindWithTag("MainCamera").SendMessage("BuyItem", newAndroidLog);
        }
        else
        {
            GameObject.FindWithTag("GameManager").SendMessage("BuyItem", newAndroidLog);
        }
    }

    /// <summary>
    /// The inverse of ItempassA, except that Stage package becomes 1 rather than st1; unknown names
    /// pass through.
    /// </summary>
    String BuyItem(String n)
    {
        switch (n)
        {
            case "buckshot":
                n = "t2";
                break;
            case "Ironshot":
                n = "t3";
                break;
            case "Bomb":
                n = "t4";
                break;
            case "Boomerang":
                n = "t5";
                break;
            case "Kite":
                n = "t6";
                break;
            case "barrier":
                n = "barrier";
                break;
            case "Itemset1":
                n = "set200";
                break;
            case "Itemset2":
                n = "set500";
                break;
            case "Stage package":
                n = "1";
                break;
        }

        return n;
    }

    void OnGUI()
    {
        if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().platform == Platform.Android)
        {
            // A lower depth draws this GUI above controls that have a higher depth.
            GUI.depth = -2;

            // All dialog rectangles are relative to this group, which starts a fifth of the way
            // across and a sixth of the way down the screen.
            GUI.BeginGroup(new Rect(Screen.width / 5, Screen.height / 6, x, y));

            if (GameOption.itemCheck)
            {
                // Only these IDs get a confirmation dialog. Any other ID goes to PopPurchaseDlg at
                // once and the flag is cleared.
                if (GameOption.ShopingItem == "st1" || GameOption.ShopingItem == "t2" || GameOption.ShopingItem == "t3" || GameOption.ShopingItem == "t4" || GameOption.ShopingItem == "t5" || GameOption.ShopingItem == "t6" || GameOption.ShopingItem == "set200" || GameOption.ShopingItem == "set500" || GameOption.ShopingItem == "barrier")
                {
                    if (GameOption.ShopingItem == "set500")
                    {
                        // set500 shows the w2000 price texture, and the other items show w1000.
                        won.normal.background = w2000;
                    }
                    else
                    {

                        won.normal.background = w1000;
                    }
                    GUI.Label(new Rect(0, 0, x, y), string.Empty, backS);
                    GUI.Label(new Rect(x / 3 * .9f, y / 5 * 1.65f, x / 3, y / 5), string.Empty, won);


                    // Yes and No each take a fifth of the group width and sit 0.1 * x / 5 to
                    // either side of the centre. With x = 768, Yes starts at 215.04 and No at
                    // 399.36.
                    if (GUI.Button(new Rect(x / 2 - x / 5 * 1.1f, y / 4 * 3, x / 5, y / 5), string.Empty, yesS))
                    {
                        GameObject.FindWithTag("GameManager").SendMessage("Click");
                        PopPurchaseDlg(GameOption.ShopingItem);
                        GameOption.itemCheck = false;

                    }
                    if (GUI.Button(new Rect(x / 2 + x / 5 * 0.1f, y / 4 * 3, x / 5, y / 5), string.Empty, noS))
                    {
                        GameObject.FindWithTag("GameManager").SendMessage("Click");
                        GameOption.ShopingItem = string.Empty;
                        GameOption.itemCheck = false;
                    }

                }
                else
                {

                    PopPurchaseDlg(GameOption.ShopingItem);
                    GameOption.itemCheck = false;
                }

            }
            if (SelectMenu.buyst)
            {
                won.normal.background = w1000;
                GUI.Label(new Rect(0, 0, x, y), string.Empty, backS);
                GUI.Label(new Rect(x / 3 * .9f, y / 5 * 1.65f, x / 3, y / 5), string.Empty, won);


                if (GUI.Button(new Rect(x / 2 - x / 5 * 1.1f, y / 4 * 3, x / 5, y / 5), string.Empty, yesS))
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    // Builds the stage ID from SelectMenu.buyn, so buyn 1 gives st1, which
                    // PopPurchaseDlg sends to the store as Stage package.
                    PopPurchaseDlg("st"+SelectMenu.buyn.ToString());
                    SelectMenu.buyst = false;
                }
                if (GUI.Button(new Rect(x / 2 + x / 5 * 0.1f, y / 4 * 3, x / 5, y / 5), string.Empty, noS))
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    SelectMenu.buyst = false;
                }
            }

            GUI.EndGroup();
        }
    }
}

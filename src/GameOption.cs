/*
 * Draws this game's whole IMGUI overlay and runs the fixed-step logic behind it: the option button
 * and its sliding submenu, the tutorial pages, the item shop, the bottom bar of weapon and item
 * slots, and the end-of-stage buttons. OnGUI rebuilds every style on each GUI event and turns
 * clicks into changes of public static flags. FixedUpdate consumes those flags (sceneChange,
 * shopStart, isRetrun), advances the animation counters, switches weapons when a slot runs dry,
 * and decides win or loss. Purchases go through BuyItem. It stores each of six item slots in
 * PlayerPrefs, the item type under "iBtn0".."iBtn5" and its count under "iBtnN0".."iBtnN5".
 */
using System.Collections;
using UnityEngine;

public class GameOption : MonoBehaviour
{
    /// <summary>
    /// Gate for the Android back key on the first scene. Escape clears it for two seconds, so
    /// repeated presses in that window are ignored.
    /// </summary>
    private bool isEscape = true;
    /// <summary>
    /// Countdown in seconds. FixedUpdate subtracts deltaTime and sends "War" when it drops below
    /// zero, then refills it from CharacterAniTime.
    /// </summary>
    private float aniTime;
    public float BombMaxRange = 1f; //폭탄의 맥시멈 페인
    /// <summary>
    /// Seconds between "War" messages during a stage. At the default 7 and a 0.02 s fixed step,
    /// that is about 350 physics steps per message.
    /// </summary>
    public float CharacterAniTime = 7f;
    
    //폰트, UI 이미지
    public Texture2D font_000;
    /// <summary>
    /// Start of the paired label textures. OnGUI picks the three textures ending in w when
    /// VelneDex.notKor is false, and font_000/font_099/font_199 otherwise, for the s_0, s_1 and s_2
    /// price styles.
    /// </summary>
    public Texture2D font_0w;
    public Texture2D font_099;
    public Texture2D font_1w;
    public Texture2D font_199;
    public Texture2D font_2w;
    public Texture2D font_Barrier;
    public Texture2D font_Buck;
    public Texture2D font_Iron;
    public Texture2D font_Bomb;
    public Texture2D font_Boo;
    public Texture2D font_Kite;
    public Texture2D font_Set;
    public Texture2D font_Heart;
    public Texture2D font_Empty;


    /// <summary>
    /// Small separator glyph drawn between the digit textures on the two set cards of the shop.
    /// </summary>
    public Texture2D fx;
    /// <summary>
    /// Digit textures. OnGUI wraps p0, p1, p2 and p5 in styles and places them on the shop cards.
    /// </summary>
    public Texture2D p1;
    public Texture2D p2;
    public Texture2D p3;
    public Texture2D p4;
    public Texture2D p5;
    public Texture2D p6;
    public Texture2D p7;
    public Texture2D p8;
    public Texture2D p9;
    public Texture2D p0;
    public Texture2D s1;
    public Texture2D s2;
    public Texture2D s3;
    public Texture2D s4;
    public Texture2D s5;
    public Texture2D s6;
    public Texture2D s7;
    public Texture2D s8;
    public Texture2D s9;
    public Texture2D s0;
    public Texture2D sc;
    public Texture2D hsc;
    /// <summary>
    /// Style of the extra button under the exit button in the first scene's option menu. Its look
    /// comes entirely from the Inspector.
    /// </summary>
    public GUIStyle gs_comic = new GUIStyle();

    /// <summary>
    /// Fraction of the screen height. Start turns it into the pixel size opBtnSize, e.g. 0.1 on a
    /// 1080-pixel-high screen gives 108 px.
    /// </summary>
    public float OptionButtonSize = .1f;
    private float opBtnSize;
    /// <summary>
    /// Pixel x of the option button, set in Start as OptionButtonPosX times Screen.width. It is
    /// static, so other scripts can read where the button sits.
    /// </summary>
    public static float opBtnPosX;
    public float OptionButtonPosX;
    public float OptionButtonPosY;
    /// <summary>
    /// Pixel y of the option button. The replay button, the stage submenu and the shop buy button
    /// are all placed by multiples of this value.
    /// </summary>
    public static float opBtnPosY = 0;

    public Texture2D ui_setup_btn_reset;
    public Texture2D ui_setup_btn_resetC;
    public Texture2D ui_setup_btn_sound;
    public Texture2D ui_setup_btn_soundC;
    public Texture2D ui_setup_btn_stage;
    public Texture2D ui_setup_btn_stageC;
    public Texture2D ui_setup_btn_tuto;
    public Texture2D ui_setup_btn_tutoC;
    public Texture2D ui_setup_btn_next;
    public Texture2D ui_setup_btn_nextC;
    /// <summary>
    /// Seconds left before a cleared stage counts as won. It only ticks while no enemies remain and
    /// no "ball" object exists, and SceneChange resets it to 1.
    /// </summary>
    private float winc = 1f;
    public Texture2D ui_panel_sound;
    public Texture2D ui_panel_soundC;
    public Texture2D ui_setup_button;

    public Texture2D ui_btn_soundX;

    public Texture2D sc_test01;
    public Texture2D sc_test02;
    public Texture2D sc_test03;
    public Texture2D sc_test04;
    public Texture2D sc_test05;
    public Texture2D sc_test06;
    public Texture2D sc_test07;

    public Texture2D citem;
    public Texture2D barrier;

    /// <summary>
    /// While true, shop cards ignore clicks. It is set by the Android buy path when notKor is
    /// false, and cleared in Start and on every GUI pass with the shop closed.
    /// </summary>
    public static bool itemCheck;
    /// <summary>
    /// One-step pulse. It is set when aniTime runs out and cleared on the next FixedUpdate, which
    /// also refills the timer.
    /// </summary>
    public static bool aniOn;
    /// <summary>
    /// Set to true when a stage scene loads. While true, the three stage-weapon slots, the option
    /// button, the top replay button and tutorial paging ignore input.
    /// </summary>
    public static bool isStart;
    /// <summary>
    /// Current slide distance of the option submenu. It grows at 400 px/s up to opBtnPosY + 1.1 *
    /// opBtnSize and shrinks back to 0 when the menu closes.
    /// </summary>
    private float option_MsoundY;
    /// <summary>
    /// Extra vertical bounce offset that OpMSAni adds to each submenu button after the slide-out
    /// finishes. It is at most 0 and at least about -0.1 * opBtnSize.
    /// </summary>
    private float option_MsoundYB;
    /// <summary>
    /// Phase of the bounce in OpMSAni, from 0 to 3. It is reset to 0 only when the menu has fully
    /// closed or the tutorial button is pressed.
    /// </summary>
    private int opMSC;
    /// <summary>
    /// Degrees by which the option button is drawn rotated while the submenu slides. It grows at
    /// 300 degrees per second and snaps back to 0 when the slide ends.
    /// </summary>
    private float button_rote;
    /// <summary>
    /// True while the submenu is logically open. Closing it only clears this flag; FixedUpdate then
    /// slides the buttons back.
    /// </summary>
    public static bool option_open = false;
    /// <summary>
    /// True while a slide in either direction is running. It keeps the submenu drawn during the
    /// slide back and stops the option button from toggling mid-animation.
    /// </summary>
    private bool option_opening;

    //shop
    public Texture2D ui_btn_slot;
    public Texture2D ui_shop_slot;
    public Texture2D ui_shop_slot2;
    public Texture2D ui_shop_slot2C;
    public Texture2D ui_shop_back;
    /// <summary>
    /// When true, OnGUI covers the screen with tutorial page tn and sets Time.timeScale to 0, which
    /// also stops FixedUpdate until the page is closed.
    /// </summary>
    public static bool tutorial;

    /// <summary>
    /// Whether the shop panel is shown. Opening it also shows the bottom bar even on menu scenes,
    /// and every slot click is ignored while it is open.
    /// </summary>
    public static bool shop_Open;
    /// <summary>
    /// Width of one bottom-bar slot, Screen.width * 0.1, so the ten slots (three weapons, the shop
    /// button, six items) fill the width exactly. On a 1920-pixel screen it is 192 px.
    /// </summary>
    private float uiBt;
    /// <summary>
    /// Pixel height from UIButtonSize times Screen.height. It is used only to derive buyBtnY.
    /// </summary>
    private float uiBtSize;
    /// <summary>
    /// Icon size on shop cards, uiBt / 3.5 * 2. With uiBt = 192 it is about 109.7 px.
    /// </summary>
    private float uiImSize;
    /// <summary>
    /// Margin around the shop panel and around a selected card, uiBt * UIButtonSide. With defaults
    /// on a 1920-pixel screen it is 19.2 px.
    /// </summary>
    private float uiBtSide;
    public float UIButtonSize = 0.2f;
    public float UIButtonSide = 0.1f;
    /// <summary>
    /// Pop animation of the bottom-bar selection frame. Setting it to 1 enlarges the frame, and
    /// FixedUpdate decays it by 2 per second, so it settles back in about half a second.
    /// </summary>
    private float uiBtAni;
    /// <summary>
    /// Same pop animation for the highlight around the chosen shop card, decayed the same way in
    /// FixedUpdate.
    /// </summary>
    private float uiItemAni;
    /// <summary>
    /// Mute flag toggled by both sound buttons. When set, OnGUI draws the crossed-out texture over
    /// the sound button.
    /// </summary>
    public static bool soundOff;
    /// <summary>
    /// Build index minus one of the last stage loaded. SceneChange compares it with the next stage
    /// to count replays and to decide needitem on the Select scene.
    /// </summary>
    public static float playedStage = 0;
    /// <summary>
    /// True on the MainMenu and Select scenes, false on stage scenes. It chooses between the menu
    /// option column and the in-stage buttons, and hides the bottom bar unless the shop is open.
    /// </summary>
    public static bool isMain = true;
    /// <summary>
    /// Set just before each LoadLevel call. The next FixedUpdate calls SceneChange, which resets
    /// per-stage state and clears it.
    /// </summary>
    public static bool sceneChange = false;
    /// <summary>
    /// When set, the next FixedUpdate loads "MainMenu" and clears it again. Start also clears it.
    /// </summary>
    public static bool isRetrun = false;
    /// <summary>
    /// True when the current stage was entered through a replay button. SceneChange then skips the
    /// automatic tutorial.
    /// </summary>
    public static bool isRePlay = false;
    /// <summary>
    /// Counts back-to-back loads of the same stage and resets to 0 when a different stage loads.
    /// The Select branch of SceneChange reads the PlayerPrefs key "repc", not this field.
    /// </summary>
    private int repc = 0;
    public Texture2D exit;
    public Texture2D btnBar;
    public GameObject selectBox;
    private GameObject objSelect;
    public static bool isbtnBoxClose = false;
    /// <summary>
    /// One-shot request from other scripts. The next FixedUpdate sends "Shop" to this object and
    /// clears the flag.
    /// </summary>
    public static bool shopStart = false;
    /// <summary>
    /// Selected slot: "b1".."b3" for the stage weapons, "i1".."i6" for the item slots, "" for none.
    /// OnGUI draws the selection frame on the matching slot.
    /// </summary>
    public static string useBtn = "";
    /// <summary>
    /// Chooses which of the ui_B1/ui_B2 styles gets the dottxt texture: 0 gives it to ui_B1, 1 to
    /// ui_B2, and any other value gives both sdottxt. itemBoxM does the same for ui_B3/ui_B4.
    /// </summary>
    private float btnBoxM;
    private float itemBoxM;
    private Vector3 rayPos1;
    private Vector3 rayPos2;
    public LayerMask layer1;
    public LayerMask layer2;
    /// <summary>
    /// Key of the shop card picked last ("barrier", "t2".."t6", "set200", "set500", "heart",
    /// "i4".."i6"). "" means nothing is picked, and the buy button then does nothing.
    /// </summary>
    public static string ShopingItem = "";

    /// <summary>
    /// Gap between shop cards, itembtnSize / 3.6. On a 1920-pixel screen the cards are 240 px and
    /// the gaps about 66.7 px, so six cards and seven gaps take about 1906.7 px of the width.
    /// </summary>
    private float itembtnSide;
    /// <summary>
    /// Set when a purchase found an existing slot of the same type. BuyItem and FreeChargeItem
    /// check it to decide whether to look for an empty slot instead.
    /// </summary>
    private bool buy = false;
    public Texture2D dottxt;
    public Texture2D sdottxt;
    public GUIStyle fontstyleWhite14;
    private float itembtnSize;
    /// <summary>
    /// Height of the shop buy button, half of uiBtSize.
    /// </summary>
    private float buyBtnY;
    public Texture2D restore;
    public Texture2D buyTxt;
    public Texture2D buyTxtC;
    public Texture2D itemBack;
    public Texture2D ui_Select;
    public Texture2D ui_itemSelect;

    public Texture2D icon_ball;
    public Texture2D icon_buck;
    public Texture2D icon_iron;
    public Texture2D icon_bomb;
    public Texture2D icon_bume;
    public Texture2D icon_kite;
    public Texture2D icon_set;
    public Texture2D icon_heart;

    /// <summary>
    /// Projectile type currently selected ("t1".."t6" or ""). Set together with ThrowStone.setBall
    /// whenever the selection changes; "" takes part in the loss check.
    /// </summary>
    public static string WeaponStyle;

    /// <summary>
    /// Types of the three stage-weapon slots, copied from GameMain when a stage loads. "" marks a
    /// slot that is empty or used up.
    /// </summary>
    public static string[] bBtn = new string[3] { "", "", "" };
    /// <summary>
    /// Remaining shots for each bBtn slot. When the selected slot reaches 0 or below, FixedUpdate
    /// moves the selection to the next slot.
    /// </summary>
    public static int[] bBtnN = new int[3] { 0, 0, 0 };
    public static int addOnType = 0;
    /// <summary>
    /// Set on the Select scene when playedStage is above that scene's build index minus one and the
    /// PlayerPrefs value "repc" is below 2. It is never cleared here.
    /// </summary>
    public static bool needitem = false;

    public Texture2D needi;
    public Texture2D needi2;
    public Texture2D yes;
    public Texture2D yesc;
    public Texture2D no;
    public Texture2D noc;

    /// <summary>
    /// Tutorial page being shown, 1 to 7. 0 means none has been chosen yet, so the first tutorial
    /// frame derives it from the build index.
    /// </summary>
    int tn = 0;
    /// <summary>
    /// The object tagged "User", found when a stage loads. The slot buttons read its
    /// ThrowStone.fireKeydown to block switching during a throw.
    /// </summary>
    private GameObject user;

    /// <summary>
    /// Coroutine for the back key. It clears the gate, asks buyItemCheck.jo to handle
    /// onBackPressed, and reopens the gate after two seconds of scaled time.
    /// </summary>
    IEnumerator Escape()
    {
        isEscape = false;
        buyItemCheck.jo.Call("onBackPressed");
        yield return new WaitForSeconds(2);
        isEscape = true;
    }

    /// <summary>
    /// Grants the named item through the normal purchase path, then stores 1 under the PlayerPrefs
    /// key "review".
    /// </summary>
    public void Review(string itemName)
    {
        BuyItem(itemName);
        PlayerPrefs.SetInt("review", 1);
    }
    /// <summary>
    /// Converts the Inspector fractions into pixel sizes once. A screen resize after this point is
    /// not picked up. On a 1920x1080 screen with defaults, opBtnSize is 108, uiBt 192 and uiBtSize
    /// 216.
    /// </summary>
    void Start()
    {
        isRetrun = false;
        opBtnSize = OptionButtonSize * Screen.height;
        opBtnPosX = OptionButtonPosX*Screen.width;
        opBtnPosY = OptionButtonPosY * Screen.height;
        option_MsoundY = 0;
        option_MsoundYB = 0;
        tutorial = false;
        // uiBt depends on the width, while uiBtSize depends on the height, so the two scale
        // differently on other aspect ratios.
        uiBt = Screen.width * 0.1f;
        uiBtSize = Screen.height * UIButtonSize;
        uiImSize = uiBt / 3.5f * 2f;
        uiBtSide = uiBt * UIButtonSide;
        uiBtAni = 0;
        uiItemAni = 0;

        // Screen.width and 8 are both ints, so this is integer division before the float store: a
        // 1925-pixel width gives 240, not 240.625.
        itembtnSize = Screen.width / 8;
        itembtnSide = itembtnSize / 3.6f;
        // With uiBtSize = 216 the buy button is 108 px tall.
        buyBtnY = uiBtSize / 2f;
        itemCheck = false;
    }

    /// <summary>
    /// Resets the state of the scene that has just loaded. FixedUpdate calls it while sceneChange
    /// is set, and it clears that flag at the end. It branches on the loaded scene's name: the menu
    /// scenes only set isMain, and any other scene is treated as a stage.
    /// </summary>
    void SceneChange()
    {
        isStart = false;
        GameMain.lose = false;
        GameMain.win = false;
        // Restarts the "War" countdown, so a new stage begins with the full CharacterAniTime.
        aniTime = CharacterAniTime;
        aniOn = false;
        switch (Application.loadedLevelName)
        {
            case "MainMenu":
                isMain = true;
                break;
            case "Select":
                // Build index minus one is used as the stage number here, matching how playedStage
                // is stored in the default branch.
                if (playedStage > Application.loadedLevel - 1 && PlayerPrefs.GetInt("repc") < 2)
                {
                    needitem = true;
                }
                isMain = true;
                break;
            default:
                isMain = false;
                // Stage scenes must contain an object tagged "User", because the slot buttons in
                // OnGUI dereference it.
                user = GameObject.FindGameObjectWithTag("User");
                bBtn[0] = GameMain.bWaepon1;
                bBtn[1] = GameMain.bWaepon2;
                bBtn[2] = GameMain.bWaepon3;
                bBtnN[0] = GameMain.bWaepon1Num;
                bBtnN[1] = GameMain.bWaepon2Num;
                bBtnN[2] = GameMain.bWaepon3Num;

                // A new stage starts with the first weapon slot selected.
                useBtn = "b1";
                WeaponStyle = bBtn[0];
                isStart = true;
                tn = 0;
                winc = 1;
                // The automatic tutorial only appears on build indices up to 8, and not after a
                // replay. tn was zeroed above, so OnGUI picks the page from the level.
                if (Application.loadedLevel <= 8 && !isMain && !isRePlay)
                {
                    tutorial = true;
                }

                // Loading stage 5 (build index 6) right after stage 5 increments repc. Loading any
                // other stage resets it to 0.
                if (playedStage == Application.loadedLevel - 1)
                {
                    repc++;
                }
                else
                {
                    repc = 0;
                }

                playedStage = Application.loadedLevel - 1;
                break;
        }
        // Asks this object's GameBGM to switch its track for the new scene.
        gameObject.GetComponent<GameBGM>().bgmchange = true;
        sceneChange = false;
    }
    
    /// <summary>
    /// IMGUI pass, run for every GUI event. It rebuilds all styles, then draws in a fixed order:
    /// the top buttons when the shop is closed, the tutorial overlay, the shop panel, the bottom
    /// bar, and finally the option submenu and the rotating option button. Buttons only change
    /// flags, Time.timeScale or the scene; timed work happens in FixedUpdate.
    /// </summary>
    void OnGUI()
    {

        // While the logo flag is set, nothing is drawn and no input is handled.
        if (RentanixLogo.isLogo)
        {
            return;
        }
        GUI.depth = 0;
        //폰트 변환
        GUIStyle s_0 = new GUIStyle();
        GUIStyle s_1 = new GUIStyle();
        GUIStyle s_2 = new GUIStyle();
        // The language flag on the GameManager's VelneDex picks which texture set labels the shop
        // prices.
        if (!GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().notKor)
        {
            s_0.normal.background = font_0w;
            s_1.normal.background = font_1w;
            s_2.normal.background = font_2w;

        }
        else
        {
            s_0.normal.background = font_000;
            s_1.normal.background = font_099;
            s_2.normal.background = font_199;
        }

        // Name labels for the shop cards, one per item. sap shows the empty-slot texture.
        GUIStyle sh = new GUIStyle();
        sh.normal.background = font_Barrier;
        GUIStyle sb = new GUIStyle();
        sb.normal.background = font_Buck;
        GUIStyle si = new GUIStyle();
        si.normal.background = font_Iron;
        GUIStyle sm = new GUIStyle();
        sm.normal.background = font_Bomb;
        GUIStyle sbu = new GUIStyle();
        sbu.normal.background = font_Boo;
        GUIStyle sk = new GUIStyle();
        sk.normal.background = font_Kite;
        GUIStyle se = new GUIStyle();
        se.normal.background = font_Set;
        GUIStyle sa = new GUIStyle();
        sa.normal.background = font_Heart;
        GUIStyle sap = new GUIStyle();
        sap.normal.background = font_Empty;

        // Digit styles for the shop card prices; sf holds the separator glyph.
        GUIStyle sd2 = new GUIStyle();
        GUIStyle sd0 = new GUIStyle();
        GUIStyle sd1 = new GUIStyle();
        GUIStyle sd5 = new GUIStyle();
        sd1.normal.background = p1;
        sd0.normal.background = p0;
        sd2.normal.background = p2;
        sd5.normal.background = p5;

        GUIStyle sf = new GUIStyle();
        sf.normal.background = fx;

        //option_Button
        GUIStyle optionResetBtn = new GUIStyle();
        // The option buttons carry two textures, a normal one and a pressed one shown while the
        // button is held down.
        optionResetBtn.normal.background = ui_setup_btn_reset;
        optionResetBtn.active.background = ui_setup_btn_resetC;
        GUIStyle optionSoundBtn = new GUIStyle();
        optionSoundBtn.normal.background = ui_setup_btn_sound;
        optionSoundBtn.active.background = ui_setup_btn_soundC;
        GUIStyle optionStageBtn = new GUIStyle();
        optionStageBtn.normal.background = ui_setup_btn_stage;
        optionStageBtn.active.background = ui_setup_btn_stageC;
        GUIStyle optionNextBtn = new GUIStyle();
        optionNextBtn.normal.background = ui_setup_btn_next;
        optionNextBtn.active.background = ui_setup_btn_nextC;
        GUIStyle optionTutorialBtn = new GUIStyle();
        optionTutorialBtn.normal.background = ui_setup_btn_tuto;
        optionTutorialBtn.active.background = ui_setup_btn_tutoC;
        GUIStyle optionBtn = new GUIStyle();
        optionBtn.normal.background = ui_setup_button;
        GUIStyle panelSoundBtn = new GUIStyle();
        panelSoundBtn.normal.background = ui_panel_sound;
        panelSoundBtn.active.background = ui_panel_soundC;
        GUIStyle soundx = new GUIStyle();
        // A null background draws nothing, so the X only appears over the sound button while
        // muted.
        if (soundOff)
        {
            soundx.normal.background = ui_btn_soundX;
        }
        else
        {
            soundx.normal.background = null;
        }

        // Each slot icon maps a type code to an icon: "t1" ball, "t2" buck, "t3" iron, "t4" bomb,
        // "t5" bume, "t6" kite. Any other value, including "", leaves the slot without an icon.
        GUIStyle ui_btn_slot_b = new GUIStyle();
        ui_btn_slot_b.normal.background = ui_btn_slot;
        GUIStyle ui_btn_slot_i1 = new GUIStyle();
        switch (bBtn[0])
        {
            case "t1":
                ui_btn_slot_i1.normal.background = icon_ball;
                break;
            case "t2":
                ui_btn_slot_i1.normal.background = icon_buck;
                break;
            case "t3":
                ui_btn_slot_i1.normal.background = icon_iron;
                break;
            case "t4":
                ui_btn_slot_i1.normal.background = icon_bomb;
                break;
            case "t5":
                ui_btn_slot_i1.normal.background = icon_bume;
                break;
            case "t6":
                ui_btn_slot_i1.normal.background = icon_kite;
                break;
            default:
                ui_btn_slot_i1.normal.background = null;
                break;
        }
        GUIStyle ui_btn_slot_i2 = new GUIStyle();
        switch (bBtn[1])
        {
            case "t1":
                ui_btn_slot_i2.normal.background = icon_ball;
                break;
            case "t2":
                ui_btn_slot_i2.normal.background = icon_buck;
                break;
            case "t3":
                ui_btn_slot_i2.normal.background = icon_iron;
                break;
            case "t4":
                ui_btn_slot_i2.normal.background = icon_bomb;
                break;
            case "t5":
                ui_btn_slot_i2.normal.background = icon_bume;
                break;
            case "t6":
                ui_btn_slot_i2.normal.background = icon_kite;
                break;
            default:
                ui_btn_slot_i2.normal.background = null;
                break;
        }
        GUIStyle ui_btn_slot_i3 = new GUIStyle();
        switch (bBtn[2])
        {
            case "t1":
                ui_btn_slot_i3.normal.background = icon_ball;
                break;
            case "t2":
                ui_btn_slot_i3.normal.background = icon_buck;
                break;
            case "t3":
                ui_btn_slot_i3.normal.background = icon_iron;
                break;
            case "t4":
                ui_btn_slot_i3.normal.background = icon_bomb;
                break;
            case "t5":
                ui_btn_slot_i3.normal.background = icon_bume;
                break;
            case "t6":
                ui_btn_slot_i3.normal.background = icon_kite;
                break;
            default:
                ui_btn_slot_i3.normal.background = null;
                break;
        }
        GUIStyle ui_btn_slot_i4 = new GUIStyle();
        // The six item-slot icons are read from PlayerPrefs on every GUI event, so purchases
        // appear at once without any refresh call.
        switch (PlayerPrefs.GetString("iBtn0"))
        {
            case "t1":
                ui_btn_slot_i4.normal.background = icon_ball;
                break;
            case "t2":
                ui_btn_slot_i4.normal.background = icon_buck;
                break;
            case "t3":
                ui_btn_slot_i4.normal.background = icon_iron;
                break;
            case "t4":
                ui_btn_slot_i4.normal.background = icon_bomb;
                break;
            case "t5":
                ui_btn_slot_i4.normal.background = icon_bume;
                break;
            case "t6":
                ui_btn_slot_i4.normal.background = icon_kite;
                break;
            default:
                ui_btn_slot_i4.normal.background = null;
                break;
        }
        GUIStyle ui_btn_slot_i5 = new GUIStyle();
        switch (PlayerPrefs.GetString("iBtn1"))
        {
            case "t1":
                ui_btn_slot_i5.normal.background = icon_ball;
                break;
            case "t2":
                ui_btn_slot_i5.normal.background = icon_buck;
                break;
            case "t3":
                ui_btn_slot_i5.normal.background = icon_iron;
                break;
            case "t4":
                ui_btn_slot_i5.normal.background = icon_bomb;
                break;
            case "t5":
                ui_btn_slot_i5.normal.background = icon_bume;
                break;
            case "t6":
                ui_btn_slot_i5.normal.background = icon_kite;
                break;
            default:
                ui_btn_slot_i5.normal.background = null;
                break;
        }
        GUIStyle ui_btn_slot_i6 = new GUIStyle();
        switch (PlayerPrefs.GetString("iBtn2"))
        {
            case "t1":
                ui_btn_slot_i6.normal.background = icon_ball;
                break;
            case "t2":
                ui_btn_slot_i6.normal.background = icon_buck;
                break;
            case "t3":
                ui_btn_slot_i6.normal.background = icon_iron;
                break;
            case "t4":
                ui_btn_slot_i6.normal.background = icon_bomb;
                break;
            case "t5":
                ui_btn_slot_i6.normal.background = icon_bume;
                break;
            case "t6":
                ui_btn_slot_i6.normal.background = icon_kite;
                break;
            default:
                ui_btn_slot_i6.normal.background = null;
                break;
        }
        GUIStyle ui_btn_slot_i7 = new GUIStyle();
        switch (PlayerPrefs.GetString("iBtn3"))
        {
            case "t1":
                ui_btn_slot_i7.normal.background = icon_ball;
                break;
            case "t2":
                ui_btn_slot_i7.normal.background = icon_buck;
                break;
            case "t3":
                ui_btn_slot_i7.normal.background = icon_iron;
                break;
            case "t4":
                ui_btn_slot_i7.normal.background = icon_bomb;
                break;
            case "t5":
                ui_btn_slot_i7.normal.background = icon_bume;
                break;
            case "t6":
                ui_btn_slot_i7.normal.background = icon_kite;
                break;
            default:
                ui_btn_slot_i7.normal.background = null;
                break;
        }
        GUIStyle ui_btn_slot_i8 = new GUIStyle();
        switch (PlayerPrefs.GetString("iBtn4"))
        {
            case "t1":
                ui_btn_slot_i8.normal.background = icon_ball;
                break;
            case "t2":
                ui_btn_slot_i8.normal.background = icon_buck;
                break;
            case "t3":
                ui_btn_slot_i8.normal.background = icon_iron;
                break;
            case "t4":
                ui_btn_slot_i8.normal.background = icon_bomb;
                break;
            case "t5":
                ui_btn_slot_i8.normal.background = icon_bume;
                break;
            case "t6":
                ui_btn_slot_i8.normal.background = icon_kite;
                break;
            default:
                ui_btn_slot_i8.normal.background = null;
                break;
        }
        GUIStyle ui_btn_slot_i9 = new GUIStyle();
        switch (PlayerPrefs.GetString("iBtn5"))
        {
            case "t1":
                ui_btn_slot_i9.normal.background = icon_ball;
                break;
            case "t2":
                ui_btn_slot_i9.normal.background = icon_buck;
                break;
            case "t3":
                ui_btn_slot_i9.normal.background = icon_iron;
                break;
            case "t4":
                ui_btn_slot_i9.normal.background = icon_bomb;
                break;
            case "t5":
                ui_btn_slot_i9.normal.background = icon_bume;
                break;
            case "t6":
                ui_btn_slot_i9.normal.background = icon_kite;
                break;
            default:
                ui_btn_slot_i9.normal.background = null;
                break;
        }
        // The shop button uses one texture while the shop is closed, and a different texture with
        // a pressed state while it is open.
        GUIStyle ui_btn_shop = new GUIStyle();
        if (!shop_Open)
        {
            ui_btn_shop.normal.background = ui_shop_slot;
        }
        else if (shop_Open)
        {
            ui_btn_shop.normal.background = ui_shop_slot2;
            ui_btn_shop.active.background = ui_shop_slot2C;
        }

        GUIStyle ui_back = new GUIStyle();
        ui_back.normal.background = ui_shop_back;
        GUIStyle ui_B1 = new GUIStyle();
        GUIStyle ui_B2 = new GUIStyle();
        GUIStyle ui_B3 = new GUIStyle();
        GUIStyle ui_B4 = new GUIStyle();

        // Only the style choice depends on btnBoxM and itemBoxM; ui_B1 to ui_B4 are not drawn.
        if (btnBoxM == 0)
        {
            ui_B1.normal.background = dottxt;
            ui_B2.normal.background = sdottxt;

        }
        else if (btnBoxM == 1)
        {
            ui_B1.normal.background = sdottxt;
            ui_B2.normal.background = dottxt;
        }
        else
        {
            ui_B1.normal.background = sdottxt;
            ui_B2.normal.background = sdottxt;
        }
        if (itemBoxM == 0)
        {
            ui_B3.normal.background = dottxt;
            ui_B4.normal.background = sdottxt;
        }
        else if (itemBoxM == 1)
        {
            ui_B3.normal.background = sdottxt;
            ui_B4.normal.background = dottxt;
        }
        else
        {
            ui_B3.normal.background = sdottxt;
            ui_B4.normal.background = sdottxt;
        }

        GUIStyle ui_itemBack = new GUIStyle();
        ui_itemBack.normal.background = itemBack;
        GUIStyle il1 = new GUIStyle();
        il1.normal.background = barrier;
        GUIStyle ib1 = new GUIStyle();
        ib1.normal.background = icon_buck;
        GUIStyle ii1 = new GUIStyle();
        ii1.normal.background = icon_iron;
        GUIStyle im1 = new GUIStyle();
        im1.normal.background = icon_bomb;
        GUIStyle ibu1 = new GUIStyle();
        ibu1.normal.background = icon_bume;
        GUIStyle ik1 = new GUIStyle();
        ik1.normal.background = icon_kite;
        GUIStyle iset200 = new GUIStyle();
        iset200.normal.background = icon_set;
        GUIStyle iset500 = new GUIStyle();
        iset500.normal.background = icon_set;
        GUIStyle iheart = new GUIStyle();
        // Without the heart system, the heart card shows the empty-slot texture instead of the
        // heart icon.
        if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().heartsys)
        { 
            iheart.normal.background = icon_heart;
        }
        else
        {
            iheart.normal.background = ui_btn_slot;
        }
        GUIStyle iall = new GUIStyle();
        iall.normal.background = ui_btn_slot;
        GUIStyle restore1 = new GUIStyle();
        restore1.normal.background = restore;
        GUIStyle buy1 = new GUIStyle();
        buy1.normal.background = buyTxt;
        buy1.active.background = buyTxtC;
        GUIStyle select1 = new GUIStyle();
        select1.normal.background = ui_Select;
        GUIStyle itemSelect1 = new GUIStyle();
        itemSelect1.normal.background = ui_itemSelect;
        GUIStyle exit1 = new GUIStyle();
        exit1.normal.background = exit;

        GUIStyle btnBar1 = new GUIStyle();
        btnBar1.normal.background = btnBar;


        // ubb has no background, so the buttons that use it are invisible click areas over the
        // icons drawn after them.
        GUIStyle ubb = new GUIStyle();
        GUIStyle sek1 = new GUIStyle();
        GUIStyle sek2 = new GUIStyle();
        GUIStyle sek3 = new GUIStyle();
        GUIStyle sek4 = new GUIStyle();
        GUIStyle sek5 = new GUIStyle();
        GUIStyle sek6 = new GUIStyle();
        GUIStyle sek7 = new GUIStyle();
        sek1.normal.background = sc_test01;
        sek2.normal.background = sc_test02;
        sek3.normal.background = sc_test03;
        sek4.normal.background = sc_test04;
        sek5.normal.background = sc_test05;
        sek6.normal.background = sc_test06;
        sek7.normal.background = sc_test07;
        // Yes/no styles with pressed textures, built each pass.
        GUIStyle syes = new GUIStyle();
        syes.normal.background = yes;
        syes.active.background = yesc;
        GUIStyle sno = new GUIStyle();
        sno.normal.background = no;
        sno.active.background = noc;

        GUI.BeginGroup(new Rect(Screen.width / 2 - Screen.width / 6,
                  Screen.height / 2 - Screen.width / 6, Screen.width / 3, Screen.width / 3));
        GUI.EndGroup();

        // With the shop closed, the card selection and purchase lock are cleared every pass, so
        // the shop always reopens with no card selected.
        if (!shop_Open)
        {
            itemCheck = false;
            ShopingItem = "";
            if (!isMain)
            {
                // Stage-only replay button under the option button at y = 3 * opBtnPosY + 0.9 *
                // opBtnSize. With opBtnPosY = 50 and opBtnSize = 108 that is 247.2 px.
                if (GUI.Button(
                    new Rect(
                        opBtnPosX,
                        opBtnPosY + opBtnPosY + opBtnSize * 0.9f + opBtnPosY,
                        opBtnSize,
                        opBtnSize), "", optionResetBtn))
                {
                    // Replay only works before the stage has started and outside a bonus round. It
                    // closes the menu, unpauses, zeroes the Joystick counters and reloads the
                    // current scene as a replay.
                    if (!isStart && !GameMain.bonuss)
                    {
                        GameObject.FindGameObjectWithTag("GameManager").SendMessage("Select");
                        option_open = false;
                        Time.timeScale = 1;

                        // Flags SceneChange for the next FixedUpdate, since LoadLevel does not
                        // finish within this GUI call.
                        sceneChange = true;
                        Joystick.maxEnemy = 0;
                        Joystick.obsNum = 0;
                        Joystick.disNum = 0;
                        isRePlay = true;
                        Application.LoadLevel(Application.loadedLevelName);
                        Debug.Log("740");
                    }
                }
                // End-of-stage buttons, shown while GameMain.uiAniPlay is set outside a bonus
                // round. They sit in a row at height minus 2.5 * uiBt; with uiBt = 192 on a
                // 1920-pixel screen their x values are 576, 864 and 1152, with 96-px gaps.
                if (GameMain.uiAniPlay && !GameMain.bonuss)
                {
                    // Stage-select button. isRePlay is cleared, so the next stage can show its
                    // tutorial.
                    if (GUI.Button(new Rect(Screen.width / 2 - uiBt * 2, Screen.height - uiBt * 2.5f
                    , uiBt, uiBt), "", optionStageBtn))
                    {
                        GameObject.FindWithTag("GameManager").SendMessage("Click");
                        sceneChange = true;
                        Joystick.maxEnemy = 0;
                        Joystick.obsNum = 0;
                        Joystick.disNum = 0;
                        isRePlay = false;
                        Application.LoadLevel("Select");
                        Debug.Log("754");
                    }

                    if (GUI.Button(new Rect(Screen.width / 2 - uiBt / 2, Screen.height - uiBt * 2.5f
                    , uiBt, uiBt), "", optionResetBtn))
                    {
                        GameObject.FindGameObjectWithTag("GameManager").SendMessage("Select");
                        sceneChange = true;
                        Joystick.maxEnemy = 0;
                        Joystick.obsNum = 0;
                        Joystick.disNum = 0;
                        isRePlay = true;
                        Application.LoadLevel(Application.loadedLevelName);
                        Debug.Log("765");
                    }

                    // The next button only appears after a win and not on build indices 49 and 97.
                    if (GameMain.win && Application.loadedLevel != 49 && Application.loadedLevel != 97)
                    {
                        if (GUI.Button(new Rect(Screen.width / 2 + uiBt
                    , Screen.height - uiBt * 2.5f, uiBt, uiBt), "", optionNextBtn))
                        {
                            GameObject.FindGameObjectWithTag("GameManager").SendMessage("Select");
                            sceneChange = true;
                            Joystick.maxEnemy = 0;
                            Joystick.obsNum = 0;
                            Joystick.disNum = 0;
                            isRePlay = false;
                            // The next stage is the following build index, wrapping to 0 after the
                            // last one. With levelCount 100 and loaded index 99, it loads 0.
                            Application.LoadLevel(Application.levelCount == Application.loadedLevel + 1 ? 0 : Application.loadedLevel + 1);
                            Debug.Log("778");
                        }
                    }


                }

            }
            // Menu scenes get the back-key handling and the vertical option column instead of the
            // in-stage buttons.
            if (isMain)
            {
                // On build index 0 the back key quits straight away when there is no network, and
                // otherwise starts the Escape coroutine if its two-second gate is open.
                if (Input.GetKeyDown(KeyCode.Escape) && Application.loadedLevel == 0 && isEscape)
                {
                    if (Application.internetReachability == NetworkReachability.NotReachable)
                    {
                        Application.Quit();
                    }
                    else {
                        StartCoroutine(Escape());
                    }
                }

                // Group anchored at the option button, one button wide and the full screen high.
                // Child rects add opBtnPosY again on top of the group's own offset.
                GUI.BeginGroup(new Rect(opBtnPosX,
                opBtnPosY, 
                opBtnSize, Screen.height));
                

                // The column stays drawn while option_opening is set, so the buttons are visible
                // sliding back after the menu is closed.
                if (option_open || option_opening)
                {
                    // The sound button slides out by option_MsoundY plus the bounce offset and
                    // toggles the mute flag.
                    if (GUI.Button(new Rect(0,
                    option_MsoundY + opBtnPosY + option_MsoundYB, opBtnSize, opBtnSize), "", panelSoundBtn))
                    {
                        if (soundOff)
                        {
                            soundOff = false;
                        }
                        else
                        {
                            soundOff = true;
                        }
                        GameObject.FindWithTag("GameManager").SendMessage("Click");
                    }

                    // Drawn at the same rect as the sound button so the X covers it while muted.
                    GUI.Label(new Rect(0,
                   option_MsoundY + opBtnPosY + option_MsoundYB, opBtnSize,
                   opBtnSize), "", soundx);
                    // Exit and the extra button only exist on build index 0. They sit at two and
                    // three times the slide distance, so the three buttons fan out evenly.
                    if (Application.loadedLevel == 0)
                    {
                        if (GUI.Button(new Rect(0,
                   option_MsoundY + opBtnPosY + option_MsoundYB + option_MsoundY, opBtnSize, opBtnSize), "", exit1))
                        {
                            // Offline, exit quits at once. Online it hands the back action to
                            // buyItemCheck.jo, without the two-second gate used for the back key.
                            if (Application.internetReachability == NetworkReachability.NotReachable)
                            {
                                Application.Quit();
                            }
                            else {
                                buyItemCheck.jo.Call("onBackPressed");
                            }
                        }
                        if (GUI.Button(new Rect(0,
       option_MsoundY + opBtnPosY + option_MsoundYB + option_MsoundY + option_MsoundY, opBtnSize, opBtnSize), "", gs_comic))
                        {
                            // Opens a fixed web page in the system browser.
                            Application.OpenURL("http://www.comics.example/comic.html");
                        }
                    }

                }

                GUI.EndGroup();
            }

        }

        //튜토리얼 화면.
        if (tutorial)
        {
            // Freezing time also stops FixedUpdate, so every animation and win/lose check waits
            // until the tutorial closes.
            Time.timeScale = 0;
            // The first page comes from the build index: index 2 gives page 1, and index 8 gives
            // page 7.
            if (tn == 0)
            {
                tn = Application.loadedLevel - 1;
            }
            // Any page beyond 7 wraps to 1. Tapping past page 7 therefore loops, and so does
            // opening the tutorial from a stage above build index 8.
            if (tn > 7)
            {
                tn = 1;
            }
            if (tn == 1)
            {
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", sek1);
            }
            else if (tn == 2)
            {
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", sek2);
            }
            else if (tn == 3)
            {
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", sek3);
            }
            else if (tn == 4)
            {
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", sek4);
            }
            else if (tn == 5)
            {
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", sek5);
            }
            else if (tn == 6)
            {
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", sek6);
            }
            else if (tn == 7)
            {
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", sek7);
            }


            // Invisible close button, a square one fifth of the screen height, centered
            // horizontally just below the middle. It unpauses time and hides the overlay.
            if (GUI.Button(new Rect(Screen.width / 2 - Screen.height / 10, Screen.height / 2 + Screen.height / 10,
                Screen.height / 5, Screen.height / 5), "", ubb))
            {
                GameObject.FindWithTag("GameManager").SendMessage("Click");
                tutorial = false;
                Time.timeScale = 1;
            }

            // Full-screen invisible button that turns the page. The click is registered even while
            // isStart is set, but the page only advances once it is false.
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", ubb) && !isStart)
            {
                tn++;

            }
        }

        //UI
        if (shop_Open)
        {
            // Shop layout: a full-screen backdrop, then a group lowered by a sixth of the screen
            // height. Inside it are two rows of six cards; card k of a row starts at x =
            // itembtnSide * (k + 1) + itembtnSize * k.
            GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", ui_back);
            // Everything up to the matching EndGroup is placed relative to this panel origin.
            GUI.BeginGroup(new Rect(0, Screen.height / 6 - uiBtSide / 1.5f, Screen.width, Screen.height));


            //탄환 미사일등등의 이미지 누르면 설명창이 밑으로 내려옴. shopItem 변수로 넘겨줌.
            GUI.BeginGroup(new Rect(itembtnSide, uiBtSide, itembtnSize, itembtnSize * 1.4f));
            // Clicking a card selects its key and tells this object "Item", unless itemCheck has
            // locked the shop after an Android buy.
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                // Starting uiItemAni at 1 makes the highlight pop on this card.
                if (!itemCheck)
                {
                    ShopingItem = "barrier";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            // Icon centered horizontally in the upper part of the card. Price and name labels
            // follow below.
            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", il1);
            // Price label from the language-dependent set picked at the top of OnGUI.
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_1);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", sh);
            GUI.EndGroup();

            // Highlight over the selected card, grown by uiBtSide * uiItemAni on every side. With
            // uiBtSide = 19.2 and uiItemAni = 1 it is 38.4 px wider and taller, and it shrinks to
            // the card's exact bounds as the value decays.
            if (ShopingItem.Equals("barrier"))
            {
                GUI.Label(new Rect(itembtnSide - uiBtSide * uiItemAni,
                    uiBtSide - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }

            // Second card of the first row, at itembtnSide * 2 + itembtnSize. With 240-px cards
            // and 66.7-px gaps that is x ≈ 373.3.
            GUI.BeginGroup(new Rect(itembtnSide * 2 + itembtnSize, uiBtSide, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "t2";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            // Two digit glyphs in the card's upper right corner, p1 on the left and p0 on the
            // right. The t3 to t6 cards repeat this pattern.
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd0);
            GUI.Label(new Rect(itembtnSize - itembtnSize * 0.2f * 1.65f, itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd1);

            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", ib1);
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_1);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", sb);
            GUI.EndGroup();
            if (ShopingItem.Equals("t2"))
            {
                GUI.Label(new Rect(itembtnSide * 2 + itembtnSize - uiBtSide * uiItemAni,
                    uiBtSide - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }

            GUI.BeginGroup(new Rect(itembtnSide * 3 + itembtnSize * 2, uiBtSide, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "t3";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd0);
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f * 1.65f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd1);

            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", ii1);
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_1);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", si);
            GUI.EndGroup(); if (ShopingItem.Equals("t3"))
            {
                GUI.Label(new Rect(itembtnSide * 3 + itembtnSize * 2 - uiBtSide * uiItemAni,
                    uiBtSide - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }

            GUI.BeginGroup(new Rect(itembtnSide * 4 + itembtnSize * 3, uiBtSide, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "t4";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd0);
            GUI.Label(new Rect(itembtnSize - itembtnSize * 0.2f * 1.65f, itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd1);

            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", im1);
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_1);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", sm);
            GUI.EndGroup();
            if (ShopingItem.Equals("t4"))
            {
                GUI.Label(new Rect(itembtnSide * 4 + itembtnSize * 3 - uiBtSide * uiItemAni,
                    uiBtSide - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }

            GUI.BeginGroup(new Rect(itembtnSide * 5 + itembtnSize * 4, uiBtSide, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "t5";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd0);
            GUI.Label(new Rect(itembtnSize - itembtnSize * 0.2f * 1.65f, itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd1);

            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", ibu1);
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_1);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", sbu);
            GUI.EndGroup();
            if (ShopingItem.Equals("t5"))
            {
                GUI.Label(new Rect(itembtnSide * 5 + itembtnSize * 4 - uiBtSide * uiItemAni,
                    uiBtSide - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }

            GUI.BeginGroup(new Rect(itembtnSide * 6 + itembtnSize * 5, uiBtSide, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "t6";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f), itembtnSize / 2.5f + + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd0);
            GUI.Label(new Rect(itembtnSize - itembtnSize * 0.2f * 1.65f, itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd1);

            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", ik1);
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_1);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", sk);
            GUI.EndGroup();
            if (ShopingItem.Equals("t6"))
            {
                GUI.Label(new Rect(itembtnSide * 6 + itembtnSize * 5 - uiBtSide * uiItemAni,
                    uiBtSide - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }


            // Second row, placed below the first at uiBtSide * 2 + itembtnSize * 1.4. With 240-px
            // cards and uiBtSide = 19.2 that is 374.4 px.
            GUI.BeginGroup(new Rect(itembtnSide, uiBtSide * 2 + itembtnSize * 1.4f, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "set200";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            // Three glyphs from right to left: p2 at 0.45, the separator at 0.56 and p5 at 0.68 of
            // the card width from the right edge.
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f * 2.25f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd2);
            // The separator is shorter than the digits, so it is moved down by half the height
            // difference. With 240-px cards that is (42 − 28.8) / 2 = 6.6 px.
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f * 2.8f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f + (itembtnSize / 2 * 0.35f - itembtnSize * 0.12f) / 2, itembtnSize * 0.12f, itembtnSize * 0.12f), "", sf);
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f * 3.4f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd5);

            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", iset200);
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_1);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", se);
            GUI.EndGroup();
            if (ShopingItem.Equals("set200"))
            {
                GUI.Label(new Rect(itembtnSide - uiBtSide * uiItemAni,
                    uiBtSide * 2 + itembtnSize * 1.4f - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }

            GUI.BeginGroup(new Rect(itembtnSide * 2 + itembtnSize, uiBtSide * 2 + itembtnSize * 1.4f, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "set500";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            // The set500 card uses p5 on both sides of the separator. Its price label uses the s_2
            // texture set.
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f * 2.25f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd5);
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f * 2.8f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f + (itembtnSize / 2 * 0.35f - itembtnSize * 0.12f) / 2, itembtnSize * 0.12f, itembtnSize * 0.12f), "", sf);
            GUI.Label(new Rect(itembtnSize - (itembtnSize * 0.2f * 3.4f), itembtnSize / 2.5f + itembtnSize / 2 * 0.3f, itembtnSize * 0.12f, itembtnSize / 2 * 0.35f), "", sd5);

            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", iset500);
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_2);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", se);
            GUI.EndGroup();
            if (ShopingItem.Equals("set500"))
            {
                GUI.Label(new Rect(itembtnSide * 2 + itembtnSize - uiBtSide * uiItemAni,
                    uiBtSide * 2 + itembtnSize * 1.4f - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }

            GUI.BeginGroup(new Rect(itembtnSide * 3 + itembtnSize * 2, uiBtSide * 2 + itembtnSize * 1.4f, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "heart";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            // The heart card shows its own icon and labels only with the heart system enabled,
            // otherwise the empty-slot texture set.
            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", iheart);
            // This check repeats the heartsys lookup made when the styles were built.
            if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().heartsys)
            {
                GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_1);
                GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", sa);
            }
            else
            {
                GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_0);
                GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", sap);
            }
            GUI.EndGroup();
            if (ShopingItem.Equals("heart"))
            {
                GUI.Label(new Rect(itembtnSide * 3 + itembtnSize * 2 - uiBtSide * uiItemAni,
                    uiBtSide * 2 + itembtnSize * 1.4f - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }

            // The last three cards show empty-slot art. Their keys "i4" to "i6" reach BuyItem's
            // final branch, which only sends "Error".
            GUI.BeginGroup(new Rect(itembtnSide * 4 + itembtnSize * 3, uiBtSide * 2 + itembtnSize * 1.4f, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "i4";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            // iall has the empty-slot texture; s_0 and sap fill the price and name rows.
            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", iall);
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_0);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", sap);
            GUI.EndGroup();
            if (ShopingItem.Equals("i4"))
            {
                GUI.Label(new Rect(itembtnSide * 4 + itembtnSize * 3 - uiBtSide * uiItemAni,
                    uiBtSide * 2 + itembtnSize * 1.4f - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }


            GUI.BeginGroup(new Rect(itembtnSide * 5 + itembtnSize * 4, uiBtSide * 2 + itembtnSize * 1.4f, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "i5";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", iall);
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_0);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", sap);
            GUI.EndGroup();
            if (ShopingItem.Equals("i5"))
            {
                GUI.Label(new Rect(itembtnSide * 5 + itembtnSize * 4 - uiBtSide * uiItemAni,
                    uiBtSide * 2 + itembtnSize * 1.4f - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }


            GUI.BeginGroup(new Rect(itembtnSide * 6 + itembtnSize * 5, uiBtSide * 2 + itembtnSize * 1.4f, itembtnSize, itembtnSize * 1.4f));
            if (GUI.Button(new Rect(0, 0, itembtnSize, itembtnSize * 1.4f), "", ui_itemBack))
            {
                if (!itemCheck)
                {
                    ShopingItem = "i6";
                    gameObject.SendMessage("Item");
                    uiItemAni = 1;
                }
            }
            GUI.Label(new Rect((itembtnSize - uiImSize) / 2, (itembtnSize / 1.5f - uiImSize) / 2, uiImSize, uiImSize), "", iall);
            GUI.Label(new Rect(0, (itembtnSize / 1.1f - uiImSize) / 2 + (itembtnSize / 2 * 0.1f) + uiImSize, itembtnSize, itembtnSize / 2 * 0.7f), "", s_0);
            GUI.Label(new Rect(0, itembtnSize * 1.5f / 1.4f, itembtnSize, itembtnSize / 2 * 0.6f), "", sap);
            GUI.EndGroup();
            if (ShopingItem.Equals("i6"))
            {
                GUI.Label(new Rect(itembtnSide * 6 + itembtnSize * 5 - uiBtSide * uiItemAni,
                    uiBtSide * 2 + itembtnSize * 1.4f - uiBtSide * uiItemAni, itembtnSize + uiBtSide * 2 * uiItemAni, itembtnSize * 1.4f + uiBtSide * 2 * uiItemAni), "", itemSelect1);
            }



            // Closes the panel group; the buy and close buttons below are placed in screen
            // coordinates.
            GUI.EndGroup();

            //구매 버튼
            if (GUI.Button(new Rect(opBtnPosX - itembtnSize * 1.2f,
                opBtnPosY * 2, itembtnSize, buyBtnY), "", buy1))
            {
                // The buy button sits 1.2 card widths left of the option button's x, at twice its
                // y.
                buy = false;
                // Nothing happens without a selected card or while VelneDex.shopclose is set.
                if (!ShopingItem.Equals("") &&
                    !GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().shopclose)
                {
                    // Platform 0 grants the item directly, with no store dialog.
                    if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().platform == 0)
                    {
                        BuyItem(ShopingItem);
                    }
                    else if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().platform == Platform.Android)
                    {
                        // On Android with notKor set, GameManager receives "PopPurchaseDlg" with
                        // the item key. Without it, only the itemCheck lock is set, which blocks
                        // further card picks until the shop closes.
                        if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().notKor)
                        {
                            GameObject.FindWithTag("GameManager").SendMessage("PopPurchaseDlg", ShopingItem);
                        }
                        else
                        {
                            itemCheck = true;
                        }
                    }
                    else if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().platform == Platform.Iphone) // IOS 게임
                    {
                        // On iPhone both language branches send the same purchase request.
                        if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().notKor)
                        {
                            GameObject.FindWithTag("GameManager").SendMessage("PopPurchaseDlg", ShopingItem);
                        }
                        else
                        {
                            GameObject.FindWithTag("GameManager").SendMessage("PopPurchaseDlg", ShopingItem);
                        }
                    }
                }

            }
            // Close button drawn at the option button's position, since the option button itself
            // is hidden while the shop is open.
            if (GUI.Button(new Rect(opBtnPosX,
                opBtnPosY, opBtnSize, opBtnSize), "", ui_btn_shop))
            {
                GameObject.FindWithTag("GameManager").SendMessage("Click");
                shop_Open = false;
                ;
            }
        }


        // The bar shows in stages, and on menu scenes only while the shop is open. Every slot
        // click checks !shop_Open first, so user, which exists only in stages, is never read from
        // a menu scene.
        if (!isMain || shop_Open)
        {
            // A bar one slot high at the bottom edge. The group is taller than that, so the
            // enlarged selection frame is not cut off.
            GUI.BeginGroup(new Rect(0, Screen.height - uiBt, Screen.width
            , uiBtSide * 2 + uiBt
            ));

            // Backdrop for all ten slots; each slot below is a uiBt-square group at x = uiBt *
            // index.
            GUI.Label(new Rect(0, 0, Screen.width, uiBt), "", btnBar1);
            //첫번째 버튼
            GUI.BeginGroup(new Rect(0, 0, uiBt, uiBt));
            // Stage-weapon slot. Selecting it sets WeaponStyle and raises ThrowStone.setBall so
            // the thrower reloads that type.
            if (GUI.Button(new Rect(0, 0, uiBt,
            uiBt), "", ubb))
            {
                // Ignored while the shop is open, when the slot is empty, before the stage has
                // started, or while the user's ThrowStone reports fireKeydown.
                if (!shop_Open && bBtn[0] != "" && !isStart && !user.GetComponent<ThrowStone>().fireKeydown)
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    WeaponStyle = bBtn[0];
                    ThrowStone.setBall = true;
                    useBtn = "b1";
                    uiBtAni = 1;
                }
            }
            // Icon at 60 percent of the slot, inset 20 percent from the left and 15 percent from
            // the top.
            GUI.Label(new Rect(uiBt * 0.2f, uiBt * 0.15f, uiBt * 0.6f, uiBt * 0.6f), "", ui_btn_slot_i1);
            // Count label at x = uiBt * (1 − 1/2.2 − 1/1.8), about −0.01 * uiBt, and y = 0.6 *
            // uiBt. With uiBt = 192 that is about (−1.9, 115.2).
            GUI.Label(new Rect(uiBt - (uiBt / 2.2f) - uiBt / 1.8f, uiBt - (uiBt / 2.5f),
               uiBt, uiBt / 2), string.Format("{0}", bBtnN[0]), fontstyleWhite14);
            if (useBtn == "b1")
            {
                // Selection frame grown by uiBt / 20 * uiBtAni on each side. At uiBtAni = 1 and
                // uiBt = 192, it starts 9.6 px outside the slot and is 211.2 px square.
                GUI.Label(new Rect(-uiBt / 20 * uiBtAni, uiBt / 20 * -uiBtAni, uiBt + (uiBt / 10 * uiBtAni),
                uiBt + (uiBt / 10 * uiBtAni)), "", select1);
            }
            GUI.EndGroup();


            //두번째
            GUI.BeginGroup(new Rect(0 + uiBt, 0, uiBt, uiBt));
            if (GUI.Button(new Rect(0, 0, uiBt, uiBt), "", ubb))
            {
                if (!shop_Open && bBtn[1] != "" && !isStart && !user.GetComponent<ThrowStone>().fireKeydown)
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    WeaponStyle = bBtn[1];
                    ThrowStone.setBall = true;
                    useBtn = "b2";
                    uiBtAni = 1;
                }
            }
            GUI.Label(new Rect(uiBt * 0.2f, uiBt * 0.15f, uiBt * 0.6f, uiBt * 0.6f), "", ui_btn_slot_i2);
            GUI.Label(new Rect(uiBt - (uiBt / 2.2f) - uiBt / 1.8f, uiBt - (uiBt / 2.5f),
               uiBt, uiBt / 2), string.Format("{0}", bBtnN[1]), fontstyleWhite14);
            if (useBtn == "b2")
            {
                GUI.Label(new Rect(-uiBt / 20 * uiBtAni, uiBt / 20 * -uiBtAni, uiBt + (uiBt / 10 * uiBtAni),
                uiBt + (uiBt / 10 * uiBtAni)), "", select1);
            }
            GUI.EndGroup();


            //세번째
            GUI.BeginGroup(new Rect(0 + uiBt * 2, 0, uiBt, uiBt));
            if (GUI.Button(new Rect(0, 0, uiBt, uiBt), "", ubb))
            {
                if (!shop_Open && bBtn[2] != "" && !isStart && !user.GetComponent<ThrowStone>().fireKeydown)
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    WeaponStyle = bBtn[2];
                    ThrowStone.setBall = true;
                    useBtn = "b3";
                    uiBtAni = 1;
                }
            }
            GUI.Label(new Rect(uiBt * 0.2f, uiBt * 0.15f, uiBt * 0.6f, uiBt * 0.6f), "", ui_btn_slot_i3);
            GUI.Label(new Rect(uiBt - (uiBt / 2.2f) - uiBt / 1.8f, uiBt - (uiBt / 2.5f),
               uiBt, uiBt / 2), string.Format("{0}", bBtnN[2]), fontstyleWhite14);
            if (useBtn == "b3")
            {
                GUI.Label(new Rect(-uiBt / 20 * uiBtAni, uiBt / 20 * -uiBtAni, uiBt + (uiBt / 10 * uiBtAni),
                uiBt + (uiBt / 10 * uiBtAni)), "", select1);
            }
            GUI.EndGroup();

            //샵버튼
            GUI.BeginGroup(new Rect(0 + uiBt * 3, 0, uiBt, uiBt));
            // Shop toggle in the fourth slot. Opening tells this object "Shop", and closing plays
            // the click sound.
            if (GUI.Button(new Rect(uiBt * 0.1f, uiBt * 0.1f, uiBt * 0.8f, uiBt * 0.8f), "", ui_btn_shop))
            {
                if (!shop_Open)
                {
                    shop_Open = true;
                    gameObject.SendMessage("Shop");
                }
                else if (shop_Open)
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    shop_Open = false;
                }
            }
            GUI.EndGroup();

            //아이템1

            GUI.BeginGroup(new Rect(0 + uiBt * 4, 0, uiBt, uiBt));
            if (GUI.Button(new Rect(0, 0, uiBt,
            uiBt), "", ubb))
            {
                // Item slots, unlike stage weapons, can be picked before the stage has started.
                // They read their type and count from PlayerPrefs.
                if (!shop_Open && PlayerPrefs.GetString("iBtn0") != "" && !user.GetComponent<ThrowStone>().fireKeydown)
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    WeaponStyle = PlayerPrefs.GetString("iBtn0");
                    ThrowStone.setBall = true;
                    useBtn = "i1";
                    uiBtAni = 1;
                }
            }
            GUI.Label(new Rect(uiBt * 0.2f, uiBt * 0.15f, uiBt * 0.6f, uiBt * 0.6f), "", ui_btn_slot_i4);
            // Counts shown here come from the "iBtnN" keys that BuyItem and FreeChargeItem write.
            GUI.Label(new Rect(uiBt - (uiBt / 2.2f) - uiBt / 1.8f, uiBt - (uiBt / 2.5f),
               uiBt, uiBt / 2), string.Format("{0}", PlayerPrefs.GetInt("iBtnN0")), fontstyleWhite14);
            if (useBtn == "i1")
            {
                GUI.Label(new Rect(-uiBt / 20 * uiBtAni, uiBt / 20 * -uiBtAni, uiBt + (uiBt / 10 * uiBtAni),
                uiBt + (uiBt / 10 * uiBtAni)), "", select1);
            }
            GUI.EndGroup();

            //아이템2
            GUI.BeginGroup(new Rect(0 + uiBt * 5, 0, uiBt, uiBt));
            if (GUI.Button(new Rect(0, 0, uiBt, uiBt), "", ubb))
            {
                if (!shop_Open && PlayerPrefs.GetString("iBtn1") != "" && !user.GetComponent<ThrowStone>().fireKeydown)
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    WeaponStyle = PlayerPrefs.GetString("iBtn1");
                    ThrowStone.setBall = true;
                    useBtn = "i2";
                    uiBtAni = 1;
                }
            }
            GUI.Label(new Rect(uiBt * 0.2f, uiBt * 0.15f, uiBt * 0.6f, uiBt * 0.6f), "", ui_btn_slot_i5);
            GUI.Label(new Rect(uiBt - (uiBt / 2.2f) - uiBt / 1.8f, uiBt - (uiBt / 2.5f),
               uiBt, uiBt / 2), string.Format("{0}", PlayerPrefs.GetInt("iBtnN1")), fontstyleWhite14);
            if (useBtn == "i2")
            {
                GUI.Label(new Rect(-uiBt / 20 * uiBtAni, uiBt / 20 * -uiBtAni, uiBt + (uiBt / 10 * uiBtAni),
                uiBt + (uiBt / 10 * uiBtAni)), "", select1);
            }
            GUI.EndGroup();

            //아이템3
            GUI.BeginGroup(new Rect(0 + uiBt * 6, 0, uiBt, uiBt));
            if (GUI.Button(new Rect(0, 0, uiBt, uiBt), "", ubb))
            {
                if (!shop_Open && PlayerPrefs.GetString("iBtn2") != "" && !user.GetComponent<ThrowStone>().fireKeydown)
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    WeaponStyle = PlayerPrefs.GetString("iBtn2");
                    ThrowStone.setBall = true;
                    useBtn = "i3";
                    uiBtAni = 1;
                }
            }
            GUI.Label(new Rect(uiBt * 0.2f, uiBt * 0.15f, uiBt * 0.6f, uiBt * 0.6f), "", ui_btn_slot_i6);
            GUI.Label(new Rect(uiBt - (uiBt / 2.2f) - uiBt / 1.8f, uiBt - (uiBt / 2.5f),
               uiBt, uiBt / 2), string.Format("{0}", PlayerPrefs.GetInt("iBtnN2")), fontstyleWhite14);
            if (useBtn == "i3")
            {
                GUI.Label(new Rect(-uiBt / 20 * uiBtAni, uiBt / 20 * -uiBtAni, uiBt + (uiBt / 10 * uiBtAni),
                uiBt + (uiBt / 10 * uiBtAni)), "", select1);
            }
            GUI.EndGroup();

            //아이템4
            GUI.BeginGroup(new Rect(0 + uiBt * 7, 0, uiBt, uiBt));
            if (GUI.Button(new Rect(0, 0, uiBt, uiBt), "", ubb))
            {
                if (!shop_Open && PlayerPrefs.GetString("iBtn3") != "" && !user.GetComponent<ThrowStone>().fireKeydown)
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    WeaponStyle = PlayerPrefs.GetString("iBtn3");
                    ThrowStone.setBall = true;
                    useBtn = "i4";
                    uiBtAni = 1;
                }
            }
            GUI.Label(new Rect(uiBt * 0.2f, uiBt * 0.15f, uiBt * 0.6f, uiBt * 0.6f), "", ui_btn_slot_i7);
            GUI.Label(new Rect(uiBt - (uiBt / 2.2f) - uiBt / 1.8f, uiBt - (uiBt / 2.5f),
               uiBt, uiBt / 2), string.Format("{0}", PlayerPrefs.GetInt("iBtnN3")), fontstyleWhite14);
            if (useBtn == "i4")
            {
                GUI.Label(new Rect(-uiBt / 20 * uiBtAni, uiBt / 20 * -uiBtAni, uiBt + (uiBt / 10 * uiBtAni),
                uiBt + (uiBt / 10 * uiBtAni)), "", select1);
            }
            GUI.EndGroup();
            //아이템5
            GUI.BeginGroup(new Rect(0 + uiBt * 8, 0, uiBt, uiBt));
            if (GUI.Button(new Rect(0, 0, uiBt, uiBt), "", ubb))
            {
                if (!shop_Open && PlayerPrefs.GetString("iBtn4") != "" && !user.GetComponent<ThrowStone>().fireKeydown)
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    WeaponStyle = PlayerPrefs.GetString("iBtn4");
                    ThrowStone.setBall = true;
                    useBtn = "i5";
                    uiBtAni = 1;
                }
            }
            GUI.Label(new Rect(uiBt * 0.2f, uiBt * 0.15f, uiBt * 0.6f, uiBt * 0.6f), "", ui_btn_slot_i8);
            GUI.Label(new Rect(uiBt - (uiBt / 2.2f) - uiBt / 1.8f, uiBt - (uiBt / 2.5f),
               uiBt, uiBt / 2), string.Format("{0}", PlayerPrefs.GetInt("iBtnN4")), fontstyleWhite14);
            if (useBtn == "i5")
            {
                GUI.Label(new Rect(-uiBt / 20 * uiBtAni, uiBt / 20 * -uiBtAni, uiBt + (uiBt / 10 * uiBtAni),
                uiBt + (uiBt / 10 * uiBtAni)), "", select1);
            }
            GUI.EndGroup();

            //아이템6
            GUI.BeginGroup(new Rect(0 + uiBt * 9, 0, uiBt, uiBt));
            if (GUI.Button(new Rect(0, 0, uiBt, uiBt), "", ubb))
            {
                if (!shop_Open && PlayerPrefs.GetString("iBtn5") != "" && !user.GetComponent<ThrowStone>().fireKeydown)
                {
                    GameObject.FindWithTag("GameManager").SendMessage("Click");
                    WeaponStyle = PlayerPrefs.GetString("iBtn5");
                    ThrowStone.setBall = true;
                    useBtn = "i6";
                    uiBtAni = 1;
                }
            }
            GUI.Label(new Rect(uiBt * 0.2f, uiBt * 0.15f, uiBt * 0.6f, uiBt * 0.6f), "", ui_btn_slot_i9);
            GUI.Label(new Rect(uiBt - (uiBt / 2.2f) - uiBt / 1.8f, uiBt - (uiBt / 2.5f),
               uiBt, uiBt / 2), string.Format("{0}", PlayerPrefs.GetInt("iBtnN5")), fontstyleWhite14);
            if (useBtn == "i6")
            {
                GUI.Label(new Rect(-uiBt / 20 * uiBtAni, uiBt / 20 * -uiBtAni, uiBt + (uiBt / 10 * uiBtAni),
                uiBt + (uiBt / 10 * uiBtAni)), "", select1);
            }
            GUI.EndGroup();
            // Closes the bar group opened for the bottom edge.
            GUI.EndGroup();

        }

        // setting and option button.
        if (!shop_Open && !tutorial)
        {
            // The stage submenu drops below the replay button, starting half a button lower than
            // the replay button's y.
            if (!isMain)
            {
                // Each button is placed at k * option_MsoundY plus the bounce, minus half a
                // button. At full slide the three buttons stack one slide distance apart.
                GUI.BeginGroup(new Rect(opBtnPosX,
    opBtnPosY + opBtnPosY + opBtnSize * 0.9f + opBtnPosY + opBtnSize / 2,
    opBtnSize, Screen.height));
                if (option_open || option_opening)
                {
                    // Stage select from the submenu. It also closes the menu and restores time
                    // scale before loading.
                    if (GUI.Button(new Rect(0,
                    option_MsoundY + option_MsoundYB - (opBtnSize / 2), opBtnSize, opBtnSize), "", optionStageBtn))
                    {
                        GameObject.FindWithTag("GameManager").SendMessage("Click");
                        option_open = false;
                        Time.timeScale = 1;

                        sceneChange = true;
                        Joystick.maxEnemy = 0;
                        Joystick.obsNum = 0;
                        Joystick.disNum = 0;
                        isRePlay = false;
                        Application.LoadLevel("Select");
                        Debug.Log("1567");
                    }
                    // Tutorial button. It closes the submenu instantly, with no slide back, and
                    // shows the tutorial. tn is kept, so the page last reached is shown.
                    if (GUI.Button(new Rect(0,
                    option_MsoundY * 2 + option_MsoundYB - (opBtnSize / 2), opBtnSize, opBtnSize), "", optionTutorialBtn))
                    {
                        tutorial = true;
                        GameObject.FindWithTag("GameManager").SendMessage("Click");
                        option_open = false;
                        option_opening = false;
                        // Zeroing the slide, rotation and bounce phase here skips the slide-back
                        // that FixedUpdate would otherwise run.
                        option_MsoundY = 0;
                        button_rote = 0;
                        opMSC = 0;
                    }
                    if (GUI.Button(new Rect(0,
                    option_MsoundY * 3 + option_MsoundYB - (opBtnSize / 2), opBtnSize, opBtnSize), "", optionSoundBtn))
                    {
                        if (soundOff)
                        {
                            soundOff = false;
                        }
                        else
                        {
                            soundOff = true;
                        }
                        GameObject.FindWithTag("GameManager").SendMessage("Click");
                    }
                    GUI.Label(new Rect(0,
                   option_MsoundY * 3 + option_MsoundYB - (opBtnSize / 2), opBtnSize,
                   opBtnSize), "", soundx);

                }
                GUI.EndGroup();
            }
            // Rotates the GUI matrix around the option button's center by button_rote degrees. It
            // affects every control drawn after it in this pass, which here is only the option
            // button.
            GUIUtility.RotateAroundPivot(
                button_rote,
                new Vector2(
                    opBtnPosX + opBtnSize * 0.5f,
                    opBtnPosY + opBtnSize * 0.5f
                    )
                );
            

            // The button runs before the && checks, so a click is registered even before the stage
            // has started or during a bonus round, but the menu only toggles when both checks
            // pass.
            if (GUI.Button(new Rect(opBtnPosX,
                opBtnPosY, opBtnSize, opBtnSize), "", optionBtn) && !isStart && !GameMain.bonuss)
            {
                GameObject.FindWithTag("GameManager").SendMessage("Click");
                // Clicks during a slide are ignored, so the open state cannot flip mid-animation.
                if (!option_opening)
                {
                    if (!option_open)
                    {
                        option_open = true;
                        option_opening = true;
                    }
                    else if (option_open)
                    {
                        option_open = false;
                        // Closing only clears option_open; FixedUpdate sees option_MsoundY > 0 and
                        // slides the buttons back.
                        Time.timeScale = 1;
                    }
                }

            }
        }
       
    }

    /// <summary>
    /// Fixed-step logic. Time.deltaTime here is the fixed step, and none of this runs while
    /// Time.timeScale is 0. It handles timers, animation decay, weapon fallback, win or loss, slot
    /// cleanup, deferred scene work and the option slide, in that order.
    /// </summary>
    void FixedUpdate()
    {
        // Refilling the timer one step after the pulse means "War" goes out once per
        // CharacterAniTime seconds, not on every step below zero.
        if (aniOn)
        {

            aniOn = false;
            aniTime = CharacterAniTime;
        }
        // Only on build indices above 1 and until the stage is won.
        if (Application.loadedLevel > 1 && !GameMain.win)
        {
            aniTime -= Time.deltaTime;
            if (aniTime < 0)
            {
                aniOn = true;
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("War");

            }
        }
        // At a 0.02 s step the value falls 0.04 per step: from 1 to 0.04 in 24 steps, to −0.0 in
        // the 25th, and is clamped to 0 on the next step.
        if (uiBtAni > 0)
        {
            uiBtAni -= Time.deltaTime * 2;
        }
        else if (uiBtAni < 0)
        {
            uiBtAni = 0;
        }

        // Same decay for the shop card highlight.
        if (uiItemAni > 0)
        {
            uiItemAni -= Time.deltaTime * 2;
        }
        else if (uiItemAni < 0)
        {
            uiItemAni = 0;
        }
        //무기가 사라지면 다른무기로 변경.
        if (bBtnN[0] <= 0 && useBtn == "b1")
        {
            // When the selected stage slot has no shots left, it is emptied and the selection
            // moves on: b1 to b2, b2 to b3, b3 back to the first slot that still has shots. A jump
            // to an empty slot is corrected on the next step; counts 0, 0, 3 with b1 selected
            // reach b3 after two steps.
            bBtnN[0] = 0;
            bBtn[0] = "";

            WeaponStyle = bBtn[1];
            ThrowStone.setBall = true;
            useBtn = "b2";
            uiBtAni = 1;
        }
        else if (bBtnN[1] <= 0 && useBtn == "b2")
        {
            bBtnN[1] = 0;
            bBtn[1] = "";
            WeaponStyle = bBtn[2];
            ThrowStone.setBall = true;
            useBtn = "b3";
            uiBtAni = 1;
        }
        else if (bBtnN[2] <= 0 && useBtn == "b3")
        {
            // With every stage slot empty, the selection and WeaponStyle become "", which the loss
            // check below needs.
            bBtnN[2] = 0;
            bBtn[2] = "";
            if (bBtnN[0] > 0)
            {
                WeaponStyle = bBtn[0];
                ThrowStone.setBall = true;
                useBtn = "b1";
                uiBtAni = 1;
            }
            else if (bBtnN[1] > 0)
            {
                WeaponStyle = bBtn[1];
                ThrowStone.setBall = true;
                useBtn = "b2";
                uiBtAni = 1;
            }
            else
            {
                useBtn = "";
                WeaponStyle = "";
            }
        }

        //승리
        if (!isMain && Joystick.maxEnemy <= 0)
        {
            // A stage is won once no enemies remain and no "ball" object is in flight for winc
            // seconds in a row, one second by default. If a ball exists, the countdown pauses but
            // is not reset.
            if (GameObject.FindGameObjectWithTag("ball") == null)
            {
                winc -= Time.deltaTime;
                if (winc <= 0)
                {
                    GameMain.win = true;
                }
                
            }
        }
        else if (WeaponStyle == "" && bBtnN[0] + bBtnN[1] + bBtnN[2] == 0 && GameObject.FindGameObjectWithTag("ball") == null)
        {
            // Loss needs no weapon selected, all three stage counts at 0 and no ball in flight.
            // Shots left in item slots only prevent it while one of them is selected.
            useBtn = "";
            GameMain.lose = true;
        }
        // Selecting a weapon after a loss, for example through a purchase, takes the loss back and
        // tells GameManager "LaughStop".
        if (GameMain.lose && WeaponStyle != "")
        {
            GameMain.lose = false;
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("LaughStop");
        }



        // An item slot whose count reached 0 while selected gets its type cleared, freeing it for
        // a later purchase. Only the first such slot is handled per step.
        if (PlayerPrefs.GetInt("iBtnN0") == 0 && useBtn == "i1")
        {
            PlayerPrefs.SetString("iBtn0", "");
            // WeaponStyle is only cleared once Joystick.isBombExp is set; until then the selection
            // stays.
            if (Joystick.isBombExp)
            {
                WeaponStyle = "";
            }
        }
        else if (PlayerPrefs.GetInt("iBtnN1") == 0 && useBtn == "i2")
        {
            PlayerPrefs.SetString("iBtn1", "");
            if (Joystick.isBombExp)
            {
                WeaponStyle = "";
            }
        }
        else if (PlayerPrefs.GetInt("iBtnN2") == 0 && useBtn == "i3")
        {
            PlayerPrefs.SetString("iBtn2", "");
            if (Joystick.isBombExp)
            {
                WeaponStyle = "";
            }
        }
        else if (PlayerPrefs.GetInt("iBtnN3") == 0 && useBtn == "i4")
        {
            PlayerPrefs.SetString("iBtn3", "");
            if (Joystick.isBombExp)
            {
                WeaponStyle = "";
            }
        }
        else if (PlayerPrefs.GetInt("iBtnN4") == 0 && useBtn == "i5")
        {
            PlayerPrefs.SetString("iBtn4", "");
            if (Joystick.isBombExp)
            {
                WeaponStyle = "";
            }
        }
        else if (PlayerPrefs.GetInt("iBtnN5") == 0 && useBtn == "i6")
        {
            PlayerPrefs.SetString("iBtn5", "");
            if (Joystick.isBombExp)
            {
                WeaponStyle = "";
            }
        }


        // Deferred requests are handled after the game logic: open the shop, return to the main
        // menu, then reset state for the new scene.
        if (shopStart)
        {
            gameObject.SendMessage("Shop");
            shopStart = false;
        }
        if (isRetrun)
        {
            Application.LoadLevel("MainMenu");
            isRetrun = false;
        }
        // SceneChange clears the flag itself, so this runs once per load.
        if (sceneChange)
        {
            SceneChange();
        }

        //옵션 버튼 눌르면
        if (option_open)
        {
            // Slide out at 400 px/s while rotating at 300 degrees per second. With opBtnPosY = 50
            // and opBtnSize = 108, the target is 168.8 px, reached in about 0.42 s at about 127
            // degrees.
            if (option_MsoundY < opBtnPosY + opBtnSize*1.1f && option_opening)
            {
                option_MsoundY += Time.deltaTime * 400;
                button_rote += Time.deltaTime * 300;
            }
            else if (option_MsoundY >= opBtnPosY + opBtnSize * 1.1f)
            {
                // At the target the slide snaps into place, rotation resets to 0, and
                // option_opening clears so the bounce can start.
                option_opening = false;
                option_MsoundY = opBtnPosY + opBtnSize * 1.1f;
                button_rote = 0;
            }
            // The bounce runs on every step while the menu stays open. Its last phase just holds
            // 0.
            if (!option_opening)
            {
                OpMSAni();
            }
        }
        else if (option_MsoundY > 0)
        {
            // Closing slides back at the same speed and sets option_opening, so the buttons stay
            // drawn and the option button cannot toggle until it finishes.
            option_opening = true;
            option_MsoundY -= Time.deltaTime * 400;
            button_rote += Time.deltaTime * 300;
        }
        else if (option_MsoundY <= 0)
        {
            // Fully closed: the slide, rotation and bounce phase are reset so the next opening
            // starts fresh.
            option_opening = false;
            option_MsoundY = 0;
            button_rote = 0;
            opMSC = 0;
        }
    }

    /// <summary>
    /// Receives a running total of points as text and grants only what exceeds the total stored
    /// under "freeChargePoint". With 30 stored and "50" received, 20 shots are granted, 50 is
    /// stored and a toast shows "20".
    /// </summary>
    public void FreeCharge(string point)
    {
        // A missing key reads as 0, so the first call grants the full amount.
        int p = PlayerPrefs.GetInt("freeChargePoint");
        int n = System.Convert.ToInt32(point);
        // A total equal to or below the stored one changes nothing.
        if (p < n)
        {
            FreeChargeItem(n - p);
            PlayerPrefs.SetInt("freeChargePoint", n);
            buyItemCheck.jo.Call("ToastMessage", (n - p).ToString());
        }
    }
    /// <summary>
    /// Adds the given number of "t2" shots to the slot already holding "t2", or else to the first
    /// empty slot, and selects that slot. "Buy" is sent to GameManager before the search, whether
    /// or not a slot is found.
    /// </summary>
    public void FreeChargeItem(int point)
    {
        string ii = "t2";
        buy = false;
        GameObject.FindWithTag("GameManager").SendMessage("Buy");
        // Slots are scanned 0 to 5. The matching index maps to useBtn "i1".."i6", one higher than
        // the PlayerPrefs suffix.
        for (int i = 0; i < 6; i++)
        {
            if (PlayerPrefs.GetString("iBtn" + i) == ii)
            {
                PlayerPrefs.SetInt("iBtnN" + i, PlayerPrefs.GetInt("iBtnN" + i) + point);
                ShopingItem = "";
                useBtn = "i" + (i + 1);
                uiBtAni = 1;
                WeaponStyle = PlayerPrefs.GetString("iBtn" + i);
                ThrowStone.setBall = true;
                buy = true;
                PlayerPrefs.SetString("buyed", "ok");
                break;
            }
        }
        // Only when no slot of this type exists is the first empty slot (type "") claimed.
        if (!buy)
        {
            for (int i = 0; i < 6; i++)
            {
                if (PlayerPrefs.GetString("iBtn" + i) == "")
                {
                    PlayerPrefs.SetString("iBtn" + i, ii);
                    PlayerPrefs.SetInt("iBtnN" + i, point);
                    ShopingItem = "";
                    useBtn = "i" + (i + 1);
                    uiBtAni = 1;
                    WeaponStyle = PlayerPrefs.GetString("iBtn" + i);
                    ThrowStone.setBall = true;
                    PlayerPrefs.SetString("buyed", "ok");
                    break;
                }
            }
        }

        // A purchase during a loss takes the loss back, as in FixedUpdate.
        if (GameMain.lose)
        {
            GameMain.lose = false;
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("LaughStop");
        }
    }
    /// <summary>
    /// Grants the item with the given shop key. "t2".."t6" add 10 shots to that type's slot, or to
    /// a newly claimed one, and select it. "set200" and "set500" add 2 or 5 shots of every type
    /// from t2 to t6 without changing the selection. "barrier" and "heart" set flags or values, and
    /// any other key sends "Error".
    /// </summary>
    public void BuyItem(string tem)
    {
        // Single-type purchase: the same slot search as FreeChargeItem, with 10 shots.
        if (tem.Equals("t2") || tem.Equals("t3") || tem.Equals("t4")
            || tem.Equals("t5") || tem.Equals("t6"))
        {
            buy = false;
            GameObject.FindWithTag("GameManager").SendMessage("Buy");
            for (int i = 0; i < 6; i++)
            {
                if (PlayerPrefs.GetString("iBtn" + i) == tem)
                {
                    // Buying "t3" when slot 2 holds "t3" with 4 shots leaves 14 shots and selects
                    // "i3".
                    PlayerPrefs.SetInt("iBtnN" + i, PlayerPrefs.GetInt("iBtnN" + i) + 10);
                    ShopingItem = "";
                    useBtn = "i" + (i + 1);
                    uiBtAni = 1;
                    WeaponStyle = PlayerPrefs.GetString("iBtn" + i);
                    ThrowStone.setBall = true;
                    buy = true;
                    PlayerPrefs.SetString("buyed", "ok");
                    break;
                }
            }
            // When the same type is not owned, the first empty slot gets 10 shots.
            if (!buy)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (PlayerPrefs.GetString("iBtn" + i) == "")
                    {
                        PlayerPrefs.SetString("iBtn" + i, tem);
                        PlayerPrefs.SetInt("iBtnN" + i, 10);
                        ShopingItem = "";
                        useBtn = "i" + (i + 1);
                        uiBtAni = 1;
                        WeaponStyle = PlayerPrefs.GetString("iBtn" + i);
                        ThrowStone.setBall = true;
                        PlayerPrefs.SetString("buyed", "ok");
                        break;
                    }
                }
            }

            if (GameMain.lose)
            {
                GameMain.lose = false;
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("LaughStop");
            }
        }
        else if (tem.Equals("set200"))
        {
            // The outer loop builds keys "t2".."t6"; buy is reset for each type, so each one is
            // matched or placed on its own.
            GameObject.FindWithTag("GameManager").SendMessage("Buy");
            // Five types, each either topped up by 2 or placed in a free slot with 2 shots.
            for (int j = 2; j < 7; j++)
            {
                buy = false;
                for (int i = 0; i < 6; i++)
                {

                    if (PlayerPrefs.GetString("iBtn" + i) == "t" + j)
                    {
                        PlayerPrefs.SetInt("iBtnN" + i, PlayerPrefs.GetInt("iBtnN" + i) + 2);

                        buy = true;
                        PlayerPrefs.SetString("buyed", "ok");
                        break;

                    }
                }

                // A type with no matching slot claims the first empty one; with no empty slot,
                // that type gets nothing.
                if (!buy)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if (PlayerPrefs.GetString("iBtn" + i) == "")
                        {
                            PlayerPrefs.SetString("iBtn" + i, "t" + j);
                            PlayerPrefs.SetInt("iBtnN" + i, 2);
                            PlayerPrefs.SetString("buyed", "ok");
                            break;
                        }
                    }
                }
            }

            ShopingItem = "";

            if (GameMain.lose)
            {
                GameMain.lose = false;
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("LaughStop");
            }
        }

        else if (tem.Equals("set500"))
        {
            GameObject.FindWithTag("GameManager").SendMessage("Buy");
            for (int j = 2; j < 7; j++)
            {
                buy = false;
                for (int i = 0; i < 6; i++)
                {

                    if (PlayerPrefs.GetString("iBtn" + i) == "t" + j)
                    {
                        PlayerPrefs.SetInt("iBtnN" + i, PlayerPrefs.GetInt("iBtnN" + i) + 5);

                        buy = true;
                        PlayerPrefs.SetString("buyed", "ok");
                        break;

                    }
                }

                if (!buy)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if (PlayerPrefs.GetString("iBtn" + i) == "")
                        {
                            PlayerPrefs.SetString("iBtn" + i, "t" + j);
                            PlayerPrefs.SetInt("iBtnN" + i, 5);
                            PlayerPrefs.SetString("buyed", "ok");
                            break;
                        }
                    }
                }
            }

            ShopingItem = "";

            if (GameMain.lose)
            {
                GameMain.lose = false;
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("LaughStop");
            }
        }

        else if (tem.Equals("barrier"))
        {
            // Stores the "barbuy" flag in PlayerPrefs. In a stage scene (build index above 1) it
            // also tells the object tagged "barrier" "BuyBarrier", so that object must exist
            // there.
            PlayerPrefs.SetString("barbuy", "ok");
            GameObject.FindWithTag("GameManager").SendMessage("Buy");

            ShopingItem = "";
            PlayerPrefs.SetString("buyed", "ok");
            // Menu scenes skip the message, since only stage scenes are expected to have the
            // barrier object.
            if (Application.loadedLevel > 1)
            {
                GameObject.FindGameObjectWithTag("barrier").SendMessage("BuyBarrier");
            }
        }
        else if (tem.Equals("heart"))
        {
            // Hearts add 1000 to the PlayerPrefs value "ht" only when the heart system is on,
            // otherwise GameManager gets "Error".
            if (GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().heartsys)
            {
                PlayerPrefs.SetInt("ht", PlayerPrefs.GetInt("ht") + 1000);
                GameObject.FindWithTag("GameManager").SendMessage("Buy");
                ShopingItem = "";
                PlayerPrefs.SetString("buyed", "ok");
            }
            else
            {
                GameObject.FindWithTag("GameManager").SendMessage("Error");
            }
        }
        else {
            // Reached by "i4".."i6" and any unknown key.
            GameObject.FindWithTag("GameManager").SendMessage("Error");
        }
    }

    //오른쪽 옵션버튼 클릭시 
    private void OpMSAni()
    {
        // Bounce after the slide-out, at 500 px/s: down to −0.1 * opBtnSize, back up to 0, down to
        // −0.05 * opBtnSize, then up to 0, where phase 3 clamps it. With opBtnSize = 108 the dips
        // are 10.8 and 5.4 px.
        if (opMSC == 0)
        {
            option_MsoundYB = option_MsoundYB - (Time.deltaTime * 500);
            // Phase changes happen on the step that passes a limit, so the offset can overshoot it
            // by up to one step's movement before reversing.
            if (option_MsoundYB < -opBtnSize * 0.1f)
            {
                opMSC = 1;
            }
        }
        else if (opMSC == 1)
        {
            option_MsoundYB += Time.deltaTime * 500;
            if (option_MsoundYB > 0)
            {
                opMSC = 2;
            }
        }
        else if (opMSC == 2)
        {
            option_MsoundYB -= Time.deltaTime * 500;
            // The second dip is half as deep, which damps the bounce.
            if (option_MsoundYB < -opBtnSize * 0.05f)
            {
                opMSC = 3;
            }
        }
        else if (opMSC == 3)
        {
            // Phase 3 is final and holds the offset at 0 until the menu is fully closed and opMSC
            // is reset.
            option_MsoundYB += Time.deltaTime * 500;
            if (option_MsoundYB > 0)
            {
                option_MsoundYB = 0;
            }
        }
    }
}

/*
 * Holds the per-stage settings and shared state for one level and draws its HUD and result screens
 * with the immediate-mode GUI. Awake copies inspector values into static fields that other scripts
 * read and maps each weapon slot to a name. Start, which runs after every Awake, totals the weapon
 * count and caches digit pictures from the object tagged GameManager. Other code sets the static
 * win or lose flags and raises the score and used-weapon counters. FixedUpdate then runs the laugh
 * sound and the bobbing animation, while OnGUI draws the score digits, the result panel with
 * stars, or the bonus roll that Bonus drives and saves to PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// The scene needs an object tagged ubi and an object tagged GameManager that carries VelneDex and
/// GameOption components. Awake and Start use the results of these tag searches directly, and
/// FindGameObjectWithTag returns null when no object has the tag, so the member access after it
/// would throw.
/// </summary>
public class GameMain : MonoBehaviour
{//ゲームで共通する事が書いてあるスクリプト
	
	/// <summary>
	/// Copied into the static bWaepon1Num in Awake. WeaponSet then drops that copy to zero when
	/// BaseWeapon1 is Null, so an empty slot adds nothing to bWaeponMaxNum.
	/// </summary>
	public int BaseWeapon1Num = 3;//装備できる武器の数
	
	/// <summary>
	/// Same role for slot 2, zeroed when BaseWeapon2 is Null.
	/// </summary>
	public int BaseWeapon2Num = 3;
	
	public int BaseWeapon3Num = 3;
	
	/// <summary>
	/// Used as an inclusive bound: a clear with bWaeponUsed at or below this value, and no shop
	/// item, earns three stars.
	/// </summary>
	public int star3 = 1;//星を３にできる最大の武器使用数
	
	/// <summary>
	/// Used as an exclusive bound: bWaeponUsed below this value earns two stars, and at or above it
	/// one star. With star3 = 1 and star1 = 5, using 1 weapon gives three stars, 3 gives two, and 5
	/// gives one.
	/// </summary>
	public int star1 = 5;//星を１にできる最小の武器使用数
	
	public float DotDistence = 0.1f;//点線就の点の間隔を指定する
	
	/// <summary>
	/// Unity does not serialize a private field, so maxRange always starts from this value and
	/// cannot be changed in the inspector.
	/// </summary>
	private float MaxArrowScale = 6;//矢印の長さの上限
	
	/// <summary>
	/// Published through camzMax in Awake; the static copies are what other scripts read.
	/// </summary>
	public float CameraZoomMax = 5;//カメラのズームの大きさの上限

	public float CameraZoomMin = 3;//同下限

	/// <summary>
	/// Each LimitTime and Power pair is copied in Awake into the numbered statics: Base goes to
	/// limitTime1/atp1, Buck to 2, Iron to 3, Bomb to 4, Boo to 5 and Kite to 6. This is the same
	/// numbering as the t1 to t6 weapon names that WeaponSet assigns.
	/// </summary>
	public float Base_LimitTime = 2f;//弾をリセットする時間
	
	public float Base_Power = 600f;//武器に与えられる力
	
	public float Buck_LimitTime = 2f;
	
	public float Buck_Power = 600f;
	
	public float Iron_LimitTime = 2f;
	
	public float Iron_Power = 600f;
	
	public float Bomb_LimitTime = 2f;
	
	public float Bomb_Power = 600f;
	
	public float Boo_LimitTime = 2f;
	
	public float Boo_Power = 600f;
	
	public float Kite_LimitTime = 2f;
	
	public float Kite_Power = 600f;
	
	/// <summary>
	/// Static, so every script shares one flag and it outlives a scene load. Awake and Start clear
	/// it, other code sets it, and FixedUpdate clears it again when the option screen opens.
	/// </summary>
	public static bool win;//面クリアになっているかどうか判定

	/// <summary>
	/// FixedUpdate clears this whenever win is also true, so a win overrides a loss. It is also
	/// cleared when the option or shop screen opens.
	/// </summary>
	public static bool lose;//敵を倒せなかったことを判定

	/// <summary>
	/// True while FixedUpdate is running the win or lose animation.
	/// </summary>
	public static bool uiAniPlay;

	/// <summary>
	/// Countdown in seconds until the two result frames swap; it is reloaded with 0.2 after each
	/// swap.
	/// </summary>
	private float uiAniTime = 0.2f;

	/// <summary>
	/// Picks frame 1 or frame 2 of the lose pictures and sets the direction aniYpos drifts: true
	/// makes it grow, false makes it shrink.
	/// </summary>
	private bool loseAni = true;

	/// <summary>
	/// Blink countdown for the touch prompt on the bonus screen; tuchs flips each time it runs out.
	/// </summary>
	private float tt = 0.2f;

	/// <summary>
	/// Angle in degrees for the spinning bonus item. Bonus adds to it on every call, and it is
	/// never wrapped.
	/// </summary>
	private float rote;

	/// <summary>
	/// Stage number shown on the result panel. Start sets it from the loaded scene index: index
	/// minus 1 for the main game, minus 49 for the add-on, and otherwise it is left at 0.
	/// </summary>
	private int st;

	/// <summary>
	/// Ones digit of st, used only inside OnGUI.
	/// </summary>
	private int n;
	
	public BaseWeapon BaseWeapon1;//装備する武器を指定

	/// <summary>
	/// Holds t1 to t6 according to the weapon type, or an empty string for an empty slot.
	/// </summary>
	public static string bWaepon1;//装備する武器の名前

	public static int bWaepon1Num;//装備する武器の数

	public BaseWeapon BaseWeapon2;

	public static string bWaepon2;

	public static int bWaepon2Num;

	public BaseWeapon BaseWeapon3;

	public static string bWaepon3;

	public static int bWaepon3Num;

	/// <summary>
	/// Sum of the three slot counts, computed in Start after WeaponSet has zeroed empty slots. With
	/// counts 3 and 3 and one empty slot, it is 6.
	/// </summary>
	public static int bWaeponMaxNum;//装備できる最大数

	/// <summary>
	/// Reset in Start and counted up elsewhere. Each unused weapon is worth 10000 points in the
	/// final score, and fewer used weapons earn more stars.
	/// </summary>
	public static int bWaeponUsed;//使用した武器の数

	/// <summary>
	/// When true, the result screen gives at most two stars.
	/// </summary>
	public static bool useShopTem;

	/// <summary>
	/// Added to the unused-weapon bonus only in the main game; the add-on final score leaves it
	/// out.
	/// </summary>
	public static int score = 0;//面クリアのスコア
	
	public static float dotdis;//↑を格納する変数
	
	public static float maxRange;//↑を格納する変数
	
	public static float camzMax;
	
	public static float camzMin;
	
	/// <summary>
	/// Largest x passed to Xpos so far. It starts at 0, so values at or below 0 never move campMax.
	/// </summary>
	private float xPos;
	
	/// <summary>
	/// Kept 5 units behind the largest x seen by Xpos.
	/// </summary>
	public static float campMax;
	
	/// <summary>
	/// Set in Awake to the x position of the object tagged ubi.
	/// </summary>
	public static float campMin;
	
	public float UIPosX;//UIのXポジション
	
	public static float uiposx;//↑を格納する変数
	
	public float UIPosY;//UIのYポジション
	
	public static float uiposy;//↑を格納する変数
	
	/// <summary>
	/// Optional; FixedUpdate spins it only when it is assigned.
	/// </summary>
	public GameObject skyCam;
	
	/// <summary>
	/// limitTime1 to limitTime6 and atp1 to atp6 hold the per-weapon inspector values copied in
	/// Awake, numbered like the t1 to t6 weapon names.
	/// </summary>
	public static float limitTime1;
	
	public static float atp1;
	
	public static float limitTime2;
	
	public static float atp2;
	
	public static float limitTime3;
	
	public static float atp3;
	
	public static float limitTime4;
	
	public static float atp4;
	
	public static float limitTime5;
	
	public static float atp5;
	
	public static float limitTime6;
	
	public static float atp6;
	
	/// <summary>
	/// Win and lose pictures for the two characters. Each lose picture has two frames, swapped by
	/// loseAni.
	/// </summary>
	public Texture2D ubiWIn;
	
	public Texture2D ubiLose1;

	public Texture2D ubiLose2;

	public Texture2D zozoWIn;

	public Texture2D zozoLose1;

	public Texture2D zozoLose2;
	
	/// <summary>
	/// Background of the result panel; star and star_e are the filled and empty star pictures.
	/// </summary>
	public Texture2D scoreBack;
	
	public Texture2D star;
	
	public Texture2D star_e;

	/// <summary>
	/// Vertical offset of the result pictures. On a win the left picture moves down by it and the
	/// right one moves up, and on a loss the reverse. It rises and falls by about Screen.height/50
	/// each 0.2 s swing.
	/// </summary>
	private float aniYpos;

	/// <summary>
	/// Size and margins of the result pictures, fixed in Awake from the screen size.
	/// </summary>
	private float aniLabelX;

	private float aniLabelY;

	private float aniSideX;

	private float aniSideY;

	/// <summary>
	/// Ensures the Laugh message goes out once per win or loss; it is reset when neither flag is
	/// set.
	/// </summary>
	private bool sound;

	/// <summary>
	/// Static flag for the bonus roll screen. It is set on the first clear of every sixth stage and
	/// cleared by the press that follows a claim in Bonus.
	/// </summary>
	public static bool bonuss;

	/// <summary>
	/// bItem heads the bonus screen, bPaner frames the roll and bTouch is the blinking prompt. b2
	/// to b6 match the values that brandom can take.
	/// </summary>
	public Texture2D bItem;

	public Texture2D bTouch;

	public Texture2D bPaner;

	public Texture2D b2;

	public Texture2D b3;

	public Texture2D b4;

	public Texture2D b5;

	public Texture2D b6;

	/// <summary>
	/// 0 until Bonus makes its first roll, then an integer from 2 to 6 that names item t2 to t6.
	/// </summary>
	private int brandom;

	/// <summary>
	/// Seconds until the next roll. It starts at 0, so the first Bonus call rolls at once.
	/// </summary>
	private float bt;

	/// <summary>
	/// True once the bonus item has been claimed. It stops the rolling and the blinking and shows
	/// the spinning item.
	/// </summary>
	private bool md;

	/// <summary>
	/// Set when the button is released after the claim, so only a fresh press leaves the bonus
	/// screen.
	/// </summary>
	private bool rmd;

	/// <summary>
	/// Option-button size in pixels: the fraction from GameOption times the screen height. Every
	/// HUD score rectangle is measured in this unit.
	/// </summary>
	private float opbtnsize;

	/// <summary>
	/// Whether the touch prompt is visible at this moment.
	/// </summary>
	private bool tuchs;

	/// <summary>
	/// Ensures the final score is computed and saved once per clear, even though OnGUI runs many
	/// times.
	/// </summary>
	private bool scoreSet;

	/// <summary>
	/// Final score of this clear, set once by OnGUI.
	/// </summary>
	private int iscore;

	private int sumS;

	/// <summary>
	/// hscoren and scoren are the best and current scores while they are broken into digits. ss
	/// keeps the untouched value for the leading-digit checks.
	/// </summary>
	private int hscoren;

	private int scoren;

	private int ss;

	/// <summary>
	/// n0 to n9 are the digit pictures for the stage number, taken from VelneDex in Start.
	/// </summary>
	private Texture2D n1;

	private Texture2D n2;

	private Texture2D n3;

	private Texture2D n4;

	private Texture2D n5;

	private Texture2D n6;

	private Texture2D n7;

	private Texture2D n8;

	private Texture2D n9;

	private Texture2D n0;

	/// <summary>
	/// sn0 to sn9 draw the current score and hn0 to hn9 the best score; both sets come from
	/// GameOption in Start.
	/// </summary>
	private Texture2D sn1;

	private Texture2D sn2;

	private Texture2D sn3;

	private Texture2D sn4;

	private Texture2D sn5;

	private Texture2D sn6;

	private Texture2D sn7;

	private Texture2D sn8;

	private Texture2D sn9;

	private Texture2D sn0;

	private Texture2D hn1;

	private Texture2D hn2;

	private Texture2D hn3;

	private Texture2D hn4;

	private Texture2D hn5;

	private Texture2D hn6;

	private Texture2D hn7;

	private Texture2D hn8;

	private Texture2D hn9;

	private Texture2D hn0;

	/// <summary>
	/// Pictures for the labels of the two score rows; citem is the picture of the spinning bonus
	/// item.
	/// </summary>
	private Texture2D font_score;

	private Texture2D font_hscore;

	private Texture2D citem;

	/// <summary>
	/// Moves xPos forward only. With xPos at 8, x = 12 makes xPos 12 and campMax 7, and a later x =
	/// 10 changes nothing, so campMax never moves back.
	/// </summary>
	void Xpos(float x)
	{
		if (xPos < x)
		{
			xPos = x;

			campMax = xPos - 5;
		}
	}

	/// <summary>
	/// Runs after every Awake, so the slot counts it sums have already been settled by WeaponSet.
	/// </summary>
	void Start()
	{
		bWaeponMaxNum = bWaepon1Num + bWaepon2Num + bWaepon3Num;//装備できる最大数を算出

		bWaeponUsed = 0;//使用した武器の数

		useShopTem = false;
		
		// The ten stage digits come from VelneDex, and the score digits and labels from
		// GameOption, both on the same GameManager object. Each line repeats the tag search and
		// the GetComponent call.
		n1 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().n1;

		n2 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().n2;

		n3 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().n3;

		n4 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().n4;

		n5 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().n5;

		n6 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().n6;

		n7 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().n7;

		n8 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().n8;

		n9 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().n9;

		n0 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().n0;

		sn1 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().s1;

		sn2 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().s2;

		sn3 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().s3;

		sn4 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().s4;

		sn5 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().s5;

		sn6 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().s6;

		sn7 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().s7;

		sn8 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().s8;

		sn9 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().s9;

		sn0 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().s0;

		hn1 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().p1;

		hn2 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().p2;

		hn3 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().p3;

		hn4 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().p4;

		hn5 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().p5;

		hn6 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().p6;

		hn7 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().p7;

		hn8 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().p8;

		hn9 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().p9;

		hn0 = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().p0;

		font_score = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().sc;

		font_hscore = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().hsc;

		citem = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().citem;

		// Cleared here as well as in Awake, so a flag that any code set before this Start runs is
		// wiped.
		win = false;

		lose = false;

		sound = false;

		// With OptionButtonSize 0.1 and a 720-pixel-high screen, opbtnsize is 72, and the HUD
		// group starts 360 pixels from the right edge.
		opbtnsize = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().OptionButtonSize * Screen.height;

		// Main-game stage is the scene index minus 1 and add-on stage is the index minus 49. Scene
		// 12 gives 11 in the main game, and scene 60 gives 11 in the add-on.
		if (GameOption.addOnType == 0)
			st = Application.loadedLevel - 1;
		else if (GameOption.addOnType == 1)
			st = Application.loadedLevel - 49;
		
	}

	/// <summary>
	/// Maps each slot's type to t1 to t6 in the order Base, Buck, Iron, Bomb, Boomerang, Kite. Only
	/// the Null case touches the counts; every other type keeps the count that Awake copied.
	/// </summary>
	void WeaponSet()
	{
		//武器１の付与
		switch(BaseWeapon1)
		{
		case BaseWeapon.Base:
			bWaepon1 = "t1";
			break;
		case BaseWeapon.Buck:
			bWaepon1 = "t2";
			break;
		case BaseWeapon.Iron:
			bWaepon1 = "t3";
			break;
		case BaseWeapon.Bomb:
			bWaepon1 = "t4";
			break;
		case BaseWeapon.Boomerang:
			bWaepon1 = "t5";
			break;
		case BaseWeapon.Kite:
			bWaepon1 = "t6";
			break;
		// An empty slot gets an empty name and a count of 0, which keeps it out of bWaeponMaxNum
		// in Start.
		case BaseWeapon.Null:
			bWaepon1 = string.Empty;
			bWaepon1Num = 0;
			break;
		}
		
		switch(BaseWeapon2)
		{
		case BaseWeapon.Base:
			bWaepon2 = "t1";
			break;
		case BaseWeapon.Buck:
			bWaepon2 = "t2";
			break;
		case BaseWeapon.Iron:
			bWaepon2 = "t3";
			break;
		case BaseWeapon.Bomb:
			bWaepon2 = "t4";
			break;
		case BaseWeapon.Boomerang:
			bWaepon2 = "t5";
			break;
		case BaseWeapon.Kite:
			bWaepon2 = "t6";
			break;
		case BaseWeapon.Null:
			bWaepon2 = string.Empty;
			bWaepon2Num = 0;
			break;
		}
		
		switch(BaseWeapon3)
		{
		case BaseWeapon.Base:
			bWaepon3 = "t1";
			break;
		case BaseWeapon.Buck:
			bWaepon3 = "t2";
			break;
		case BaseWeapon.Iron:
			bWaepon3 = "t3";
			break;
		case BaseWeapon.Bomb:
			bWaepon3 = "t4";
			break;
		case BaseWeapon.Boomerang:
			bWaepon3 = "t5";
			break;
		case BaseWeapon.Kite:
			bWaepon3 = "t6";
			break;
		case BaseWeapon.Null:
			bWaepon3 = string.Empty;
			bWaepon3Num = 0;
			break;
		}
	}
	
	//明示的に呼ばれた際だけか、このゲームオブジェクトが作成された場合にのみ呼ばれる
	void Awake()
	{
		// The counts are set before WeaponSet runs because WeaponSet zeroes the count of an empty
		// slot. In the opposite order, the inspector count would overwrite that zero.
		bWaepon1Num = BaseWeapon1Num;//装備できる武器の数の確定
		
		bWaepon2Num = BaseWeapon2Num;
		
		bWaepon3Num = BaseWeapon3Num;
		
		WeaponSet();//装備する武器の確定
		
		dotdis = DotDistence;//緩衝材
		
		maxRange = MaxArrowScale;
		
		camzMax = CameraZoomMax;
		
		camzMin = CameraZoomMin;
		
		// campMin comes from the object tagged ubi, so the scene must contain one or this line
		// throws.
		campMin = GameObject.FindGameObjectWithTag("ubi").transform.position.x;
		
		uiposx = UIPosX;
		
		uiposy = UIPosY;
		
		limitTime1 = Base_LimitTime;
		
		atp1 = Base_Power;
		
		limitTime2 = Buck_LimitTime;
		
		atp2 = Buck_Power;
		
		limitTime3 = Iron_LimitTime;
		
		atp3 = Iron_Power;
		
		limitTime4 = Bomb_LimitTime;
		
		atp4 = Bomb_Power;
		
		limitTime5 = Boo_LimitTime;
		
		atp5 = Boo_Power;
		
		limitTime6 = Kite_LimitTime;
		
		atp6 = Kite_Power;

		// win, lose and score are static and outlive the previous scene, so they are cleared on
		// every load.
		win = false;
		
		lose = false;

		uiAniPlay = false;

		scoreSet = false;

		// Screen.width and Screen.height are integers, so these divisions truncate. A width of
		// 1001 gives 1001/8 = 125, times 3 = 375 pixels wide.
		aniLabelX = Screen.width / 8 * 3;

		aniLabelY = Screen.height / 2;

		// On an 800 by 600 screen the side margins come out as 53 and 100 pixels.
		aniSideX = Screen.width / 15;

		aniSideY = Screen.height / 6;

		score = 0;

		iscore = 0;
	}
	
	/// <summary>
	/// Runs for every GUI event, often several times a frame, so every style is rebuilt on each
	/// call. A style given no picture draws nothing, which is how leading places stay blank.
	/// </summary>
	void OnGUI()
	{
		// nn1 holds the tens digit of the stage number and nn2 the ones digit.
		GUIStyle nn1 = new GUIStyle();

		nn1.normal.background = n0;

		GUIStyle nn2 = new GUIStyle();//ここからステージ数表示に使われる変数

		nn2.normal.background = n1;

		GUIStyle ubiWinStyle = new GUIStyle();//ここからゲームオーバー表示に使われる変数

		ubiWinStyle.normal.background = ubiWIn;

		GUIStyle ubiLoseStyle = new GUIStyle();

		// The lose pictures swap between two frames each time FixedUpdate flips loseAni.
		if(loseAni)
			ubiLoseStyle.normal.background = ubiLose1;

		if(!loseAni)
			ubiLoseStyle.normal.background = ubiLose2;

		GUIStyle zozoWinStyle = new GUIStyle();

		zozoWinStyle.normal.background = zozoWIn;

		GUIStyle zozoLoseStyle = new GUIStyle();

		if(loseAni)
			zozoLoseStyle.normal.background = zozoLose1;

		if(!loseAni)
			zozoLoseStyle.normal.background = zozoLose2;

		GUIStyle ssBack = new GUIStyle();
		
		ssBack.normal.background = scoreBack;
		
		GUIStyle ssStar = new GUIStyle();
		
		ssStar.normal.background = star;

		GUIStyle ssStarE = new GUIStyle();

		ssStarE.normal.background = star_e;

		GUIStyle ssBonus = new GUIStyle();

		ssBonus.normal.background = bItem;

		GUIStyle ssBtouch = new GUIStyle();

		ssBtouch.normal.background = bTouch;

		GUIStyle ssBp = new GUIStyle();

		ssBp.normal.background = bPaner;

		// ssBn gets its picture from brandom further down; before the first roll it stays empty.
		GUIStyle ssBn = new GUIStyle();

		GUIStyle hscoreFont = new GUIStyle();

		hscoreFont.normal.background = font_hscore;

		GUIStyle scoreFont = new GUIStyle();

		scoreFont.normal.background = font_score;

		GUIStyle hnZero = new GUIStyle();

		hnZero.normal.background = hn0;

		// The higher-place styles start blank and are filled below only when the score is large
		// enough.
		GUIStyle hnTen = new GUIStyle();

		GUIStyle hnHundred = new GUIStyle();

		GUIStyle hnThousand = new GUIStyle();

		GUIStyle hnTenThousand = new GUIStyle();

		GUIStyle snZero = new GUIStyle();

		snZero.normal.background = sn0;

		GUIStyle snTen = new GUIStyle();

		GUIStyle snHundred = new GUIStyle();

		GUIStyle snThousand = new GUIStyle();

		GUIStyle snTenThousand = new GUIStyle();

		GUIStyle citems = new GUIStyle();

		citems.normal.background = citem;

		// Tens digit of st: 23 gives n2, and any st of 40 or more shows 4.
		if (st >= 40)
			nn1.normal.background = n4;
		else if (st >= 30)
			nn1.normal.background = n3;
		else if (st >= 20)
			nn1.normal.background = n2;
		else if (st >= 10)
			nn1.normal.background = n1;
		else if (st < 10)
			nn1.normal.background = n0;

		// Above 48 the ones digit is fixed to 8, and at 0 or below it shows 1. Otherwise it is st
		// % 10, so 23 gives n3 and 30 gives n0.
		if (st > 48)
		{
			nn2.normal.background = n8;
		}
		else if (st <= 0)//ここからステージクリア数に伴ったテクスチャを割り出すまで
		{
			nn2.normal.background = n1;
		}
		else
		{
			n = st % 10;
			
			switch(n)
			{
			case 0:
				nn2.normal.background = n0;
				break;
			case 1:
				nn2.normal.background = n1;
				break;
			case 2:
				nn2.normal.background = n2;
				break;
			case 3:
				nn2.normal.background = n3;
				break;
			case 4:
				nn2.normal.background = n4;
				break;
			case 5:
				nn2.normal.background = n5;
				break;
			case 6:
				nn2.normal.background = n6;
				break;
			case 7:
				nn2.normal.background = n7;
				break;
			case 8:
				nn2.normal.background = n8;
				break;
			case 9:
				nn2.normal.background = n9;
				break;
			}//ここまで
		}

		// While the stage is not won, a small best/current score box is drawn at the top right,
		// offset from the right edge by five option-button widths.
		if (!win)
		{
			GUI.BeginGroup (new Rect (Screen.width - opbtnsize * 5, GameOption.opBtnPosY, Screen.width, Screen.height));

			GUI.Label (new Rect (0, 0, opbtnsize * 2, opbtnsize / 2), string.Empty, hscoreFont);

			GUI.Label (new Rect (opbtnsize * 0.8f, opbtnsize / 2, opbtnsize * 1.2f, opbtnsize / 2.7f), string.Empty, scoreFont);

			// The saved best for this stage uses the key prefix score in the main game and
			// ad1_score in the add-on. A missing key reads as 0.
			if (GameOption.addOnType == 0)
			{
				hscoren = PlayerPrefs.GetInt("score" + (Application.loadedLevel - 1));

				ss = PlayerPrefs.GetInt("score" + (Application.loadedLevel - 1));
			}
			else if (GameOption.addOnType == 1)
			{
				hscoren = PlayerPrefs.GetInt("ad1_score" + (Application.loadedLevel - 49));
				
				ss = PlayerPrefs.GetInt("ad1_score" + (Application.loadedLevel - 49));
			}

			// ss keeps the full value to decide how many leading places to show, while hscoren
			// loses each place once it is drawn. 12350 traces as 1, then 2350 gives 2, 350 gives
			// 3, 50 gives 5, and the last place always shows 0.
			if (ss < 10000)
				hnTenThousand.normal.background = null;
			else
			{
				// Only 1 to 9 have cases here, so a value of 100000 or more leaves this place
				// blank.
				switch(hscoren / 10000)
				{
				case 1:
					hnTenThousand.normal.background = hn1;
					break;
				case 2:
					hnTenThousand.normal.background = hn2;
					break;
				case 3:
					hnTenThousand.normal.background = hn3;
					break;
				case 4:
					hnTenThousand.normal.background = hn4;
					break;
				case 5:
					hnTenThousand.normal.background = hn5;
					break;
				case 6:
					hnTenThousand.normal.background = hn6;
					break;
				case 7:
					hnTenThousand.normal.background = hn7;
					break;
				case 8:
					hnTenThousand.normal.background = hn8;
					break;
				case 9:
					hnTenThousand.normal.background = hn9;
					break;
				}
				
				// Same as hscoren % 10000; it leaves the lower four places.
				hscoren -= (hscoren / 10000) * 10000;
			}
			
			if (ss < 1000)
				hnThousand.normal.background = null;
			else
			{
				switch(hscoren / 1000)
				{
				case 1:
					hnThousand.normal.background = hn1;
					break;
				case 2:
					hnThousand.normal.background = hn2;
					break;
				case 3:
					hnThousand.normal.background = hn3;
					break;
				case 4:
					hnThousand.normal.background = hn4;
					break;
				case 5:
					hnThousand.normal.background = hn5;
					break;
				case 6:
					hnThousand.normal.background = hn6;
					break;
				case 7:
					hnThousand.normal.background = hn7;
					break;
				case 8:
					hnThousand.normal.background = hn8;
					break;
				case 9:
					hnThousand.normal.background = hn9;
					break;
				case 0:
					hnThousand.normal.background = hn0;
					break;
				}
				
				hscoren -= (hscoren / 1000) * 1000;
			}
			
			// Below 100 only the always-zero ones place shows, so a score of 0 reads as 0.
			if (ss < 100)
			{
				hnHundred.normal.background = null;

				hnTen.normal.background = null;
			}
			else
			{
				switch(hscoren / 100)
				{
				case 1:
					hnHundred.normal.background = hn1;
					break;
				case 2:
					hnHundred.normal.background = hn2;
					break;
				case 3:
					hnHundred.normal.background = hn3;
					break;
				case 4:
					hnHundred.normal.background = hn4;
					break;
				case 5:
					hnHundred.normal.background = hn5;
					break;
				case 6:
					hnHundred.normal.background = hn6;
					break;
				case 7:
					hnHundred.normal.background = hn7;
					break;
				case 8:
					hnHundred.normal.background = hn8;
					break;
				case 9:
					hnHundred.normal.background = hn9;
					break;
				case 0:
					hnHundred.normal.background = hn0;
					break;
				}
				
				hscoren -= (hscoren / 100) * 100;
				
				// The tens place shows 5 only when that digit is 5. Any other tens digit, such as
				// the 7 in 12370, is shown as 0.
				if ((hscoren/10) == 5)
					hnTen.normal.background = hn5;
				else
					hnTen.normal.background = hn0;
			}

			// Digits sit in five columns a quarter of opbtnsize wide, starting two opbtnsize from
			// the group's left edge. Blank styles keep the columns in place, so the digits stay
			// right-aligned.
			GUI.Label (new Rect (opbtnsize * 2, 0, opbtnsize / 4, opbtnsize / 2.7f), string.Empty, hnTenThousand);

			GUI.Label (new Rect (opbtnsize * 2 + opbtnsize / 4, 0, opbtnsize / 4, opbtnsize / 2.7f), string.Empty, hnThousand);

			GUI.Label (new Rect (opbtnsize * 2 + opbtnsize / 4 * 2, 0, opbtnsize / 4, opbtnsize / 2.7f), string.Empty, hnHundred);

			GUI.Label (new Rect (opbtnsize * 2 + opbtnsize / 4 * 3, 0, opbtnsize / 4, opbtnsize / 2.7f), string.Empty, hnTen);

			GUI.Label (new Rect (opbtnsize * 2 + opbtnsize / 4 * 4, 0, opbtnsize / 4, opbtnsize / 2.7f), string.Empty, hnZero);
			
			// The current score comes from the static score that other code raises during play.
			scoren = score;

			ss = score;
			
			if (ss < 10000)
				snTenThousand.normal.background = null;
			else
			{
				switch(scoren / 10000)
				{
				case 1:
					snTenThousand.normal.background = sn1;
					break;
				case 2:
					snTenThousand.normal.background = sn2;
					break;
				case 3:
					snTenThousand.normal.background = sn3;
					break;
				case 4:
					snTenThousand.normal.background = sn4;
					break;
				case 5:
					snTenThousand.normal.background = sn5;
					break;
				case 6:
					snTenThousand.normal.background = sn6;
					break;
				case 7:
					snTenThousand.normal.background = sn7;
					break;
				case 8:
					snTenThousand.normal.background = sn8;
					break;
				case 9:
					snTenThousand.normal.background = sn9;
					break;
				}
				
				scoren -= (scoren / 10000) * 10000;
			}
			
			if (ss < 1000)
				snThousand.normal.background = null;
			else
			{
				switch(scoren / 1000)
				{
				case 1:
					snThousand.normal.background = sn1;
					break;
				case 2:
					snThousand.normal.background = sn2;
					break;
				case 3:
					snThousand.normal.background = sn3;
					break;
				case 4:
					snThousand.normal.background = sn4;
					break;
				case 5:
					snThousand.normal.background = sn5;
					break;
				case 6:
					snThousand.normal.background = sn6;
					break;
				case 7:
					snThousand.normal.background = sn7;
					break;
				case 8:
					snThousand.normal.background = sn8;
					break;
				case 9:
					snThousand.normal.background = sn9;
					break;
				case 0:
					snThousand.normal.background = sn0;
					break;
				}
				
				scoren -= (scoren / 1000) * 1000;
			}
			
			// snTen is not blanked here, but as a freshly built style it has no picture anyway.
			if (ss < 100)
			{
				snHundred.normal.background = null;
			}
			else
			{
				switch(scoren / 100)
				{
				case 1:
					snHundred.normal.background = sn1;
					break;
				case 2:
					snHundred.normal.background = sn2;
					break;
				case 3:
					snHundred.normal.background = sn3;
					break;
				case 4:
					snHundred.normal.background = sn4;
					break;
				case 5:
					snHundred.normal.background = sn5;
					break;
				case 6:
					snHundred.normal.background = sn6;
					break;
				case 7:
					snHundred.normal.background = sn7;
					break;
				case 8:
					snHundred.normal.background = sn8;
					break;
				case 9:
					snHundred.normal.background = sn9;
					break;
				case 0:
					snHundred.normal.background = sn0;
					break;
				}
				
				scoren -= (scoren / 100) * 100;
				
				if ((scoren/10) == 5)
					snTen.normal.background = sn5;
				else
					snTen.normal.background = sn0;
			}

			// The current-score row sits half an option button below the best row.
			GUI.Label(new Rect(opbtnsize * 2, opbtnsize / 2, opbtnsize / 4, opbtnsize / 2.7f), string.Empty, snTenThousand);
			
			GUI.Label(new Rect(opbtnsize * 2 + opbtnsize / 4, opbtnsize / 2, opbtnsize / 4, opbtnsize / 2.7f), string.Empty, snThousand);
			
			GUI.Label(new Rect(opbtnsize * 2 + opbtnsize / 4 * 2, opbtnsize / 2, opbtnsize / 4, opbtnsize / 2.7f), string.Empty, snHundred);
			
			GUI.Label(new Rect(opbtnsize * 2 + opbtnsize / 4 * 3, opbtnsize / 2, opbtnsize / 4, opbtnsize / 2.7f), string.Empty, snTen);
			
			GUI.Label(new Rect(opbtnsize * 2 + opbtnsize / 4 * 4, opbtnsize / 2, opbtnsize / 4, opbtnsize / 2.7f), string.Empty, snZero);
			
			GUI.EndGroup();
		}
		
		//以下、クリア、リザルトの表示
		if(lose)
		{
			// On a loss the left character bobs in its lose frames while the right one shows its
			// win picture, and the two move opposite ways by aniYpos.
			GUI.Label(new Rect(aniSideX, aniSideY - aniYpos, aniLabelX, aniLabelY), string.Empty, ubiLoseStyle);

			GUI.Label(new Rect(Screen.width - aniSideX - aniLabelX, aniSideY + aniYpos, aniLabelX, aniLabelY), string.Empty, zozoWinStyle);

		}
		
		if(win)
		{
			// On a win the roles swap: the left character shows its win picture and the right one
			// its lose frames.
			GUI.Label(new Rect(aniSideX, aniSideY + aniYpos, aniLabelX, aniLabelY), string.Empty, ubiWinStyle);

			GUI.Label(new Rect(Screen.width - aniSideX - aniLabelX, aniSideY - aniYpos, aniLabelX, aniLabelY), string.Empty, zozoLoseStyle);

			// Main-game branch; the add-on branch below repeats it with ad1_ keys and the scene
			// index minus 49.
			if (GameOption.addOnType == 0)
			{
				//最大到達ステージの算出
				if (PlayerPrefs.GetInt ("stage") < Application.loadedLevel)//ここから
				{
					// Saved progress only grows. A first clear of a scene whose index minus 1 is a
					// multiple of 6 opens the bonus roll, so scenes 1, 7, 13 and so on. Replaying
					// a stage already cleared never reopens it.
					PlayerPrefs.SetInt ("stage", Application.loadedLevel);

					if ((((Application.loadedLevel - 1) % 6) == 0))
						bonuss = true;
				}//ここまで

				// While bonuss is set, the bonus roll takes the place of the result panel. Once
				// Bonus clears it, later GUI calls draw the score panel.
				if (bonuss)
				{
					// Bonus is called from OnGUI, so it runs on every GUI event rather than once a
					// frame.
					Bonus();

					// yAdd walks down the screen: first the title, then the frame, then the prompt
					// a quarter of the width lower. The integer screen size truncates each of
					// these steps.
					float yAdd = Screen.height / 10;
					
					float xPos = Screen.width / 2;

					// The title is a sixth of the screen width wide and centred on xPos.
					GUI.Label(new Rect(xPos - Screen.width / 12, yAdd, Screen.width / 6, Screen.width / 18), string.Empty, ssBonus);
					
					// yAdd moves down a fifteenth of the width, which places the frame just under
					// the title.
					yAdd += Screen.width / 15;

					GUI.Label(new Rect(xPos - Screen.width / 10, yAdd, Screen.width / 5, Screen.width / 5), string.Empty, ssBp);

					if(md)
					{
						// The rotation is applied around the frame's centre and then undone with
						// the same pivot, so later GUI calls are not rotated.
						GUIUtility.RotateAroundPivot(rote, new Vector2(xPos, yAdd + Screen.width / 10));

						GUI.Label(new Rect(xPos - Screen.width / 11, yAdd + Screen.width / 10 - Screen.width / 11, Screen.width / 5.5f, Screen.width / 5.5f), string.Empty, citems);

						GUIUtility.RotateAroundPivot(-rote, new Vector2(xPos, yAdd + Screen.width / 10));
					}
					
					yAdd += Screen.width / 4;

					// The prompt shows only while tuchs is true, which FixedUpdate toggles to make
					// it blink.
					if(tuchs)
						GUI.Label(new Rect(xPos - Screen.width / 8, yAdd, Screen.width / 4, Screen.width / 15), string.Empty, ssBtouch);
					
					// yAdd steps back, so the rolled-item icon is placed relative to the frame
					// rather than the prompt.
					yAdd -= Screen.width / 4;

					// brandom from 2 to 6 picks the matching picture. At 0, before the first roll,
					// no case matches and nothing is drawn.
					switch(brandom)
					{
					case 2:
						ssBn.normal.background = b2;
						break;
					case 3:
						ssBn.normal.background = b3;
						break;
					case 4:
						ssBn.normal.background = b4;
						break;
					case 5:
						ssBn.normal.background = b5;
						break;
					case 6:
						ssBn.normal.background = b6;
						break;
					}

					// The icon is six percent of the screen width, 48 pixels on an 800-pixel
					// screen, and is drawn one icon size below the frame's top.
					float iSize = Screen.width * 0.1f * 0.6f;

					GUI.Label(new Rect(xPos - iSize / 2, yAdd + iSize, iSize, iSize), string.Empty, ssBn);
				}
				else if(!bonuss)
				{
					// Computed once as score plus 10000 for each unused weapon. With 6 allowed, 2
					// used and a score of 350, iscore is 40350, and it is saved only if it beats
					// the stored best.
					if(!scoreSet)
					{
						iscore = score + ((bWaeponMaxNum - bWaeponUsed) * 10000);

						if (iscore > PlayerPrefs.GetInt("score" + (Application.loadedLevel - 1)))
							PlayerPrefs.SetInt("score" + (Application.loadedLevel - 1), iscore);

						scoreSet = true;
					}

					// Result panel: a square whose side is Screen.height/2.5. It is placed
					// height/5 left of centre so that it is centred, with its top at height/6.
					GUI.BeginGroup (new Rect (Screen.width / 2 - Screen.height / 5, Screen.height / 2 - Screen.height / 3, Screen.height / 2.5f, Screen.height / 2.5f));

					GUI.Label(new Rect(0, 0, Screen.height / 2.5f, Screen.height / 2.5f), string.Empty, ssBack);

					// Stages below 10 show one digit; the rest show tens and ones.
					if (Application.loadedLevel - 1 < 10)
						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2, Screen.height / 2.5f / 15f, Screen.height / 2.5f / 8f, Screen.height / 2.5f / 6), string.Empty, nn2);
					else
					{
						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2, Screen.height / 2.5f / 15f, Screen.height / 2.5f / 8f, Screen.height / 2.5f / 6), string.Empty, nn1);

						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2 + Screen.height / 2.5f / 8f, Screen.height / 2.5f / 15f, Screen.height / 2.5f / 8f, Screen.height / 2.5f / 6), string.Empty, nn2);
					}

					// The best score is read after the save above, so it already includes this
					// clear when that clear set a new record.
					hscoren = PlayerPrefs.GetInt("score" + (Application.loadedLevel - 1));

					scoren = iscore;

					ss = PlayerPrefs.GetInt("score" + (Application.loadedLevel - 1));

					if (ss < 10000)
						hnTenThousand.normal.background = null;
					else
					{
						switch(hscoren / 10000)
						{
						case 1:
							hnTenThousand.normal.background = hn1;
							break;
						case 2:
							hnTenThousand.normal.background = hn2;
							break;
						case 3:
							hnTenThousand.normal.background = hn3;
							break;
						case 4:
							hnTenThousand.normal.background = hn4;
							break;
						case 5:
							hnTenThousand.normal.background = hn5;
							break;
						case 6:
							hnTenThousand.normal.background = hn6;
							break;
						case 7:
							hnTenThousand.normal.background = hn7;
							break;
						case 8:
							hnTenThousand.normal.background = hn8;
							break;
						case 9:
							hnTenThousand.normal.background = hn9;
							break;
						}
						
						hscoren -= (hscoren / 10000) * 10000;
					}
					
					if (ss < 1000)
						hnThousand.normal.background = null;
					else
					{
						switch(hscoren / 1000)
						{
						case 1:
							hnThousand.normal.background = hn1;
							break;
						case 2:
							hnThousand.normal.background = hn2;
							break;
						case 3:
							hnThousand.normal.background = hn3;
							break;
						case 4:
							hnThousand.normal.background = hn4;
							break;
						case 5:
							hnThousand.normal.background = hn5;
							break;
						case 6:
							hnThousand.normal.background = hn6;
							break;
						case 7:
							hnThousand.normal.background = hn7;
							break;
						case 8:
							hnThousand.normal.background = hn8;
							break;
						case 9:
							hnThousand.normal.background = hn9;
							break;
						case 0:
							hnThousand.normal.background = hn0;
							break;
						}
						
						hscoren -= (hscoren / 1000) * 1000;
					}
					
					if (ss < 100)
					{
						hnHundred.normal.background = null;

						hnTen.normal.background = null;
					}
					else
					{
						switch(hscoren / 100)
						{
						case 1:
							hnHundred.normal.background = hn1;
							break;
						case 2:
							hnHundred.normal.background = hn2;
							break;
						case 3:
							hnHundred.normal.background = hn3;
							break;
						case 4:
							hnHundred.normal.background = hn4;
							break;
						case 5:
							hnHundred.normal.background = hn5;
							break;
						case 6:
							hnHundred.normal.background = hn6;
							break;
						case 7:
							hnHundred.normal.background = hn7;
							break;
						case 8:
							hnHundred.normal.background = hn8;
							break;
						case 9:
							hnHundred.normal.background = hn9;
							break;
						case 0:
							hnHundred.normal.background = hn0;
							break;
						}
						
						hscoren -= (hscoren / 100) * 100;
						
						if ((hscoren/10) == 5)
							hnTen.normal.background = hn5;
						else
							hnTen.normal.background = hn0;
					}

					// ss now switches to iscore to decide the leading places of the current row.
					ss = iscore;
					
					if (ss < 10000)
						snTenThousand.normal.background = null;
					else
					{
						switch(scoren / 10000)
						{
						case 1:
							snTenThousand.normal.background = sn1;
							break;
						case 2:
							snTenThousand.normal.background = sn2;
							break;
						case 3:
							snTenThousand.normal.background = sn3;
							break;
						case 4:
							snTenThousand.normal.background = sn4;
							break;
						case 5:
							snTenThousand.normal.background = sn5;
							break;
						case 6:
							snTenThousand.normal.background = sn6;
							break;
						case 7:
							snTenThousand.normal.background = sn7;
							break;
						case 8:
							snTenThousand.normal.background = sn8;
							break;
						case 9:
							snTenThousand.normal.background = sn9;
							break;
						}
						
						scoren -= (scoren / 10000) * 10000;
					}
					
					if (ss < 1000)
						snThousand.normal.background = null;
					else
					{
						switch(scoren / 1000)
						{
						case 1:
							snThousand.normal.background = sn1;
							break;
						case 2:
							snThousand.normal.background = sn2;
							break;
						case 3:
							snThousand.normal.background = sn3;
							break;
						case 4:
							snThousand.normal.background = sn4;
							break;
						case 5:
							snThousand.normal.background = sn5;
							break;
						case 6:
							snThousand.normal.background = sn6;
							break;
						case 7:
							snThousand.normal.background = sn7;
							break;
						case 8:
							snThousand.normal.background = sn8;
							break;
						case 9:
							snThousand.normal.background = sn9;
							break;
						case 0:
							snThousand.normal.background = sn0;
							break;
						}
						
						scoren -= (scoren / 1000) * 1000;
					}
					
					if (ss < 100)
					{
						snHundred.normal.background = null;
					}
					else
					{
						switch(scoren / 100)
						{
						case 1:
							snHundred.normal.background = sn1;
							break;
						case 2:
							snHundred.normal.background = sn2;
							break;
						case 3:
							snHundred.normal.background = sn3;
							break;
						case 4:
							snHundred.normal.background = sn4;
							break;
						case 5:
							snHundred.normal.background = sn5;
							break;
						case 6:
							snHundred.normal.background = sn6;
							break;
						case 7:
							snHundred.normal.background = sn7;
							break;
						case 8:
							snHundred.normal.background = sn8;
							break;
						case 9:
							snHundred.normal.background = sn9;
							break;
						case 0:
							snHundred.normal.background = sn0;
							break;
						}
						
						scoren -= (scoren / 100) * 100;
						
						if ((scoren/10) == 5)
							snTen.normal.background = sn5;
						else
							snTen.normal.background = sn0;
					}

					// Rows shift right as they get shorter so they stay roughly centred. With side
					// = Screen.height/2.5, five digits start at side/1.9, four at side/2 plus one
					// column, and three at side/2.2 plus two columns.
					if (PlayerPrefs.GetInt("score" + (Application.loadedLevel - 1)) >= 10000) {
                            GUI.Label (new Rect (Screen.height / 2.5f / 1.9f,
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f, 
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, hnTenThousand);
							
							GUI.Label (new Rect (Screen.height / 2.5f / 1.9f + Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, hnThousand);
							
							GUI.Label(new Rect (Screen.height / 2.5f / 1.9f + Screen.height / 2.5f / 12f * 2f, 
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, hnHundred);
							
							GUI.Label(new Rect (Screen.height / 2.5f / 1.9f + Screen.height / 2.5f / 12f * 3f,
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, hnTen);
							
							GUI.Label(new Rect (Screen.height / 2.5f / 1.9f + Screen.height / 2.5f / 12f * 4f, 
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, hnZero);
                    }
                    else if (PlayerPrefs.GetInt("score" + (Application.loadedLevel - 1)) >= 1000) {
							GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f, 
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, hnThousand);
	                        
							GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 2f, 
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, hnHundred);

							GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 3f,
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, hnTen);
							
							GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 4f, 
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, hnZero);
                    } else {
							GUI.Label (new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 2f,
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f, 
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, hnHundred);
							
							GUI.Label (new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 3f,
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, hnTen);
							
							GUI.Label (new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 4f, 
							                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, hnZero);
                    }

					// Same layout for the current score, one row lower at side/1.9.
					if (iscore >= 10000) {
							GUI.Label (new Rect (Screen.height / 2.5f / 1.9f,
							                Screen.height / 2.5f / 1.9f, 
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, snTenThousand);
	                        
							GUI.Label (new Rect (Screen.height / 2.5f / 1.9f + Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 1.9f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, snThousand);

							GUI.Label(new Rect (Screen.height / 2.5f / 1.9f + Screen.height / 2.5f / 12f * 2f, 
							                Screen.height / 2.5f / 1.9f,
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, snHundred);
							
							GUI.Label (new Rect (Screen.height / 2.5f / 1.9f + Screen.height / 2.5f / 12f * 3f,
							                Screen.height / 2.5f / 1.9f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, snTen);
							
							GUI.Label(new Rect (Screen.height / 2.5f / 1.9f + Screen.height / 2.5f / 12f * 4f, 
							                Screen.height / 2.5f / 1.9f,
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, snZero);
                    } else if (iscore >= 1000) {
							GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 1.9f, 
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, snThousand);
	                        
							GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 2f, 
							                Screen.height / 2.5f / 1.9f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, snHundred);

							GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 3f,
							                Screen.height / 2.5f / 1.9f,
							                Screen.height / 2.5f / 12f, 
							                Screen.height / 2.5f / 8f), string.Empty, snTen);
							
							GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 4f,
							                Screen.height / 2.5f / 1.9f, 
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, snZero);
                    } else {
							GUI.Label(new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 2f,
							                Screen.height / 2.5f / 1.9f,
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, snHundred);
							
							GUI.Label(new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 3f,
							                Screen.height / 2.5f / 1.9f, 
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, snTen);
							
							GUI.Label(new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 4f,
							                Screen.height / 2.5f / 1.9f,
							                Screen.height / 2.5f / 12f,
							                Screen.height / 2.5f / 8f), string.Empty, snZero);
                    }
					
					// The first star is always filled; the other two depend on the weapons used
					// and on shop items.
					GUI.Label(new Rect((Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2, Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStar);

					// Three stars are written unconditionally. The two-star and one-star branches
					// only raise the saved value, so a stored rating never drops.
					if (bWaeponUsed <= star3 && !useShopTem)     //☆３
					{
						GUI.Label(new Rect(Screen.height / 2.5f / 3 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2, Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStar);

						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2, Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStar);

						// The key is the stage index followed by star, for example 11star for
						// scene 12.
						PlayerPrefs.SetInt(Application.loadedLevel - 1 + "star", 3);
					}
					else if (bWaeponUsed < star1 || useShopTem)    //☆２
					{
						GUI.Label(new Rect(Screen.height / 2.5f / 3 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2, Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStar);

						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2, Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStarE);

						if(PlayerPrefs.GetInt(Application.loadedLevel - 1 + "star") < 3)
							PlayerPrefs.SetInt(Application.loadedLevel - 1 + "star", 2);
					}
					else    //☆１
					{
						GUI.Label(new Rect(Screen.height / 2.5f / 3 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2, Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStarE);

						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2, Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStarE);

						if(PlayerPrefs.GetInt(Application.loadedLevel - 1 + "star") < 2)
							PlayerPrefs.SetInt(Application.loadedLevel - 1 + "star", 1);
					}

					GUI.EndGroup ();
				}
			}
			
			// Add-on branch. Saved progress is stored as the index minus 48, one more than the
			// stage number, while the bonus check uses the index minus 49, so scene 49 saves 1 and
			// opens a bonus.
			if (GameOption.addOnType == 1)
			{
				//最大到達ステージの算出
				if (PlayerPrefs.GetInt ("ad1_stage") < Application.loadedLevel - 48)
				{
					PlayerPrefs.SetInt ("ad1_stage", Application.loadedLevel - 48);

					if ((((Application.loadedLevel - 49) % 6) == 0))
						bonuss = true;
				}
				
				if (bonuss)
				{
					Bonus();
					
					float yAdd = Screen.height / 10;
					
					float xPos = Screen.width / 2;
					
					GUI.Label(new Rect(xPos - Screen.width / 12, yAdd, Screen.width / 6, Screen.width / 18), string.Empty, ssBonus);
					
					yAdd += Screen.width / 15;
					
					GUI.Label(new Rect(xPos - Screen.width / 10, yAdd, Screen.width / 5, Screen.width / 5), string.Empty, ssBp);
					
					if(md)
					{
						GUIUtility.RotateAroundPivot(rote, new Vector2(xPos, yAdd + Screen.width / 10));
						
						GUI.Label(new Rect(xPos - Screen.width / 11, yAdd + Screen.width / 10 - Screen.width / 11, Screen.width / 5.5f, Screen.width / 5.5f), string.Empty, citems);
						
						GUIUtility.RotateAroundPivot(-rote, new Vector2(xPos, yAdd + Screen.width / 10));
					}
					
					yAdd += Screen.width / 4;
					
					if(tuchs)
						GUI.Label(new Rect(xPos - Screen.width / 8, yAdd, Screen.width / 4, Screen.width / 15), string.Empty, ssBtouch);
					
					yAdd -= Screen.width / 4;
					
					switch(brandom)
					{
					case 2:
						ssBn.normal.background = b2;
						break;
					case 3:
						ssBn.normal.background = b3;
						break;
					case 4:
						ssBn.normal.background = b4;
						break;
					case 5:
						ssBn.normal.background = b5;
						break;
					case 6:
						ssBn.normal.background = b6;
						break;
					}
					
					float iSize = Screen.width * 0.1f * 0.6f;
					
					GUI.Label(new Rect(xPos - iSize / 2, yAdd + iSize, iSize, iSize), string.Empty, ssBn);
				}
				// This is a plain if, not an else-if. On the GUI call where Bonus clears bonuss,
				// the result panel is therefore drawn in that same call.
				if(!bonuss)
				{
					if(!scoreSet)
					{
						// The add-on score counts only unused weapons and does not add the play
						// score: 6 allowed and 2 used gives 40000.
						iscore = 0 + ((bWaeponMaxNum - bWaeponUsed) * 10000);

						if (iscore > PlayerPrefs.GetInt("ad1_score" + (Application.loadedLevel - 49)))
							PlayerPrefs.SetInt("ad1_score" + (Application.loadedLevel - 49), iscore);

						scoreSet = true;
					}

					GUI.BeginGroup (new Rect (Screen.width / 2 - Screen.height / 5, Screen.height / 2 - Screen.height / 3, Screen.height / 2.5f, Screen.height / 2.5f));
					
					GUI.Label(new Rect(0, 0, Screen.height / 2.5f, Screen.height / 2.5f), string.Empty, ssBack);
					
					// Add-on stage numbers are the index minus 49; below 10 they show one digit.
					if (Application.loadedLevel - 49 < 10)
						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2, Screen.height / 2.5f / 15f, Screen.height / 2.5f / 8f, Screen.height / 2.5f / 6), string.Empty, nn2);
					else
					{
						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2, Screen.height / 2.5f / 15f, Screen.height / 2.5f / 8f, Screen.height / 2.5f / 6), string.Empty, nn1);

						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2 + Screen.height / 2.5f / 8f, Screen.height / 2.5f / 15f, Screen.height / 2.5f / 8f, Screen.height / 2.5f / 6), string.Empty, nn2);
					}

					// Read after the save above, so a new record shows as the best right away.
					hscoren = PlayerPrefs.GetInt("ad1_score" + (Application.loadedLevel - 49));

					scoren = iscore;

					ss = PlayerPrefs.GetInt("ad1_score" + (Application.loadedLevel - 49));
					
					if (ss < 10000)
						hnTenThousand.normal.background = null;
					else
					{
						switch(hscoren / 10000)
						{
						case 1:
							hnTenThousand.normal.background = hn1;
							break;
						case 2:
							hnTenThousand.normal.background = hn2;
							break;
						case 3:
							hnTenThousand.normal.background = hn3;
							break;
						case 4:
							hnTenThousand.normal.background = hn4;
							break;
						case 5:
							hnTenThousand.normal.background = hn5;
							break;
						case 6:
							hnTenThousand.normal.background = hn6;
							break;
						case 7:
							hnTenThousand.normal.background = hn7;
							break;
						case 8:
							hnTenThousand.normal.background = hn8;
							break;
						case 9:
							hnTenThousand.normal.background = hn9;
							break;
						}
						
						hscoren -= (hscoren / 10000) * 10000;
					}
					
					if (ss < 1000)
						hnThousand.normal.background = null;
					else
					{
						switch(hscoren / 1000)
						{
						case 1:
							hnThousand.normal.background = hn1;
							break;
						case 2:
							hnThousand.normal.background = hn2;
							break;
						case 3:
							hnThousand.normal.background = hn3;
							break;
						case 4:
							hnThousand.normal.background = hn4;
							break;
						case 5:
							hnThousand.normal.background = hn5;
							break;
						case 6:
							hnThousand.normal.background = hn6;
							break;
						case 7:
							hnThousand.normal.background = hn7;
							break;
						case 8:
							hnThousand.normal.background = hn8;
							break;
						case 9:
							hnThousand.normal.background = hn9;
							break;
						case 0:
							hnThousand.normal.background = hn0;
							break;
						}
						
						hscoren -= (hscoren / 1000) * 1000;
					}
					
					if (ss < 100)
					{
						hnHundred.normal.background = null;

						hnTen.normal.background = null;
					}
					else
					{
						switch(hscoren / 100)
						{
						case 1:
							hnHundred.normal.background = hn1;
							break;
						case 2:
							hnHundred.normal.background = hn2;
							break;
						case 3:
							hnHundred.normal.background = hn3;
							break;
						case 4:
							hnHundred.normal.background = hn4;
							break;
						case 5:
							hnHundred.normal.background = hn5;
							break;
						case 6:
							hnHundred.normal.background = hn6;
							break;
						case 7:
							hnHundred.normal.background = hn7;
							break;
						case 8:
							hnHundred.normal.background = hn8;
							break;
						case 9:
							hnHundred.normal.background = hn9;
							break;
						case 0:
							hnHundred.normal.background = hn0;
							break;
						}
						
						hscoren -= (hscoren / 100) * 100;
						
						if ((hscoren/10) == 5)
							hnTen.normal.background = hn5;
						else
							hnTen.normal.background = hn0;
					}
					
					ss = iscore;
					
					if (ss < 10000)
						snTenThousand.normal.background = null;
					else
					{
						switch(scoren / 10000)
						{
						case 1:
							snTenThousand.normal.background = sn1;
							break;
						case 2:
							snTenThousand.normal.background = sn2;
							break;
						case 3:
							snTenThousand.normal.background = sn3;
							break;
						case 4:
							snTenThousand.normal.background = sn4;
							break;
						case 5:
							snTenThousand.normal.background = sn5;
							break;
						case 6:
							snTenThousand.normal.background = sn6;
							break;
						case 7:
							snTenThousand.normal.background = sn7;
							break;
						case 8:
							snTenThousand.normal.background = sn8;
							break;
						case 9:
							snTenThousand.normal.background = sn9;
							break;
						}
						
						scoren -= (scoren / 10000) * 10000;
					}
					
					if (ss < 1000)
						snThousand.normal.background = null;
					else
					{
						switch(scoren / 1000)
						{
						case 1:
							snThousand.normal.background = sn1;
							break;
						case 2:
							snThousand.normal.background = sn2;
							break;
						case 3:
							snThousand.normal.background = sn3;
							break;
						case 4:
							snThousand.normal.background = sn4;
							break;
						case 5:
							snThousand.normal.background = sn5;
							break;
						case 6:
							snThousand.normal.background = sn6;
							break;
						case 7:
							snThousand.normal.background = sn7;
							break;
						case 8:
							snThousand.normal.background = sn8;
							break;
						case 9:
							snThousand.normal.background = sn9;
							break;
						case 0:
							snThousand.normal.background = sn0;
							break;
						}
						
						scoren -= (scoren / 1000) * 1000;
					}
					
					if (ss < 100)
					{
						snHundred.normal.background = null;
					}
					else
					{
						switch(scoren / 100)
						{
						case 1:
							snHundred.normal.background = sn1;
							break;
						case 2:
							snHundred.normal.background = sn2;
							break;
						case 3:
							snHundred.normal.background = sn3;
							break;
						case 4:
							snHundred.normal.background = sn4;
							break;
						case 5:
							snHundred.normal.background = sn5;
							break;
						case 6:
							snHundred.normal.background = sn6;
							break;
						case 7:
							snHundred.normal.background = sn7;
							break;
						case 8:
							snHundred.normal.background = sn8;
							break;
						case 9:
							snHundred.normal.background = sn9;
							break;
						case 0:
							snHundred.normal.background = sn0;
							break;
						}
						
						scoren -= (scoren / 100) * 100;
						
						if ((scoren/10) == 5)
							snTen.normal.background = sn5;
						else
							snTen.normal.background = sn0;
					}

					// Five-digit rows start at side/1.8 here, not at side/1.9 as in the main game.
					if (PlayerPrefs.GetInt("ad1_score" + (Application.loadedLevel - 49)) >= 10000) {
						GUI.Label (new Rect (Screen.height / 2.5f / 1.8f,
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f, 
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, hnTenThousand);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 1.8f + Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f, 
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, hnThousand);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 1.8f + Screen.height / 2.5f / 12f * 2f,
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f, 
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, hnHundred);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 1.8f + Screen.height / 2.5f / 12f * 3f, 
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f, 
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, hnTen);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 1.8f + Screen.height / 2.5f / 12f * 4f,
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, hnZero);
					}
					else if (PlayerPrefs.GetInt("ad1_score" + (Application.loadedLevel - 49)) >= 1000) {
						GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f, 
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, hnThousand);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 2f, 
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f, 
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, hnHundred);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 3f, 
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f, 
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, hnTen);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 4f,
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, hnZero);
					} else {
					GUI.Label(new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 2f,
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, hnHundred);
						
						GUI.Label(new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 3f,
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, hnTen);
						
						GUI.Label(new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 4f, 
						                Screen.height / 2.5f / 2f - Screen.height / 2.5f / 7f,
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, hnZero);
					}
					
					if (iscore >= 10000) {
						GUI.Label (new Rect (Screen.height / 2.5f / 1.8f,
						                Screen.height / 2.5f / 1.9f,
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, snTenThousand);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 1.8f + Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 1.9f, 
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, snThousand);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 1.8f + Screen.height / 2.5f / 12f * 2f,
						                Screen.height / 2.5f / 1.9f,
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, snHundred);
						
						GUI.Label(new Rect (Screen.height / 2.5f / 1.8f + Screen.height / 2.5f / 12f * 3f, 
						                Screen.height / 2.5f / 1.9f,
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, snTen);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 1.8f + Screen.height / 2.5f / 12f * 4f, 
						                Screen.height / 2.5f / 1.9f,
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, snZero);
					} else if (iscore >= 1000) {
						GUI.Label(new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 1.9f,
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, snThousand);
						
						GUI.Label(new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 2f, 
						                Screen.height / 2.5f / 1.9f,
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, snHundred);
						
						GUI.Label(new Rect (Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 3f,
						                Screen.height / 2.5f / 1.9f,
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, snTen);
						
						GUI.Label(new Rect(Screen.height / 2.5f / 2f + Screen.height / 2.5f / 12f * 4f,
						                Screen.height / 2.5f / 1.9f,
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, snZero);
					} else {
						GUI.Label (new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 2f, 
						                Screen.height / 2.5f / 1.9f, 
						                Screen.height / 2.5f / 12f,
						                Screen.height / 2.5f / 8f), string.Empty, snHundred);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 3f,
						                Screen.height / 2.5f / 1.9f,
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, snTen);
						
						GUI.Label (new Rect (Screen.height / 2.5f / 2.2f + Screen.height / 2.5f / 12f * 4f, 
						                Screen.height / 2.5f / 1.9f, 
						                Screen.height / 2.5f / 12f, 
						                Screen.height / 2.5f / 8f), string.Empty, snZero);
					}
					
					// Star rules match the main game; only the saved keys differ.
					GUI.Label (new Rect ((Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2, Screen.height / 2.5f / 4 * 2.8f,
					                    Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStar);

					if (bWaeponUsed <= star3 && !useShopTem)     //☆３
					{
						GUI.Label (new Rect (Screen.height / 2.5f / 3 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2,
						                    Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStar);

						GUI.Label (new Rect (Screen.height / 2.5f / 3 * 2 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2, 
						                    Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStar);
						
						// Add-on star keys take the form ad1_ plus the stage plus star.
						PlayerPrefs.SetInt("ad1_" + (Application.loadedLevel - 49) + "star", 3);
					}
					else if (bWaeponUsed < star1 || useShopTem)    //☆２
					{
						GUI.Label(new Rect (Screen.height / 2.5f / 3 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2,
						                    Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStar);
						
						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2,
						                   Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStarE);
						
						if(PlayerPrefs.GetInt("ad1_" + (Application.loadedLevel - 49) + "star") < 3)
							PlayerPrefs.SetInt("ad1_" + (Application.loadedLevel - 49) + "star", 2);
					}
					else    //☆１
					{
						GUI.Label(new Rect(Screen.height / 2.5f / 3 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2,
						                   Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStarE);
						
						GUI.Label(new Rect(Screen.height / 2.5f / 3 * 2 + (Screen.height / 2.5f / 3 - Screen.height / 2.5f / 4) / 2, 
						                   Screen.height / 2.5f / 4 * 2.8f, Screen.height / 2.5f / 4, Screen.height / 2.5f / 4), string.Empty, ssStarE);
						
						if(PlayerPrefs.GetInt("ad1_" + (Application.loadedLevel - 49) + "star") < 2)
							PlayerPrefs.SetInt("ad1_" + (Application.loadedLevel - 49) + "star", 1);
					}
					
					GUI.EndGroup ();
				}
			}
		}
	}
	
	/// <summary>
	/// Spins the claimed item and rolls a new item every 0.3 s until the player presses. It grants
	/// the rolled item once and leaves the screen on the next fresh press.
	/// </summary>
	void Bonus()
	{
		bool found = false;
		
		// Name of the item currently rolled; with brandom 4 it is t4.
		string wepo = "t" + brandom.ToString();
		
		// Rises by ten degrees per second of frame time on each GUI event, so the spin speed also
		// depends on how many events a frame has.
		rote += Time.deltaTime * 10;
		
		// Input is polled inside OnGUI, so a held button can be seen by several events in one
		// frame. The !md guard keeps the grant to one, and nothing is granted before the first roll.
		if(Input.GetMouseButton(0) && !md && brandom != 0)
		{
			md = true;
			
			bt = 2;
			
			tuchs = true;

			// Six saved slots hold the items: iBtn0 to iBtn5 for names and iBtnN0 to iBtnN5 for
			// counts. A slot that already holds this name gets its count raised by one.
			for (int k = 0; k < 6; k ++)
			{
				if(PlayerPrefs.GetString("iBtn" + k) == wepo)
				{
					PlayerPrefs.SetInt("iBtnN" + k, PlayerPrefs.GetInt("iBtnN" + k) + 1);
					
					found = true;

					break;
				}
			}
			
			// Otherwise the first slot with an empty name takes the item with a count of 1. A
			// missing key reads as an empty string. If all six slots hold other names, the item is
			// not stored.
			if(!found)
			{
				for (int i = 0; i < 6; i ++)
				{
					if(PlayerPrefs.GetString("iBtn" + i) == string.Empty)
					{
						PlayerPrefs.SetString("iBtn" + i, wepo);
						
						PlayerPrefs.SetInt("iBtnN" + i, 1);
						
						break;
					}
				}
			}
			
			// Buy is sent to the GameManager object after each grant, whether or not a slot took
			// the item.
			GameObject.FindWithTag("GameManager").SendMessage("Buy");
		}
		
		// Leaving takes a release after the claim and then a new press; the press that made the
		// claim is not enough.
		if(md)
		{
			if(Input.GetMouseButtonUp (0))
				rmd = true;
			
			if(Input.GetMouseButton(0) && rmd)
				bonuss = false;
		}
		
		// Until a claim, bt counts down, and each time it reaches 0 a new item is rolled. Integer
		// Random.Range excludes its upper bound, so brandom is 2 to 6 and never names t1.
		if (!md)
		{
			bt -= Time.deltaTime;
			
			if(bt <= 0)
			{
				brandom = Random.Range (2, 7);
				
				bt = 0.3f;
			}
		}
	}
	
	/// <summary>
	/// Runs on the physics step, where Time.deltaTime reads the fixed step length, so every timer
	/// here advances in fixed steps.
	/// </summary>
	void FixedUpdate()
	{
		// The prompt blinks every 0.2 s until the item is claimed. Bonus sets tuchs to true at the
		// claim and the blinking stops, so the prompt then stays visible.
		if(bonuss && !md)
		{
			tt -= Time.deltaTime;

			if(tt <= 0)
			{
				if(tuchs)
					tuchs = false;
				else
					tuchs = true;

				tt = 0.2f;
			}
		}

		// Resetting sound here lets the next win or loss send Laugh again.
		if (!win && !lose)
			sound = false;

		// Cleared unless both win and lose are set. The win and lose branches below set it again
		// on the same step, so it is true only while one of them is running.
		if (uiAniPlay)
			if (!lose || !win)
				uiAniPlay = false;

		if(win)
		{
			// If win and lose are both set, the loss is dropped: LaughStop is sent and sound is
			// reset so that the win's Laugh plays.
			if(lose)
			{
				lose = false;
				
				GameObject.FindGameObjectWithTag("GameManager").SendMessage("LaughStop");

				sound = false;
			}
			
			if(!sound)
			{
				GameObject.FindGameObjectWithTag("GameManager").SendMessage("Laugh");
				
				sound = true;
			}
			
			uiAniPlay = true;

			uiAniTime -= Time.deltaTime;

			// Every 0.2 s the frame flips. aniYpos moves Screen.height/10 per second one way and
			// then back, so on a 600-pixel screen it swings between 0 and about 12 pixels.
			if(uiAniTime <= 0)
			{
				if(loseAni)
					loseAni = false;
				else if(!loseAni)
					loseAni = true;

				uiAniTime = 0.2f;
			}

			if(loseAni)
			{
				aniYpos += Time.deltaTime * Screen.height / 10;
			}
			else if(!loseAni)
			{
				aniYpos -= Time.deltaTime * Screen.height / 10;
			}
			
			// Opening the option screen ends the win display and resets the animation to its first
			// frame and zero offset.
			if(GameOption.option_open)
			{
				win = false;

				uiAniPlay = false;

				aniYpos = 0;

				loseAni = true;

				uiAniTime = 0.2f;
			}
		}
		
		if(lose)
		{
			if(!sound)
			{
				GameObject.FindGameObjectWithTag("GameManager").SendMessage("Laugh");
				
				sound = true;
			}
			
			// The same animation runs for a loss, with the same 0.2 s swap and drift.
			uiAniPlay = true;

			uiAniTime -= Time.deltaTime;
			
			if(uiAniTime <= 0)
			{
				if(loseAni)
					loseAni = false;
				else if(!loseAni)
					loseAni = true;
				
				uiAniTime = 0.2f;
			}
			
			if(loseAni)
			{
				aniYpos += Time.deltaTime * Screen.height / 10;
			}
			else if(!loseAni)
			{
				aniYpos -= Time.deltaTime * Screen.height / 10;
			}
			
			// A loss display also ends when the shop opens, not only when the option screen does.
			if(GameOption.option_open || GameOption.shop_Open)
			{
				lose = false;

				uiAniPlay = false;

				aniYpos = 0;

				loseAni = true;

				uiAniTime = 0.2f;
			}
		}

		// Transform.Rotate takes degrees, so the sky camera turns one degree per second about its
		// up axis.
		if (skyCam != null)
			skyCam.transform.Rotate(Vector3.up * Time.deltaTime);
		
	}
}

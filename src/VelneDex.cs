/*
 * Keeps one persistent manager object that draws the game logo, an optional ad banner, a blinking
 * notice image and the current set and stage number over every scene. Awake keeps only the first
 * instance named GameManager and fixes the logo geometry from the screen size. Start builds styles
 * and may record the ad-free flag from saved progress. Update runs the notice timers and handles
 * the s scale factor, and OnGUI draws. AdGUI fills adst's background and url after its download,
 * and setting the static cho starts the notice.
 */
using UnityEngine;

public class VelneDex : MonoBehaviour 
{	
	
	GUIStyle chobos = new GUIStyle();
	GUIStyle logoStyle = new GUIStyle();
	GUIStyle n10s = new GUIStyle();
	GUIStyle n1s= new GUIStyle();
	GUIStyle roms = new GUIStyle();
	GUIStyle hypens = new GUIStyle();
	public GUIStyle adst = new GUIStyle();

	public Platform platform;	//choosable platform type
	public bool notKor;	// true : english / false : korean
	public bool testbtn;	//Test button active
	public bool packclose; // package close
	public bool shopclose;	// you can buy all item closed
	public bool heartsys;	// live system
	public bool banner; //buy banner - erase banner	
	/// <summary>
	/// Update consumes cho, turning it into a 3-second notice in levels 2 to 9.
	/// </summary>
	public static bool cho =false;
	public Texture2D chobo;	
	/// <summary>
	/// cb marks the notice as active; bb is the blink phase in which the image shows.
	/// </summary>
	bool cb;
	bool bb;
	public Texture2D logo;
	float xMin;
	float yMin;
	float widthMin;
	float heightMin;

	/// <summary>
	/// The logo rect is the GameLogo fractions plus x, y, w and h times s, so s 0 gives the small
	/// corner logo and s 1 a large, more central one.
	/// </summary>
	float x;
	float y;
	float w;
	float h;

	public Texture2D n1;
	public Texture2D n2;
	public Texture2D n3;
	public Texture2D n4;
	public Texture2D n5;
	public Texture2D n6;
	public Texture2D n7;
	public Texture2D n8;
	public Texture2D n9;
	public Texture2D n0;	
	public Texture2D rom1;
	public Texture2D rom2;
	public Texture2D hypen;
	/// <summary>
	/// ct counts down the notice's 3 seconds; bt swings between 0 and 0.25 to time the blink.
	/// </summary>
	float ct =3;
	float bt= 0.25f;
	/// <summary>
	/// st is the stage number shown and n its last digit.
	/// </summary>
	int st;
	int n;
	float romsize;
	/// <summary>
	/// Update sets s to 1 on MainMenu and otherwise only plays velneDexAni; stage digits are drawn
	/// only when s is 0.
	/// </summary>
	[HideInInspector]
	public float s;
	
	public float MainLogo_PosX = 0.1f;
	public float MainLogo_PosY = 0.03f;
	public float MainLogo_Width = 0.46f;
	public float MainLogo_Height = 0.18f;
	
	public float GameLogo_PosX = 0.1f;
	public float GameLogo_PosY = 0.01f;
	public float GameLogo_Width = 0.24f;
	public float GameLogo_Height = 0.11f;
	
	
	public float samx;
	int lved;
	int lvedType;
	public string url;
	
	/*-----------------------------------------*/
	/* The Awake function will be executed before  */
	/* start function                          */
	/* initialize GameObject name to GameManager */
	/*-----------------------------------------*/
	void Awake()
	{
		// While the logo flag is set, this object sends any scene to Logo instead.
		if(RentanixLogo.isLogo)
		{
			Application.LoadLevel("Logo");
			return;
		}
		// The temporary name lets Find detect an earlier GameManager, and a duplicate destroys
		// itself, so one manager survives scene loads.
		gameObject.name ="GameManagerAwake";
		if(GameObject.Find("GameManager") != null)
		{
			Destroy(gameObject);
		}else
		{
			gameObject.name="GameManager";
		}
		s=1;
		DontDestroyOnLoad(gameObject);
		xMin = GameLogo_PosX*Screen.width;
		yMin = GameLogo_PosY*Screen.height;
		widthMin = GameLogo_Width*Screen.width;
		heightMin = GameLogo_Height*Screen.height;
		// Example: at 1280×720 this gives w 396, h 108, x 244 and y 151.2.
		w = Screen.height*0.55f;
		h = Screen.height*0.15f;
		x=Screen.width*0.5f-w;
		y=Screen.height*0.21f;
	}
	
	/*-----------------------------------------*/
	/* Get Texture file and convert to GUIStyle */
	/* romsize : used in game, option stage size */
	/*-----------------------------------------*/
	void Start()
	{
		if(RentanixLogo.isLogo)
			return;
		
		// Needs a GameOption on the GameManager-tagged object; romsize is its OptionButtonSize
		// fraction of the screen height.
		romsize = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().OptionButtonSize*Screen.height;
		logoStyle.normal.background = logo;
		n10s.normal.background = n0;
		n1s.normal.background = n1;
		
		hypens.normal.background = hypen;
		
		if(banner)
		{
			if(PlayerPrefs.GetString("buyed") != "ok")
			{
				// Saved progress can also set the ad-free flag: the barrier purchase with a
				// nonzero ad1_stage and ht above 20, or any iBtnN0 to iBtnN5 above 150.
				if(PlayerPrefs.GetString("barbuy")=="ok"  && PlayerPrefs.GetInt("ad1_stage") != 0 && PlayerPrefs.GetInt("ht")>20)
				{
					PlayerPrefs.SetString("buyed","ok");
				}else
					for(int i =0; i<6;i++)
					{
						if(PlayerPrefs.GetInt("iBtnN"+i.ToString()) >150)
						{
							PlayerPrefs.SetString("buyed","ok");
							break;
						}
					}
			}
		}
	}
	
	void Update()
	{
		if(Application.loadedLevelName =="MainMenu")
		{
			s=1;
		}else if(s!=0)
		{
			animation.Play("velneDexAni");
		}
		if(Application.loadedLevel <=9 && Application.loadedLevel >1)
		{
			if(cb)
			{
				// A win, a loss or an open shop cancels an active notice.
				if(GameMain.win || GameMain.lose || GameOption.shop_Open)
				{
					cb =false;
					cho = false;
				}
			}
			// Each cho restarts the full 3-second window.
			if(cho)
			{
				cb=true;
				ct=3;
				cho = false;
			}
			if(cb)
			{
				ct-=Time.deltaTime;
				if(ct < 0)
				{
					cb = false;
					ct = 3;
				}
				// bb flips when bt passes below 0 or above 0.25, so the image shows and hides for
				// about a quarter second each.
				if(bb)
				{
					bt -= Time.deltaTime;
					if(bt <0)
					{
						bb=false;
					}
				}else if(!bb)
				{
					bt += Time.deltaTime;
					if(bt >0.25f)
					{
						bb = true;
					}
				}				
			}			
		}
	}
	
	//Draw!
	void OnGUI()
	{
		GUI.depth =-1;
		// Blinking swaps the style background between chobo and null rather than skipping the
		// draw.
		if(bb && chobos.normal.background != chobo)
		{
			chobos.normal.background = chobo;
		}else if(!bb && chobos.normal.background !=null)
		{
			chobos.normal.background =null;
		}
		// The set marker follows addOnType; any other value keeps the last texture.
		if(GameOption.addOnType == 0 && roms.normal.background != rom1)
		{
			roms.normal.background =rom1;
		}else if(GameOption.addOnType == 1 && roms.normal.background != rom2)
		{
			roms.normal.background =rom2;
		}
		// The notice is a square one fifth of the screen width, centred.
		if(cb && Application.loadedLevel <=9)
		{
			GUI.Label(new Rect(Screen.width/2-(Screen.width/5)/2,Screen.height/2-Screen.width/5,Screen.width/5,Screen.width/5), "",chobos);
		}
		if(!GameOption.shop_Open)
		{
			GUI.Label(new Rect(xMin+x*s, yMin+y*s, widthMin+w*s, heightMin+h*s), "", logoStyle);
			if(PlayerPrefs.GetString("buyed") != "ok" && banner)
			{
				// The banner's height is (heightMin+yMin)·(1−s), so it is full at s 0 and vanishes
				// at s 1.
				if(GUI.Button(new Rect(0,0,Screen.width/2,heightMin+yMin-((heightMin+yMin)*s)), "",adst))
				{
					Application.OpenURL(url);
				}
			}
			// The number row starts right of the small logo, a fifth down its height, in slots 70%
			// of its height.
			float sy = yMin+heightMin*0.2f;
			float size = heightMin*0.7f;
			float sx = xMin*2+widthMin-size/3;
			if(Application.loadedLevelName != "MainMenu" && s==0)
			{
				// Digits are recomputed only when the loaded level or the set changes; otherwise
				// cached textures are redrawn.
				if(lved != Application.loadedLevel || lvedType != GameOption.addOnType)
				{
					lved = Application.loadedLevel;
					lvedType = GameOption.addOnType;
					// On Select the number comes from saved progress for the current set; in stage
					// scenes it comes from the level index.
					if(Application.loadedLevelName == "Select")
					{
						if(GameOption.addOnType ==0)
						{
							st = PlayerPrefs.GetInt("stage");
						}else if(GameOption.addOnType ==1)
						{
							st= PlayerPrefs.GetInt("ad1_stage");
						}
						// The tens texture covers 10 to 49. Below 10 only the units slot is drawn,
						// so the tens texture is unused.
						if(st >= 40)
						{
							n10s.normal.background =n4;
						}else if(st >=30)
						{
							n10s.normal.background =n3;
						}else if(st >= 20)
						{
							n10s.normal.background =n2;
						}else if(st >= 10)
						{
							n10s.normal.background = n1;
						}
						// Example: st 27 gives tens n2 and units n7. Above 48 the units show n8,
						// and 0 or below shows n1.
						if(st >48)
						{
							n1s.normal.background = n8;
						}else if(st<=0)
						{
							n1s.normal.background = n1;
						}else
						{
							n = st%10;
							switch(n)
							{
								case 1:
									n1s.normal.background =n1;
									break;
								case 2:
									n1s.normal.background = n2;
									break;
								case 3:
									n1s.normal.background =n3;
									break;
								case 4:
									n1s.normal.background =n4;
									break;
								case 5:
									n1s.normal.background =n5;
									break;
								case 6:
									n1s.normal.background =n6;
									break;
								case 7:
									n1s.normal.background =n7;
									break;
								case 8:
									n1s.normal.background =n8;
									break;
								case 9:
									n1s.normal.background =n9;
									break;
								default :
									n1s.normal.background = n0;
									break;
							}	
						}
					}else 
					{					
						if(GameOption.addOnType ==0)
						{
							// Set 0 stage k is level k+1 and set 1 stage k is level k+49, so level
							// 50 in set 1 is stage 1.
							st=Application.loadedLevel-1;
						}else if(GameOption.addOnType ==1)
						{
							st = Application.loadedLevel-49;
						}
						if(st >= 40)
						{
							n10s.normal.background =n4;
						}else if(st >=30)
						{
							n10s.normal.background =n3;
						}else if(st >= 20)
						{
							n10s.normal.background =n2;
						}else if(st >= 10)
						{
							n10s.normal.background = n1;
						}else if(st <10)
						{
							n10s.normal.background = n0;
						}
						if(st >48)
						{
							n1s.normal.background = n8;
						}else if(st<=0)
						{
							n1s.normal.background = n1;
						}else
						{
							n = st%10;
							switch(n)
							{
								case 1:
									n1s.normal.background =n1;
									break;
								case 2:
									n1s.normal.background = n2;
									break;
								case 3:
									n1s.normal.background =n3;
									break;
								case 4:
									n1s.normal.background =n4;
									break;
								case 5:
									n1s.normal.background =n5;
									break;
								case 6:
									n1s.normal.background =n6;
									break;
								case 7:
									n1s.normal.background =n7;
									break;
								case 8:
									n1s.normal.background =n8;
									break;
								case 9:
									n1s.normal.background =n9;
									break;
								default :
									n1s.normal.background = n0;
									break;
							}
						}
					}
				}
				// Set 0 draws a narrower marker and advances less than set 1 before the hyphen.
				if(GameOption.addOnType ==0)
				{
					GUI.Label(new Rect(sx+size/12,sy, romsize/4, romsize/2), "", roms);
					sx +=size/1.5f;	
					
				}else if(GameOption.addOnType ==1)
				{
					GUI.Label(new Rect(sx,sy, romsize/2, romsize/2), "", roms);
					sx+=size;	
				}
				GUI.Label(new Rect(sx,sy+size/3,size/2, (size/3)*0.72f),"",hypens);
				sx+=size/1.5f;
				// Each digit slot is 80% as wide as it is tall; two-digit numbers place the tens
				// digit and then the units digit.
				if(st <10)
				{
					GUI.Label(new Rect(sx,sy,(Screen.height/7)/2*0.8f,  Screen.height/7/2), "", n1s);
				}else
				{
					GUI.Label(new Rect(sx,sy,(Screen.height/7)/2*0.8f, Screen.height/7/2), "", n10s);
					GUI.Label(new Rect(sx+(Screen.height/7)/2*0.8f,sy,(Screen.height/7)/2*0.8f, Screen.height/7/2), "", n1s);
				}
				// samx is fixed on the first frame that draws digits, as the right edge of two
				// digit slots.
				if(samx==0)
				{
					samx = sx+(Screen.height/7)/2*0.8f+(Screen.height/7)/2*0.8f;
				}
			}				
		}
	}
}

/*
 * Handles aiming, camera control and shot bookkeeping for the player's launcher. Each FixedUpdate
 * runs CheckPos, then the death countdown and the start camera sweep. While no shop or option
 * panel is open, it also pans and zooms the camera and reads touch or mouse input. A press that
 * raycasts onto `layer` sets isRay, and a drag over `layer2` then aims through Rayshoot, which
 * publishes the static rote and power. Release calls Checkball, which fires if ammo remains.
 * EnemyCount, EnemyDestroy, ObstacleNum and ObstacleDis take Unity messages that update the shared
 * static counters and the score.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public GameObject UIPos;
	public GameObject arrow; // 화살표 모양
	public GameObject back; // 뒤에 나오는 화살표 밑에 깔리는 것
	public GameObject uid;
	GameObject uidobj;
	public Transform ballPos;
	GameObject uiarrow;
	float maxRange; // 화살표가 최대로 나갈 파워
	float scale;
	public static float power; // ThrowStone에 필요
	public static Vector3 rote; // ThrowStone에 필요
	Vector3 uiPos; // UI Anchor 포지션
	public Camera gameCam;
	Vector3 oldRote;
	public Texture2D ballEmpty;
	
	public GameObject ubiCol;
	Vector3 ubiPos;
	Quaternion ubiRote;
	public GameObject cataCol;
	Vector3 cataPos;
	Quaternion cataRote;
	bool userDown; // 유저가 죽었는지
	float userDnc = 2.5f; // 카메라 강제석으로 처음 위치로 돌림
	/// <summary>
	/// Delay before CheckPos records the resting poses of ubiCol and cataCol. It runs only once,
	/// because checkposb stays true afterwards.
	/// </summary>
	float checkPosRo = 0.5f;
	
	Vector3 rayPos;
	Vector3 rayPos2;
	public LayerMask layer;
	public LayerMask layer2;
	public static bool isRay; // 발사 하고 있는 상태
	public static bool isAction; // 공이 뜨고 있는 상태
	bool camerapos; // 공이 터지고 카메라가 처음 위치 되기위해
	bool arSound;
	
	public GameObject ubi;
	public static int maxEnemy; // 남은 적 수
	public static int obsNum;
	public static int disNum;
	bool checkposb;
	bool stPass;
	bool isMove;
	Vector3 movePos;
	Vector3 movePos2;
	float moveDis;
	float camXmin;
	float camXmax;
	float x; // 카메라 최대 최소값에 필요
	bool stmd;
	bool expback; // 폭발 카메라 처음으로
	bool automin;
	bool automax;
	bool zbool;
	float zoomDis;
	float zoomDis2;
	float zoomh;
	
	/// <summary>
	/// Starts true so CamPos does not start ExpBack before the first shot. A shot clears it, and
	/// KiteBomb sets it back when its bomb ends.
	/// </summary>
	public static bool isBombExp = true;
	
	void Start () {
		// 초기화
		Initialization();
		
		// These poses are what UserDown restores if a hit comes before CheckPos records the
		// settled poses.
		ubiPos = ubiCol.transform.position;
		cataPos = cataCol.transform.position;
		ubiRote = ubiCol.transform.rotation;
		cataRote = cataCol.transform.rotation;
		
		// This local shadows the ballPos field; the uid marker is placed at ThrowStone's ball
		// position.
		Vector3 ballPos = gameObject.GetComponent<ThrowStone>().ballPos.position;
		uiPos = UIPos.transform.position + new Vector3(GameMain.uiposx, GameMain.uiposy, 0);
		// The back sprite sits a little below the arrow: y is reduced by 0.4% of itself, e.g. 100
		// becomes 99.6.
		Vector3 backPos = new Vector3(uiPos.x, uiPos.y - uiPos.y*0.004f, uiPos.z);
		Instantiate(back, backPos, Quaternion.identity);
		uiarrow = Instantiate(arrow, uiPos, Quaternion.identity) as GameObject;
		maxRange = GameMain.maxRange;
		// Only scenes with build index 11 or lower get the uid object. Later scenes leave uidobj
		// null, which every later use checks for.
		if(Application.loadedLevel <= 11)
		{
			uidobj = Instantiate(uid, new Vector3(ballPos.x, ballPos.y, -1), Quaternion.identity) as GameObject;
			uidobj.renderer.enabled = false;
		}
	}
	
	void OnGUI()
	{
		GUIStyle style = new GUIStyle();
		style.normal.background = ballEmpty;
		
		// && binds before ||, so the label shows while aiming when hearts are on and none remain,
		// or when no weapon style is set. On a 1000×500 screen the rect is x 400, y 225, w 200, h
		// 40.
		if(GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().heartsys && PlayerPrefs.GetInt("ht") == 0 || GameOption.WeaponStyle == string.Empty)
		{
			// 흰색 바탕
			if(isRay)
			{
				GUI.Label(new Rect(Screen.width/2 - Screen.width*0.2f/2f, Screen.height/2 - Screen.height*0.1f/2f, Screen.width*0.2f, Screen.height*0.08f),
					string.Empty, style);
			}
		}
	}
	
	// 초기화
	private void Initialization()
	{
		// These flags are static, so they keep their values across scene loads unless reset here.
		isRay = false;
		isAction = false;
		isBombExp = true;
		camerapos = false;
		isMove = false;
		zoomDis = 0;
		zoomDis2 = 0;
	}
	
	// 현재 오브젝트 위치 체크
	private void CheckPos()
	{
		// After the delay, any change in either object's position or rotation counts as a hit.
		// Fired is then called every step until UserDown puts the poses back.
		if(!checkposb)
		{
			if(checkPosRo > 0)
			{
				checkPosRo -= Time.deltaTime;
			}
			else
			{
				ubiPos = ubiCol.transform.position;
				cataPos = cataCol.transform.position;
				ubiRote = ubiCol.transform.rotation;
				cataRote = cataCol.transform.rotation;
				checkposb = true;
			}
		}
		else
		{
			if(ubiPos != ubiCol.transform.position	|| ubiRote != ubiCol.transform.rotation ||
				cataPos != cataCol.transform.position || cataRote != cataCol.transform.rotation)
			{
				Fired();
			}
		}
	}
	
	void FixedUpdate()
	{
		CheckPos();
		
		// 죽었을시
		if(userDown)
		{
			UserDown();
		}
		
		// 스타트 카메라일때
		if(GameOption.isStart)
		{
			StartCam();
		}
		
		// 상점이나 옵션이 꺼져 있을 때
		if(!GameOption.shop_Open && !GameOption.option_open)
		{
			// 카메라
			CamPos();
			
			// expback
			if(expback)
			{
				ExpBack();
			}
			
			CamZoom();
		
			// No input is read during the start sweep or the death countdown.
			if(!GameOption.isStart && !userDown)
			{
				// Ray
				RaycastHit hit;
				hit = new RaycastHit();
				
				// 터치했을 시 5가지로 나눔
				if(!gameObject.GetComponent<ThrowStone>().fireKeydown)
				{
					// The pinch start distance is taken once; zbool keeps it until the two-finger
					// touch ends.
					if(Input.touchCount > 1 && !isRay && zbool == false)
					{
						zoomDis = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
						zbool = true;
						CamZoom();
					}
					
					// 1. UI Layer
					if(Input.GetMouseButton(0))
					{
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						
						// Aiming starts from uiPos, not from the hit point, and only if not
						// already panning or aiming and no UI animation is playing. This mouse
						// branch also sets moveDis to minus the camera's absolute x, so CamPos
						// drifts the camera left; the touch branch does not.
						if(Physics.Raycast(ray, out hit, Mathf.Infinity, layer) && isMove == false && isRay == false && GameMain.uiAniPlay == false)
						{
							rayPos = uiPos;
							moveDis = -Mathf.Abs(gameCam.transform.position.x);
							isRay = true;
						}
						else if(Physics.Raycast(ray, out hit, Mathf.Infinity, layer2) && isRay == true)
						{
							Rayshoot(hit.point);
						}
						else if(Physics.Raycast(ray, out hit, Mathf.Infinity, layer2))
						{
							CamMove(hit.point);
						}
					}
					else if(Input.touchCount == 1)
					{
						Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
						if(Physics.Raycast(ray, out hit, Mathf.Infinity, layer) && isMove == false && isRay == false && GameMain.uiAniPlay == false)
						{
							rayPos = uiPos;
							isRay = true;
						}
						else if(Physics.Raycast(ray, out hit, Mathf.Infinity, layer2) && isRay == true)
						{
							Rayshoot(hit.point);
						}
						else if(Physics.Raycast(ray, out hit, Mathf.Infinity, layer2))
						{
							CamMove(hit.point);
						}
					}
					else
					{
						// 발사할 때
						if(isRay)
						{
							// Reached only when no mouse button is held and the touch count is not
							// one.
							if(Input.touchCount != 1 || Input.GetMouseButtonUp(0))
							{
								// After a win, release only resets the arrow and fires nothing.
								if(!GameMain.win)
								{
									Checkball();
								}
								
								uiarrow.transform.localScale = new Vector3(0.5f,0.1f,0.1f);
								isRay = false;
								oldRote = Vector3.zero;
								
								if(uidobj != null)
								{
									uidobj.renderer.enabled = false;
								}
							}
						}
						else if(isMove)
						{
							if(Input.touchCount != 1 || Input.GetMouseButtonUp(0))
							{
								isMove = false;
								movePos.x = 0;
								movePos2.x = 0;
							}
						}
					}
					
					// Lifting either finger ends the pinch and clears its distances.
					if(zbool == true)
					{
						if(Input.touchCount != 2 || Input.GetMouseButtonUp(1))
						{
							zbool = false;
							zoomh = 0;
							zoomDis = 0;
							zoomDis2 = 0;
						}
					}
				}
			}
		}
		
		// Sends Drow once when aiming begins. Each later change of rote clears arSound, so the
		// next step sends it again.
		if(isRay && arSound == false)
		{
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("Drow");
			arSound = true;
		}
		
		if(arSound && oldRote != rote)
		{
			oldRote = rote;
			arSound = false;
		}
		
		if(automax == true)
		{
			gameCam.orthographicSize += 0.2f;
			if(gameCam.orthographicSize >= GameMain.camzMax)
			{
				automax = false;
			}
		}
		
		if(automin == true)
		{
			gameCam.orthographicSize -= 0.2f;
			if(gameCam.orthographicSize <= GameMain.camzMin)
			{
				automin = false;
			}
		}
	}
	
	// 발사 버튼을 눌렀을 땨 공이 있는지 체크
	private void Checkball()
	{
		// useBtn selects the ammo count: b1–b3 read bBtnN[0..2], and i1–i6 read PlayerPrefs
		// iBtnN0–iBtnN5. Any other value leaves cb false, so nothing fires.
		bool cb = false;
		switch(GameOption.useBtn)
		{
			case "b1":
				if(GameOption.bBtnN[0] > 0)
				{
					cb = true;
				}
				break;
			case "b2":
				if(GameOption.bBtnN[1] > 0)
				{
					cb = true;
				}
				break;
			case "b3":
				if(GameOption.bBtnN[2] > 0)
				{
					cb = true;
				}
				break;
			case "i1":
				if(PlayerPrefs.GetInt("iBtnN0") > 0)
				{
					cb = true;
				}
				break;
			case "i2":
				if(PlayerPrefs.GetInt("iBtnN1") > 0)
				{
					cb = true;
				}
				break;
			case "i3":
				if(PlayerPrefs.GetInt("iBtnN2") > 0)
				{
					cb = true;
				}
				break;
			case "i4":
				if(PlayerPrefs.GetInt("iBtnN3") > 0)
				{
					cb = true;
				}
				break;
			case "i5":
				if(PlayerPrefs.GetInt("iBtnN4") > 0)
				{
					cb = true;
				}
				break;
			case "i6":
				if(PlayerPrefs.GetInt("iBtnN5") > 0)
				{
					cb = true;
				}
				break;
		}
		
		// With hearts enabled, an ht of zero blocks the shot whatever the ammo.
		if(GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().heartsys && PlayerPrefs.GetInt("ht") == 0)
		{
			cb = false;
		}
		
		// A shot sends TouchDown and sets isAction, so CamPos follows ThrowStone.viewBall. It also
		// sets camerapos with isBombExp false, so the camera returns only after the bomb ends.
		// Each shot costs one ht when hearts are on.
		if(cb)
		{
			gameObject.SendMessage("TouchDown");
			ThrowStone.lineDestroy = true;
			isAction = true;
			camerapos = true;
			isBombExp = false;
			if(GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().heartsys)
			{
				PlayerPrefs.SetInt("ht", PlayerPrefs.GetInt("ht") - 1);
			}
		}
	}
	
	private void CamZoom()
	{
		// zoomh is the start distance minus the current one, with a 20-pixel dead zone. Beyond
		// that, size moves 0.1 per step in zoomh's sign, so fingers closing zooms out: start 300,
		// now 250 gives zoomh 50, size +0.1.
		if(Input.touchCount > 1 && isRay == false && zbool == true)
		{
			zoomDis2 = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
			
			zoomh = zoomDis - zoomDis2;
			if(Mathf.Abs(zoomh) > 20)
			{
				gameCam.orthographicSize += (zoomh/Mathf.Abs(zoomh))*0.1f;;
			}
		}
		
		// Scrolling back grows size by 5 per second, and scrolling forward shrinks it by the same
		// rate.
		if(Input.GetAxis("Mouse ScrollWheel") < 0 && !isRay)
		{
			gameCam.orthographicSize += 5*Time.deltaTime;
		}
		
		if(Input.GetAxis("Mouse ScrollWheel") > 0 && !isRay)
		{
			gameCam.orthographicSize -= 5*Time.deltaTime;
		}
		
		// The clamp runs after every input path, keeping size within camzMin to camzMax.
		if(gameCam.orthographicSize <= GameMain.camzMin)
		{
			gameCam.orthographicSize = GameMain.camzMin;
		}
		
		if(gameCam.orthographicSize >= GameMain.camzMax)
		{
			gameCam.orthographicSize = GameMain.camzMax;
		}
	}
	
	private void CamPos()
	{
		// x is 1 at minimum zoom and falls linearly to 0 at camzMax. With camzMin 5, camzMax 10
		// and size 7.5, x is 0.5, so with campMax 20 camXmax is 20.
		if(gameCam.orthographicSize - GameMain.camzMin <= 0)
		{
			x = 1;
		}
		else
		{
			x = 1f-(gameCam.orthographicSize-GameMain.camzMin)/(GameMain.camzMax-GameMain.camzMin);
		}
		
		camXmin = GameMain.campMin*x + gameCam.orthographicSize/1.5f;
		camXmax = GameMain.campMax/2f + GameMain.campMax*x;
		
		// If the bounds cross, both become camXmax so the Clamp below still gets a valid range.
		if(camXmin > camXmax)
		{
			camXmin = camXmax;
		}
		
		// 공이 날라갈 때
		if(isAction && ThrowStone.viewBall != null)
		{
			gameCam.transform.position = new Vector3(ThrowStone.viewBall.transform.position.x, gameCam.transform.position.y,
					gameCam.transform.position.z);
			
			if(ThrowStone.viewBall.name == "obj_ball6(Clone)")
			{
				if(gameCam.orthographicSize < GameMain.camzMax)
				{
					gameCam.orthographicSize += 0.05f;
				}
				else if(gameCam.orthographicSize == GameMain.camzMax)
				{
					gameCam.orthographicSize = GameMain.camzMax;
				}
			}
			else if(!ThrowStone.viewBall.GetComponent<ballLine>().ballDown)
			{
				if(gameCam.orthographicSize < GameMain.camzMax)
				{
					gameCam.orthographicSize += 0.05f;
				}
				else if(gameCam.orthographicSize == GameMain.camzMax)
				{
					gameCam.orthographicSize = GameMain.camzMax;
				}
			}
			else
			{
				if(gameCam.orthographicSize > GameMain.camzMax-1)
				{
					gameCam.orthographicSize -= 0.05f;
				}
			}
		}
		
		// camerapos stays set after a shot until isBombExp turns true, and then starts the return
		// pan once.
		if(camerapos && isBombExp)
		{
			ExpBack();
			camerapos = false;
		}
		
		// Outside the start sweep and the return pan, moveDis moves 0.1 per step toward zero, e.g.
		// 1.0, 0.9, 0.8, and becomes 0 once within ±0.3.
		if(!GameOption.isStart && !expback)
		{
			if(moveDis > 0.3f)
			{
				moveDis -= 0.1f;
			}
			else if(moveDis < -0.3f)
			{
				moveDis += 0.1f;
			}
			else
			{
				moveDis = 0;
			}
		}
		
		// x moves moveDis×2 units per second, bounded by camXmin and camXmax. y depends only on
		// zoom: size 7 with camzMin 3.5 gives 7/3 + 1 ≈ 3.33.
		gameCam.transform.position = new Vector3(Mathf.Clamp(gameCam.transform.position.x + moveDis*2f*Time.deltaTime, camXmin, camXmax),
				gameCam.orthographicSize/3f + (gameCam.orthographicSize - GameMain.camzMin)/3.5f,
				gameCam.transform.position.z);
	}
	
	/// <summary>
	/// Seconds to wait before the return pan. A press resets it to 3, and reaching camXmin resets
	/// it to 5.
	/// </summary>
	private float ebt = 3f;
	// 폭발 하였을 때 돌아가는 카메라
	private void ExpBack()
	{
		// Setting expback keeps FixedUpdate calling this each step. Once ebt expires, moveDis is
		// held at −1 to pan left, until a mouse press or reaching camXmin ends it.
		expback = true;
		ebt -= Time.deltaTime;
		if(ebt <= 0)
		{
			moveDis = -1;
			
			if(Input.GetMouseButton(0))
			{
				expback = false;
				ebt = 3;
			}
		}
		
		if(gameCam.transform.position.x <= camXmin)
		{
			expback = false;
			ebt = 5;
		}
	}
	
	private void CamMove(Vector3 _hit)
	{
		// The first hit anchors movePos, and later hits set moveDis to the anchor's x minus the
		// current x. Dragging right by 2 units gives −2, which pans the camera left.
		if(!isRay)
		{
			if(isMove == false)
			{
				movePos = _hit;
				isMove = true;
			}
			else
			{
				movePos2 = _hit;
				moveDis = movePos.x-movePos2.x;
			}
		}
	}
	
	private void Rayshoot(Vector3 _hit)
	{
		rayPos2 = _hit;
		// scale is twice the drag distance from uiPos, kept within 0.5 to maxRange/2, and power is
		// twice scale. With maxRange 8, a drag of 1.5 gives scale 3 and power 6, and a drag of 3
		// is capped at 4, giving power 8.
		scale = Vector3.Distance(rayPos, rayPos2)*2f;
		
		if(scale <= 0.5f) { scale = 0.5f; }
		if(scale >= maxRange/2f) { scale = maxRange/2f; }
		
		uiarrow.transform.localScale = new Vector3(scale, 0.1f, 0.1f);
	
		// The arrow points from the drag point back toward uiPos. After the fixed turn, z above
		// 270 becomes 0 and the rest is clamped to 0–90, so rote.z stays within 0–90.
		Quaternion look = Quaternion.LookRotation((rayPos - rayPos2), Vector3.forward);
		uiarrow.transform.rotation = look;
		uiarrow.transform.Rotate(270, 270, 0);
		
		if(uiarrow.transform.eulerAngles.z > 270)
		{
			uiarrow.transform.eulerAngles = new Vector3(0,0,0);
		}
		
		uiarrow.transform.eulerAngles = new Vector3(0,0,Mathf.Clamp(uiarrow.transform.eulerAngles.z, 0f, 90f));
		rote = uiarrow.transform.eulerAngles;
		
		if(uidobj != null)
		{
			uidobj.renderer.enabled = true;
			uidobj.transform.eulerAngles = uiarrow.transform.eulerAngles;
		}
		
		power = scale*2;
	}
	
	// 처음 시작할 때 카메라 무브
	private void StartCam()
	{
		// A replay skips the sweep and starts fully zoomed out.
		if(GameOption.isRePlay)
		{
			IsStartEnd();
			gameCam.orthographicSize = GameMain.camzMax;
		}
		else
		{
			// moveDis is not decayed while isStart is set, so these speeds hold. The camera pans
			// right at 3, zooming to about size 6, until within 0.5 of camXmax; then stPass
			// latches.
			if(gameCam.transform.position.x <= camXmax - 0.5f && !stPass)
			{
				moveDis = 3;
				
				// 줌도 동시에 찍음
				if(gameCam.orthographicSize <= 6)
				{
					gameCam.orthographicSize += 0.02f;
				}
			}
			else
			{
				stPass = true;
			}
			
			// Next it pans back at −1, or −10 once pressed, and the start ends within 1 of
			// camXmin.
			if(stPass)
			{
				if(!stmd)
				{
					moveDis = -1;
				}
				
				if(Input.GetMouseButton(0))
				{
					stmd = true;
					moveDis = -10;
				}
				
				if(gameCam.transform.position.x <= camXmin + 1f)
				{
					IsStartEnd();
				}
			}
		}
	}
	
	// Start 완료
	private void IsStartEnd()
	{
		GameOption.isStart = false;
	}
	
	private void EnemyCount()
	{
		// Each message registers one enemy and also counts it in obsNum.
		maxEnemy++;
		obsNum++;
	}
	
	private void EnemyDestroy(int n)
	{
		maxEnemy--;
		disNum++;
		GameMain.score += n;
		
		// Scenes 0 and 1 skip the Mansae message.
		if(Application.loadedLevel != 0 && Application.loadedLevel != 1)
		{
			if(ubi != null)
			{
				ubi.SendMessage("Mansae");
			}
		}
	}
	
	private void Fired()
	{
		// A hit during aiming fires the shot with Checkball's ammo and heart checks, except when
		// WeaponStyle is empty, and then cancels aiming. Unlike release, it skips the win check.
		if(isRay)
		{
			if(GameOption.WeaponStyle != string.Empty)
			{
				bool cb = false;
				switch(GameOption.useBtn)
				{
					case "b1":
						if(GameOption.bBtnN[0] > 0)
						{
							cb = true;
						}
						break;
					case "b2":
						if(GameOption.bBtnN[1] > 0)
						{
							cb = true;
						}
						break;
					case "b3":
						if(GameOption.bBtnN[2] > 0)
						{
							cb = true;
						}
						break;
					case "i1":
						if(PlayerPrefs.GetInt("iBtnN0") > 0)
						{
							cb = true;
						}
						break;
					case "i2":
						if(PlayerPrefs.GetInt("iBtnN1") > 0)
						{
							cb = true;
						}
						break;
					case "i3":
						if(PlayerPrefs.GetInt("iBtnN2") > 0)
						{
							cb = true;
						}
						break;
					case "i4":
						if(PlayerPrefs.GetInt("iBtnN3") > 0)
						{
							cb = true;
						}
						break;
					case "i5":
						if(PlayerPrefs.GetInt("iBtnN4") > 0)
						{
							cb = true;
						}
						break;
					case "i6":
						if(PlayerPrefs.GetInt("iBtnN5") > 0)
						{
							cb = true;
						}
						break;
				}
				
				if(GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().heartsys && PlayerPrefs.GetInt("ht") == 0)
				{
					cb = false;
				}
				
				if(cb)
				{
					gameObject.SendMessage("TouchDown");
					ThrowStone.lineDestroy = true;
					isAction = true;
					camerapos = true;
					isBombExp = false;
					if(GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().heartsys)
					{
						PlayerPrefs.SetInt("ht", PlayerPrefs.GetInt("ht") - 1);
					}
				}
			}
			
			if(uidobj != null)
			{
				uidobj.renderer.enabled = false;
			}
			isRay = false;
			uiarrow.transform.localScale = new Vector3(0.5f,0.1f,0.1f);
			
			arSound = false;
		}
		
		// FixedUpdate runs UserDown's countdown, once a step.
		userDown = true;
	}
	
	// 죽었을 시
	private void UserDown()
	{
		// Runs 2.5 s of FixedUpdate time, then restores the recorded poses and rearms the timer.
		userDown = true;
		userDnc -= Time.deltaTime;
		if(userDnc <= 0)
		{
			ubiCol.transform.position = ubiPos;
			ubiCol.transform.rotation = ubiRote;
			cataCol.transform.position = cataPos;
			cataCol.transform.rotation = cataRote;
			userDown = false;
			userDnc = 2.5f;
		}
	}
	
	// nmb 스테이지에서 쓰일 것 갯수
	private void ObstacleNum()
	{
		obsNum++;
	}
	
	// nmb 스테이지에서 쓰일 것 파괴
	private void ObstacleDis(int n)
	{
		// Unlike EnemyDestroy, this leaves maxEnemy unchanged.
		disNum++;
		GameMain.score += n;
	}
}

// The host's stage arena: the same minimal arena for every stage index (not a level design). The
// User's catapult and ubi stand at the left behind the barrier, the targets at x 12..19, the enemy
// catapult at x 22 and a wall at x 30; the aiming pad and the touch plane stand apart at z 100,
// seen by the fixed UI camera.
using UnityEngine;

public static partial class Scenes
{
	const int UILayer = 8, TouchLayer = 9, BlastLayer = 10;

	static void Stage(int level)
	{
		LayerMask.names[UILayer] = "UI";
		LayerMask.names[TouchLayer] = "Touch";
		LayerMask.names[BlastLayer] = "lb";
		int stage = level < 50 ? level - 1 : level - 49;

		GameObject hit = Effect("fx_hit"), blast = Effect("fx_blast"), death = Effect("fx_death");

		// The fixed UI camera sees only the aiming pad; Joystick also raycasts the touch plane.
		GameObject uiCam = Camera("MainCamera", new Vector3(0, 0, 90), 5);
		uiCam.camera.depth = 1;
		uiCam.camera.cullingMask = Mask(UILayer);
		GameObject pad = Solid("joystick", "Untagged", new Vector3(-5, -1, 100), new Vector3(1.5f, 1.5f, 0.1f));
		pad.layer = UILayer;
		GameObject touch = Obj("touchPlane", "Untagged", new Vector3(0, 0, 100.5f));
		touch.AddComponent<BoxCollider>().size = new Vector3(40, 30, 1);
		touch.layer = TouchLayer;

		GameObject gameCam = Camera("Mcam", new Vector3(-2, 1, -10), 3);
		gameCam.name = "GameCamera";
		gameCam.camera.cullingMask = ~(Mask(UILayer) | Mask(TouchLayer));

		// ubi and the catapult; the spoon swings from 30 to -140 degrees and back, the cup at its end.
		GameObject ubi = Shape("ubi", "ubi", new Vector3(0, 1, 0), Vector3.one, null);
		ubiani ani = Add<ubiani>(ubi);
		Add<Sprite>(ubi).texture2D = ani.idle1;
		GameObject cata = Shape("catapult", "Untagged", new Vector3(1, 0.5f, 0), Vector3.one, "catapult");
		GameObject spoon = Child(cata, Shape("spoon", "Untagged", Vector3.zero, new Vector3(1.2f, 0.2f, 0.2f), "spoon"), new Vector3(0, 0.5f, 0));
		spoon.transform.localRotation = Quaternion.Euler(0, 0, 30);
		GameObject cup = Point(spoon, "cup", new Vector3(-1, 0, 0));
		cata.AddComponent<Animation>().AddClip(new AnimationClip("atack", 0.6f, (g, t) =>
			g.transform.FindChild("spoon").localRotation = Quaternion.Euler(0, 0, t < 0.3f ? 30 - 170 * t / 0.3f : -140 + 170 * (t - 0.3f) / 0.3f)), "atack");

		GameObject ubiCol = Solid("ubiCollider", "Player", new Vector3(0, 0.75f, 0), new Vector3(0.8f, 1.5f, 1));
		ubihp uhp = Add<ubihp>(ubiCol);
		uhp.cam = gameCam.camera;
		uhp.hp1 = Shape("hp1", "Untagged", new Vector3(-8, 4, 100), Vector3.one * 0.5f, "hp");
		uhp.hp2 = Shape("hp2", "Untagged", new Vector3(-7.4f, 4, 100), Vector3.one * 0.5f, "hp");
		uhp.hp3 = Shape("hp3", "Untagged", new Vector3(-6.8f, 4, 100), Vector3.one * 0.5f, "hp");
		GameObject cataCol = Solid("catapultCollider", "Player", new Vector3(1, 0.5f, 0), Vector3.one);
		Add<col>(cataCol);

		// The barrier covers ubi and the catapult; on the Ignore Raycast layer, so that a tap reaches ubi.
		GameObject barrier = Shape("barrier", "barrier", new Vector3(1, 1, 0), Vector3.one, "barrier");
		barrier.AddComponent<BoxCollider>().isTrigger = true;
		barrier.layer = 2;
		Barrier bar = Add<Barrier>(barrier);
		bar.smoke = Effect("fx_smoke");
		GameObject[] marks = new GameObject[5];
		for (int i = 0; i < 5; i++) marks[i] = Shape("e" + (i + 1), "Untagged", new Vector3(-8 + i * 0.6f, 3.3f, 100), Vector3.one * 0.5f, "blue");
		bar.e1 = marks[0]; bar.e2 = marks[1]; bar.e3 = marks[2]; bar.e4 = marks[3]; bar.e5 = marks[4];

		// Two crates held above ubi and the catapult: they fall once the stage runs.
		Solid("crate1", "obstacle", new Vector3(0, 3.5f, 0), Vector3.one * 0.5f).AddComponent<Rigidbody>();
		Solid("crate2", "obstacle", new Vector3(1, 3.5f, 0), Vector3.one * 0.5f).AddComponent<Rigidbody>();

		// The ground, a wall at the far end, the background and the ground's sprite.
		Solid("ground", "Untagged", new Vector3(15, -0.5f, 0), new Vector3(70, 1, 4));
		Solid("wall", "wall", new Vector3(30, 5, 0), new Vector3(1, 10, 4));
		GameObject bg = Shape("background", "Untagged", new Vector3(0, 3, 5), new Vector3(40, 12, 1), null);
		Add<Sprite>(bg).texture2D = Tex("img_bg0" + ((stage - 1) % 6 + 1));
		Add<Backg>(bg);
		Add<Ground>(Shape("Ground", "Untagged", new Vector3(15, -1, 1), new Vector3(70, 2, 1), null)).bg = bg;

		// The User: aiming, firing and the stage's settings. The second and third base weapons
		// change with the stage, so that every weapon t2..t6 comes up.
		GameObject user = Obj("User", "User", Vector3.zero);
		Joystick joy = Add<Joystick>(user);
		ThrowStone throw_ = Add<ThrowStone>(user);
		GameMain main = Add<GameMain>(user);
		main.BaseWeapon1 = BaseWeapon.Base;
		main.BaseWeapon2 = (BaseWeapon)(2 + (stage - 1) % 5);
		main.BaseWeapon3 = (BaseWeapon)(2 + stage % 5);
		joy.UIPos = pad;
		joy.arrow = ArrowPrefab();
		joy.back = Dummy("arrowback");
		joy.uid = Dummy("uid");
		joy.ballPos = cup.transform;
		joy.gameCam = gameCam.camera;
		joy.ubiCol = ubiCol;
		joy.cataCol = cataCol;
		joy.layer = Mask(UILayer);
		joy.layer2 = Mask(TouchLayer);
		joy.ubi = ubi;
		throw_.catapult = cata;
		throw_.spoon = spoon;
		throw_.dumyPos = cup;
		throw_.ballPos = cup.transform;
		GameObject[] shots = Shots(UILayer, hit, blast);
		throw_.ball = shots[0]; throw_.ball2 = shots[1]; throw_.ball3 = shots[2];
		throw_.ball4 = shots[3]; throw_.ball5 = shots[4]; throw_.ball6 = shots[5];
		throw_.dmb1 = Dummy("dmb1"); throw_.dmb3 = Dummy("dmb3"); throw_.dmb4 = Dummy("dmb4");
		throw_.dmb5 = Dummy("dmb5"); throw_.dmb6 = Dummy("dmb6");

		// The targets. A soldier, the barrel with a wood block beside it and an iron plate
		// shielding the general behind it, a levitating rock, and a rock hinged to a wooden post.
		CheckHp soldier = Target("soldier", Type.Soldier, new Vector3(12, 0.5f, 0), new Vector3(0.6f, 1, 0.6f), death);
		Character(soldier, "ch_soldier");
		Target("wood", Type.Wood, new Vector3(12.75f, 0.3f, 0), new Vector3(0.6f, 0.6f, 0.6f), death);
		CheckHp drum = Target("barrel", Type.None, new Vector3(13.5f, 0.4f, 0), new Vector3(0.8f, 0.8f, 0.8f), death);
		drum.isExplosive = true;
		drum.bombParticle = blast;
		Child(drum.gameObject, Shape("obj_bombdrum", "Untagged", Vector3.zero, Vector3.one, "obj_bombdrum"), Vector3.zero);
		Target("iron", Type.Iron, new Vector3(14.25f, 0.6f, 0), new Vector3(0.1f, 1.2f, 0.8f), death);
		CheckHp general = Target("general", Type.General, new Vector3(14.7f, 0.5f, 0), new Vector3(0.6f, 1, 0.6f), death);
		Character(general, "ch_general");
		Point(general.gameObject, "center", Vector3.zero);
		Target("levitating", Type.Rock, new Vector3(16, 2.5f, 0), new Vector3(0.8f, 0.8f, 0.8f), death).isLevitation = true;
		CheckHp post = Target("post", Type.Wood, new Vector3(18, 1.5f, 0), new Vector3(0.4f, 3, 0.8f), death);
		Target("hinged", Type.Rock, new Vector3(18.8f, 2.5f, 0), new Vector3(0.8f, 0.6f, 0.8f), death).targetObj = post.gameObject;

		GameObject box = Solid("testBox", "Untagged", new Vector3(20, 0.4f, 0), new Vector3(0.8f, 0.8f, 0.8f));
		Add<testBox>(box).obj = box;

		// The enemy catapult, facing left: its spoon swings from -30 to 140 degrees and back and
		// the volley lands on the barrier.
		GameObject enemy = Shape("enemyCatapult", "Untagged", new Vector3(22, 0.5f, 0), Vector3.one, "enemyCatapult");
		GameObject eSpoon = Child(enemy, Shape("enemySpoon", "Untagged", Vector3.zero, new Vector3(1.2f, 0.2f, 0.2f), "spoon"), new Vector3(0, 0.5f, 0));
		eSpoon.transform.localRotation = Quaternion.Euler(0, 0, -30);
		enemy.AddComponent<Animation>().AddClip(new AnimationClip("atack", 1f, (g, t) =>
			g.transform.FindChild("enemySpoon").localRotation = Quaternion.Euler(0, 0, t < 0.5f ? -30 + 170 * t / 0.5f : 140 - 170 * (t - 0.5f) / 0.5f)), "atack");
		EnemyCata ec = Add<EnemyCata>(enemy);
		ec.spoon = eSpoon;
		ec.dumyBall = Child(eSpoon, Shape("enemyDummy", "Untagged", Vector3.zero, Vector3.one * 0.5f, "dmb1"), new Vector3(1, 0, 0));
		GameObject[] eshots = EnemyShots(hit);
		ec.ball = eshots[0];
		ec.ball2 = eshots[1];
		ec.ballPos = Point(enemy, "enemyBallPos", new Vector3(-0.5f, 1.5f, 0)).transform;
		ec.Angle = Point(enemy, "angle", Vector3.zero);
		ec.Angle.transform.localRotation = Quaternion.Euler(0, -90, 0);
		ec.MinRotate = ec.MaxRotate = 45;
		ec.MinPower = ec.MaxPower = 720;
	}

	// A target on the ground (or held up) with its hp, damage textures and death effect.
	static CheckHp Target(string name, Type type, Vector3 position, Vector3 size, GameObject death)
	{
		GameObject g = Solid(name, "Untagged", position, size);
		g.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		CheckHp hp = Add<CheckHp>(g);
		hp.type = type;
		hp.txtObj = g;
		hp.deathParticle = death;
		return hp;
	}

	// The animated figure of a soldier or general, cheering when told.
	static void Character(CheckHp target, string name)
	{
		target.isCharacter = true;
		GameObject ch = Child(target.gameObject, Shape(name, "Untagged", Vector3.zero, Vector3.one, null), new Vector3(0, 0.2f, -0.4f));
		carani c = Add<carani>(ch);
		Add<Sprite>(ch).texture2D = c.idle1;
		target.character = ch;
	}
}

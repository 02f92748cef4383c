// The stage's prefabs, built by the host for Instantiate: the effects, the player's shots t1..t6
// with their trajectory dots and cup dummies, the enemy's shots, and the aiming arrow. Blank
// placeholder art named after the object.
using UnityEngine;

public static partial class Scenes
{
	// ---- building blocks ----
	// An object with a renderer showing a blank texture of that name (none for null).
	static GameObject Shape(string name, string tag, Vector3 position, Vector3 scale, string texture)
	{
		GameObject g = Obj(name, tag, position);
		g.transform.localScale = scale;
		g.AddComponent<MeshRenderer>().material.mainTexture = texture == null ? null : Tex(texture);
		return g;
	}

	// A shape with a box collider of its size.
	static GameObject Solid(string name, string tag, Vector3 position, Vector3 scale)
	{
		GameObject g = Shape(name, tag, position, scale, name);
		g.AddComponent<BoxCollider>();
		return g;
	}

	static GameObject Child(GameObject parent, GameObject child, Vector3 localPosition)
	{
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static GameObject Point(GameObject parent, string name, Vector3 localPosition)
	{
		return Child(parent, Obj(name, "Untagged", Vector3.zero), localPosition);
	}

	static int Mask(int layer) { return 1 << layer; }

	// ---- prefabs ----
	// An effect that removes itself after a second.
	static GameObject Effect(string name)
	{
		GameObject g = Shape(name, "Untagged", Vector3.zero, Vector3.one, name);
		Add<ParticleDestroy>(g);
		return Engine.Prefab(g);
	}

	// A dot of a trajectory, gone with its shot.
	static GameObject Dot(string name, string tag)
	{
		GameObject g = Shape(name, tag, Vector3.zero, Vector3.one * 0.1f, name);
		Add<ballLineDestroy>(g);
		return Engine.Prefab(g);
	}

	// A round body with a rigidbody; a player's shot (tag ball) draws its trajectory.
	static GameObject Ball(string name, string tag, GameObject dot)
	{
		GameObject g = Shape(name, tag, Vector3.zero, Vector3.one, name);
		g.AddComponent<SphereCollider>().radius = 0.2f;
		g.AddComponent<Rigidbody>();
		if (dot != null) Add<ballLine>(g).lineObj = dot;
		return g;
	}

	static GameObject Dummy(string name) { return Engine.Prefab(Shape(name, "Untagged", Vector3.zero, Vector3.one * 0.5f, name)); }

	// The shots t1..t6, in the order of ThrowStone's ball..ball6.
	static GameObject[] Shots(int ui, GameObject hit, GameObject blast)
	{
		GameObject dot = Dot("dot", "Untagged");

		GameObject b1 = Ball("weapon_ball1", "ball", dot);
		Add<Bomb>(b1).particlePrefab = hit;

		GameObject b2 = Ball("weapon_ball2", "ball", dot);
		Bomb2 bomb2 = Add<Bomb2>(b2);
		bomb2.particlePrefab = hit;
		bomb2.layer = Mask(ui);

		GameObject b3 = Ball("weapon_ball3", "ball", dot);
		GameObject burner = Child(b3, Shape("burner", "Untagged", Vector3.zero, Vector3.one, null), new Vector3(-0.4f, 0, 0));
		missleburner mb = Add<missleburner>(burner);
		Add<Sprite>(burner).texture2D = mb.m01;
		Bomb3 bomb3 = Add<Bomb3>(b3);
		bomb3.particlePrefab = hit;
		bomb3.particlePrefab2 = Effect("fx_boost");
		bomb3.burner = burner;
		bomb3.layer = Mask(ui);

		GameObject b4 = Ball("weapon_ball4", "ball", dot);
		Bomb4 bomb4 = Add<Bomb4>(b4);
		bomb4.particlePrefab1 = hit;
		bomb4.particlePrefab2 = blast;
		bomb4.particlePrefab3 = Effect("fx_fuse");
		bomb4.b4paricle = Point(b4, "b4paricle", new Vector3(0, 0.3f, 0)).transform;
		bomb4.layer = Mask(ui);

		GameObject b5 = Ball("weapon_ball5", "ball", dot);
		Bomb5 bomb5 = Add<Bomb5>(b5);
		bomb5.particlePrefab = hit;
		bomb5.booVector = Engine.Prefab(Add<booVector>(Obj("booVector", "Untagged", Vector3.zero)).gameObject);
		bomb5.layer = Mask(ui);

		// t6: the shot flies 5 units, then a kite carries a bomb until a tap drops it.
		GameObject kiteObj = Solid("weapon_kite", "Untagged", Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f));
		Add<ballLine>(kiteObj).lineObj = dot;
		GameObject rote = Child(kiteObj, Obj("bombRote", "Untagged", Vector3.zero), Vector3.zero);
		GameObject kb = Child(rote, Ball("obj_ball6_bomb", "ball", dot), new Vector3(0, -1, 0));
		// kite turns itself (-45, -52, 144) at Start and swings bombRote from 0 to 112 degrees and
		// back: the bomb hangs below it, swings about straight down in the plane of play and faces
		// up, so the drop's push along -forward is down.
		rote.transform.localRotation = Quaternion.Inverse(Quaternion.Euler(-45, -52, 144)) * Quaternion.Euler(0, 0, -56);
		kb.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		kb.rigidbody.useGravity = false;
		KiteBomb kiteBomb = Add<KiteBomb>(kb);
		kiteBomb.particlePrefab1 = hit;
		kiteBomb.particlePrefab2 = blast;
		kiteBomb.particlePrefab3 = Effect("fx_fuse");
		kiteBomb.b4paricle = Point(kb, "b4paricle", new Vector3(0, 0.3f, 0)).transform;
		kite k = Add<kite>(kiteObj);
		k.bombRote = rote;
		k.bomb = kb;
		k.layer = Mask(ui);
		GameObject b6 = Ball("obj_ball6", "ball", null);
		Bomb6 bomb6 = Add<Bomb6>(b6);
		bomb6.kite = Engine.Prefab(kiteObj);
		bomb6.particlePrefab = hit;

		return new[] { Engine.Prefab(b1), Engine.Prefab(b2), Engine.Prefab(b3), Engine.Prefab(b4), Engine.Prefab(b5), Engine.Prefab(b6) };
	}

	// The enemy's shots: one ball, or a spread of three that turn in flight. Of radius 0.15, so
	// that a side lane turned in to 0.25 does not touch the middle ball; the spread's balls weigh
	// 0.8, so that at 80 % power they leave as fast as the single ball and reach the barrier too.
	static GameObject[] EnemyShots(GameObject hit)
	{
		GameObject dot = Dot("enemy_dot", "eballLine");
		GameObject e1 = Ball("enemy_ball1", "eball", null);
		e1.GetComponent<SphereCollider>().radius = 0.15f;
		Add<eBomb1>(e1).particlePrefab = hit;
		Add<enemyLine>(e1).lineObj = dot;
		GameObject e2 = Ball("enemy_ball2", "eball", null);
		e2.GetComponent<SphereCollider>().radius = 0.15f;
		e2.rigidbody.mass = 0.8f;
		Add<eBomb2>(e2).particlePrefab = hit;
		Add<enemyLine>(e2).lineObj = dot;
		return new[] { Engine.Prefab(e1), Engine.Prefab(e2) };
	}

	// The aiming arrow: its head and tail are separate objects that follow it.
	static GameObject ArrowPrefab()
	{
		GameObject head = Obj("arrowhead", "Untagged", Vector3.zero);
		Child(head, Shape("arrowc", "Untagged", Vector3.zero, Vector3.one * 0.3f, "arrowc"), Vector3.zero);
		GameObject tail = Obj("arrowtail", "Untagged", Vector3.zero);
		Child(tail, Shape("tailc", "Untagged", Vector3.zero, Vector3.one * 0.3f, "tailc"), Vector3.zero);
		GameObject arrow = Shape("arrow", "Untagged", Vector3.zero, new Vector3(0.5f, 0.1f, 0.1f), "arrow");
		Arrow a = Add<Arrow>(arrow);
		a.headPos = Point(arrow, "head", new Vector3(0.5f, 0, 0)).transform;
		a.tailPos = Point(arrow, "tail", new Vector3(-0.5f, 0, 0)).transform;
		a.headObj = Engine.Prefab(head);
		a.tailObj = Engine.Prefab(tail);
		return Engine.Prefab(arrow);
	}
}

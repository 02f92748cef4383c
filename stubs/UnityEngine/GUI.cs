// Stand-in for the Unity engine: the immediate-mode GUI. Each frame makes one input pass when a
// tap is released (scripts by GUI.depth, lowest first; the first Button holding the tap takes it)
// and one repaint pass, whose labels and buttons the host can print.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			normal = new GUIStyleState { background = other.normal.background };
			active = new GUIStyleState { background = other.active.background };
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot) { GUI.Rotate(angle, pivot); }
	}

	public static class GUI
	{
		public static int depth;
		static bool inputPass, used;
		static Vector2 pressPoint, tapPoint;
		static readonly Stack<Rect> groups = new Stack<Rect>();
		// GUI.matrix as a 2D affine map from GUI space to the screen: x' = a x + b y + tx, y' = c x + d y + ty.
		static float ma, mb, mc, md, mtx, mty;
		static List<string> drawing = new List<string>();
		// What the last frame drew, a line each: label|button <texture or -> x y w h ["text"].
		public static List<string> Drawn = new List<string>();

		internal static void Reset() { Drawn = new List<string>(); used = false; }

		static Vector2 MouseGui { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

		internal static void Frame(List<MonoBehaviour> scripts)
		{
			if (Input.GetMouseButtonDown(0)) pressPoint = MouseGui;
			var order = scripts.Select((s, i) => new { s, i }).OrderByDescending(x => x.s.guiDepth).ThenBy(x => x.i).Select(x => x.s).ToList();
			if (Input.GetMouseButtonUp(0))
			{
				inputPass = true; used = false; tapPoint = MouseGui;
				for (int i = order.Count - 1; i >= 0; i--) Run(order[i]);
				inputPass = false;
			}
			drawing = new List<string>();
			foreach (MonoBehaviour s in order) Run(s);
			Drawn = drawing;
		}

		static void Run(MonoBehaviour s)
		{
			if (s.destroyed || s.gameObject.destroyed) return;
			depth = s.guiDepth;
			groups.Clear();
			ma = 1; mb = 0; mc = 0; md = 1; mtx = 0; mty = 0;
			Engine.Call(s, "OnGUI");
			s.guiDepth = depth;
		}

		internal static void Rotate(float angle, Vector2 p)
		{
			float r = angle * Mathf.Deg2Rad, cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
			// new = T(p) R T(-p) * old
			float na = cos * ma - sin * mc, nb = cos * mb - sin * md, nc = sin * ma + cos * mc, nd = sin * mb + cos * md;
			float ntx = cos * (mtx - p.x) - sin * (mty - p.y) + p.x, nty = sin * (mtx - p.x) + cos * (mty - p.y) + p.y;
			ma = na; mb = nb; mc = nc; md = nd; mtx = ntx; mty = nty;
		}

		static Vector2 ToGui(Vector2 s)
		{
			float det = ma * md - mb * mc, x = s.x - mtx, y = s.y - mty;
			return new Vector2((md * x - mb * y) / det, (-mc * x + ma * y) / det);
		}

		static Rect Place(Rect r)
		{
			if (groups.Count == 0) return r;
			Rect g = groups.Peek();
			return new Rect(r.x + g.x, r.y + g.y, r.width, r.height);
		}

		static bool Visible(Vector2 p)
		{
			foreach (Rect g in groups) if (!g.Contains(p)) return false;
			return true;
		}

		public static void BeginGroup(Rect position) { groups.Push(Place(position)); }
		public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }

		static void Draw(string kind, Rect r, string text, Texture2D tex)
		{
			string line = string.Format("{0} {1} {2:0} {3:0} {4:0} {5:0}", kind, tex == null ? "-" : tex.name, r.x, r.y, r.width, r.height);
			if (!string.IsNullOrEmpty(text)) line += " \"" + text + "\"";
			drawing.Add(line);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			if (!inputPass) Draw("label", Place(position), text, style.normal.background);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect r = Place(position);
			if (inputPass)
			{
				Vector2 t = ToGui(tapPoint), p = ToGui(pressPoint);
				if (used || !Visible(t) || !r.Contains(t) || !r.Contains(p)) return false;
				used = true;
				return true;
			}
			Vector2 m = ToGui(MouseGui);
			bool held = Input.GetMouseButton(0) && r.Contains(m) && r.Contains(ToGui(pressPoint)) && Visible(m);
			Draw("button", r, text, held && style.active.background != null ? style.active.background : style.normal.background);
			return false;
		}
	}
}

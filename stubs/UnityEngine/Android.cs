// Stand-in for the Android activity that the game talks to through the Unity engine's Java bridge:
// each Call is printed as `android <method> <args>` and answered with nothing. Its billing never
// pays and its ad offerwall sends no points; only a test may play the activity's answers, by
// sending AndroidLog, FreeCharge or Review to the GameManager as the real activity would.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Engine.Print(("android " + methodName + " " + string.Join(" ", args.Select(a => a.ToString()))).TrimEnd());
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			object v = typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject(className + "." + fieldName) : null;
			return (T)v;
		}
	}
}

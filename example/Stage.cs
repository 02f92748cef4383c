// The host's stage arena: the same minimal arena for every stage index.
using UnityEngine;

public static partial class Scenes
{
	static void Stage(int level)
	{
	}
}

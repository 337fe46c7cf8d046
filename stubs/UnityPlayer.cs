// Stand-in for Unity's Android player, the Java class com.unity3d.player.UnityPlayer: the current activity, and
// UnitySendMessage, by which Java code calls back into the game.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static object currentActivity = "UnityPlayerActivity";

		/// <summary>Delivers on a later frame to the method of that name on the object of that name.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string arg)
		{
			Player.Later(() => GameObject.Find(objectName)?.SendMessage(methodName, arg));
		}
	}
}

/*
 * Passes a message and a duration flag, 0 for short or 1 for long, to the constructor of the Java
 * class admob.admob; the object is not kept.
 */
using UnityEngine;

public class Toast
{
	public static int LENGTH_SHORT = 0;
	public static int LENGTH_LONG = 1;

	public static void showText(string message,int duration) {
		new AndroidJavaObject("admob.admob",new object[]{message,duration});
	}
}

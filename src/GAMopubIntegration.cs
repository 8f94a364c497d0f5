/*
 * Static hook taking an impression callback, which the empty body discards.
 */
using System;
using UnityEngine;

public class GAMopubIntegration
{
	public static void ListenForImpressions(Action<string> callback)
	{
	}
}

/*
 * Unity component whose three public methods each pass their single string argument, unchanged, to
 * the static Metrix method of the same name.
 */
using ir.metrix.unity;
using UnityEngine;

public class MetrixMessageHandler : MonoBehaviour
{
	public void OnDeferredDeeplink(string uri)
	{
		Metrix.OnDeferredDeeplink(uri);
	}

	public void OnAttributionChangeListener(string attributionDataString)
	{
		Metrix.OnAttributionChangeListener(attributionDataString);
	}

	public void OnReceiveUserIdListener(string userId)
	{
		Metrix.OnReceiveUserIdListener(userId);
	}
}

/*
 * A serializable UnityEvent that passes one Color to its listeners.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class ColorChangedEvent : UnityEvent<Color>
{

}

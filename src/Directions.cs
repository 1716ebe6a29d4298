/*
 * Serializable enumeration with two values: derecha and izquierda.
 */
using UnityEngine;

[System.Serializable]
public enum Directions
{
	derecha,
	izquierda
}

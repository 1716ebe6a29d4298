/*
 * Serializable enumeration with three values: menu, repetir and siguiente.
 */
using UnityEngine;

[System.Serializable]
public enum Boton
{
	menu,
	repetir,
	siguiente
}

/*
 * Chooses what a PopupMenuButtons texture does when pressed: menu, resume or moreGames.
 */
using UnityEngine;

[System.Serializable]
public enum Button
{
	menu,
	resume,
	moreGames
}

/*
 * The scroll list that sits inside another scrolling panel (the hero collection inside the
 * swiping menu panels). It scrolls as any ScrollRect; HeroPanelManager moves it between parents,
 * switches it off during team assignment and stops it with velocity = Vector2.zero.
 */
using UnityEngine.UI;

public class ChildScrollRect : ScrollRect
{
}

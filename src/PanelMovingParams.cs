/*
 * Holds inspector settings for one animated UI panel: focus, Escape-closing and blackout flags,
 * background colour, animation style, delay, and the SIDE values for showing and closing.
 */
using UnityEngine;
using Assets.Scripts.Core.InternalControllers;

/// <summary>
/// Unity adds an Animation and a RectTransform when this component is added, and will not remove
/// them while the component is present.
/// </summary>
[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(RectTransform))]
public class PanelMovingParams : MonoBehaviour {
	public enum AnimationShowingType {Display,Moving,Manifestation};
	
	public bool OnFocus = false;

	public bool EscapeCloseAble = true;

	public bool Blackout = true;

	public Color BackgroundColor = Color.gray;

	public AnimationShowingType AnimationType = AnimationShowingType.Display;

	public float Delay = 1.0f;

	public CONSTANTS.SIDE SideShow = CONSTANTS.SIDE.LEFT;
	public CONSTANTS.SIDE SideClose = CONSTANTS.SIDE.LEFT;
}

/*
 * Tween command kinds numbered from 0, with CNT equal to 14, the member count.
 */
using UnityEngine;

public enum eTweenCmd
{
	Position,Scale,Alpha,
	Active,Destroy,Label,
	LabelColor,Sprite,Texture,
	AlphaFade,SetPosition,SetScale,
	SetAlpha,Sound,CNT,

};

/*
 * Lists selection targets from Random 0 to LowHP 3, with CNT equal to 4.
 */
using System;

public enum eSelectTarget
{
    Random,
	LowHPRate,
    NeedRefreshHP,
    LowHP,
    CNT,
}

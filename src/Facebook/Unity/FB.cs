/*
 * Declares two callback delegates: one takes an IResult subtype, the other a Unity-shown flag.
 */
using Facebook.Unity;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public delegate void HideUnityDelegate(bool isUnityShown);
}

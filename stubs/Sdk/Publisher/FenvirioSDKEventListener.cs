// Stands in for the Fenvirio publisher SDK's FenvirioSDKEventListener: the component that would receive the native SDK's events; no native SDK runs here, so none arrive.
using UnityEngine;

public class FenvirioSDKEventListener : MonoBehaviour
{
}

// Stands in for NGUI's UITextList: a label showing a scrolling list of lines.
using UnityEngine;

public class UITextList : MonoBehaviour
{
}

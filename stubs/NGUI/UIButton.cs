// Stand-in for NGUI's UIButton: keeps whether it takes taps.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

// Stand-in for NGUI's UIRoot: keeps its scaling settings (nothing is drawn).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public bool automatic;
    public int manualHeight;
    public int minimumHeight;
    public int maximumHeight;
}

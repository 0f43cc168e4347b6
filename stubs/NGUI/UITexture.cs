// Stand-in for NGUI's UITexture: keeps its texture.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

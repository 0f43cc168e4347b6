// Stand-in for NGUI's UISprite: keeps its sprite name.
public class UISprite : UIWidget
{
    public string spriteName = "";

    // The size would come from the atlas art, which is not here; nothing is drawn.
    public void MakePixelPerfect() { }
}

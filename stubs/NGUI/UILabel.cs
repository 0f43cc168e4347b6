// Stand-in for NGUI's UILabel: keeps its text and line width.
public class UILabel : UIWidget
{
    public string text = "";
    public int lineWidth;
}

// Stand-in for NGUI 2.x: UISlicedSprite, a sprite drawn as a nine-slice (a plain UISprite here).
public class UISlicedSprite : UISprite
{
}

// Stand-in for NGUI's UIBasicSprite: the common base of UISprite and UITexture.
public abstract class UIBasicSprite : UIWidget
{
}

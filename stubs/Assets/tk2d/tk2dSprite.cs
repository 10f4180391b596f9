// Stand-in for 2D Toolkit's tk2dSprite (2D Toolkit is not available here): a plain tk2dBaseSprite.
public class tk2dSprite : tk2dBaseSprite
{
}

// Stand-in for 2D Toolkit's tk2dTiledSprite (2D Toolkit is not available here): a plain tk2dBaseSprite, no tiling.
public class tk2dTiledSprite : tk2dBaseSprite
{
}

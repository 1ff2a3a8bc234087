// Stand-in for 2D Toolkit's sprite collection: only its name is used, by an interface.
public class tk2dSpriteCollectionData
{
}

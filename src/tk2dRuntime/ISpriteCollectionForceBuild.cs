using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// Implementers should call ForceBuild only after confirming UsesSpriteCollection, since
	/// Build() follows every rebuild.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		// Does this object use the specific sprite collection?
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		
		// Force a rebuild. Will be followed by Build()
		void ForceBuild();
	}
}

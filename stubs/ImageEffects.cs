// Stand-in for the two camera image effects of Unity's standard assets, BloomAndLensFlares and
// GlowEffect: nothing is drawn; they keep the on/off state and blur passes the game sets.
namespace UnityEngine
{
	public class BloomAndLensFlares : MonoBehaviour
	{
		public int bloomBlurIterations = 2;
	}

	public class GlowEffect : MonoBehaviour
	{
		public int blurIterations = 3;
	}
}

// Stand-in for NoiseAndScratches, a standard-assets image effect: only whether it is enabled is
// kept; nothing is drawn.
namespace UnityStandardAssets.ImageEffects
{
	public class NoiseAndScratches : UnityEngine.MonoBehaviour { }
}

// Stand-in for the engine's image effects: components that hold their ramp texture and shader.
// Nothing is drawn here.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
	public Texture textureRamp;
	public Shader shader;
}

public class SepiaToneEffect : MonoBehaviour { }

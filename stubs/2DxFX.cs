// Stand-in for the 2DxFX shader effect components used by the game. They are shaders, so there
// is nothing to draw: each keeps the value the scripts set.
using UnityEngine;

public class _2dxFX_Jelly : MonoBehaviour
{
	public float Heat;
}

public class _2dxFX_DestroyedFX : MonoBehaviour
{
	public float Destroyed;
}

public class _2dxFX_CircleFade : MonoBehaviour
{
	public float _Offset;
}

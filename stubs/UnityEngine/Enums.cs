// Stand-in for the Unity engine: the enumerations the game names.
namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

	public enum Space { World, Self }

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum TextureFormat { ARGB32, RGB24, RGBA32 }

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public enum SystemLanguage { Chinese, English, French, German, Japanese, Korean, Spanish, Unknown }
}

// Stand-ins for Unity's UI text and shadow mode, as in UnityEngine.cs.
namespace UnityEngine.Rendering { public enum ShadowCastingMode { Off } }
namespace UnityEngine.UI { public class Text : Component { public string text = ""; } }

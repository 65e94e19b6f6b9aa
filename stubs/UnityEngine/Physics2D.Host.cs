// Stand-in for Unity's physics step hook (UnityEngine.dll): the frame loop calls RunStep after FixedUpdate; the physics part implements Step.
namespace UnityEngine { public static partial class Physics2D { static partial void Step(); internal static void RunStep() { Step(); } } }

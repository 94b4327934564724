// Stand-in for Unity's scene management: the guns use the namespace and call nothing in it.
namespace UnityEngine.SceneManagement { }

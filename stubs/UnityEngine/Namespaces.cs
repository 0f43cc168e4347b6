// Stand-in for the UnityEngine namespaces that the scripts import and use nothing from.
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.Assertions { }

using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// Turns this object every frame to look at the main camera.
    /// </summary>
    public class SelfFacingCamera : MonoBehaviour
    {
        // Update is called once per frame
        void Update()
        {
            transform.gameObject.transform.LookAt(Camera.main.transform);
        }
    }
}

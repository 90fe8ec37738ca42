// Stand-in for the Cinemachine camera asset: a virtual camera is a MonoBehaviour with its lens. The
// camera brain that renders through the active one is part of the renderer and is not rebuilt.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FieldOfView;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        /// <summary>A field, so that scripts change m_Lens.FieldOfView in place.</summary>
        public LensSettings m_Lens = new LensSettings { FieldOfView = 60 };
    }
}

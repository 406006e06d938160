// Stand-in for Cinemachine's virtual camera: it holds its lens; there is no camera to drive here.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : Behaviour
    {
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 5 };
    }
}

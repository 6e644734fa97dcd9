// Stand-in for the Invector third-person controller: only the fields that src/ reads and writes, on
// components that the host puts on the camera and the player. Nothing moves, aims or takes damage here.
using System.Collections.Generic;
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonCamera : MonoBehaviour
    {
        public CameraStates CameraStateList = new CameraStates();
    }

    public class CameraStates
    {
        public List<CameraState> tpCameraStates = new List<CameraState> { new CameraState() };
    }

    public class CameraState
    {
        public float xMouseSensitivity, yMouseSensitivity;
    }

    public class vThirdPersonController : MonoBehaviour
    {
        public float currentHealth;
    }

    public class vShooterManager : MonoBehaviour
    {
        public bool alwaysAiming;
    }
}

/*
 * Moves the attached camera around the world origin under keyboard control and keeps it facing the
 * origin. Each frame, Update adds the held keys' input to yaw, pitch and distance, scaled by frame
 * time. It then rebuilds the position from scratch by turning a point behind the origin by pitch
 * and then by yaw.
 */
using JetBrains.Annotations;
using UnityEngine;

[UsedImplicitly]
public class OrbitalCamera : MonoBehaviour {
    private float orbitalDistance = 12.0f;
    private float orbitalYaw;
    private float orbitalPitch;
    /// <summary>
    /// Angles are in degrees, as AngleAxis expects. Both increments are rates per second, because
    /// Update multiplies them by deltaTime.
    /// </summary>
    private float attitudeIncrement = 20.0f;
    private float orbitalDistanceIncrement = 5.0f;
    private Quaternion q1;
    private Quaternion q2;
    private Camera camera1;
    private Vector3 p;

    private void Start() {
        camera1 = GetComponent<Camera>();
    }

    private void Update() {
        var timeStep = Time.deltaTime;

        if (Input.GetKey("d")) {
            orbitalYaw += attitudeIncrement*timeStep;
        }

        if (Input.GetKey("a")) {
            orbitalYaw -= attitudeIncrement*timeStep;
        }

        if (Input.GetKey("w")) {
            orbitalPitch -= attitudeIncrement*timeStep;
        }

        if (Input.GetKey("s")) {
            orbitalPitch += attitudeIncrement*timeStep;
        }

        if (Input.GetKey("k")) {
            orbitalDistance += orbitalDistanceIncrement*timeStep;
        }

        if (Input.GetKey("i")) {
            orbitalDistance -= orbitalDistanceIncrement*timeStep;
            // The 0.1 floor stops the camera from reaching or passing the origin, where LookAt
            // would have no direction. Pitch has no limit, so the camera can swing over the poles.
            if (orbitalDistance < 0.1) {
                orbitalDistance = 0.1f;
            }
        }

        q1 = Quaternion.AngleAxis(orbitalPitch, new Vector3(1, 0, 0));
        q2 = Quaternion.AngleAxis(orbitalYaw, new Vector3(0, 1, 0));

        // Pitch is applied before yaw. For example, distance 12, pitch 0 and yaw 90 turn (0,0,-12)
        // into (-12,0,0).
        p = q1*new Vector3(0, 0, -orbitalDistance);
        p = q2*p;
        camera1.transform.position = p;
        camera1.transform.LookAt(new Vector3());
    }
}

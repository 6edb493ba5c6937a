// Stand-in for the Unity engine's sound, camera, 2D physics and UI components, not rebuilt: they hold
// the values the scripts set. No sound device, renderer or physics engine stands behind them.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        float endsAt;

        // A source stops by itself once its clip's length has passed.
        public bool isPlaying { get { return Time.time < endsAt; } }
        public void Play() { endsAt = clip == null ? 0 : Time.time + clip.length; }
        public void Stop() { endsAt = 0; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float drag;
        public Vector2 velocity;
        public float angularVelocity;
        public float rotation;
        public bool isKinematic;

        public void AddTorque(float torque) { angularVelocity += torque / mass * Time.fixedDeltaTime; }
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public struct JointSuspension2D
    {
        public float dampingRatio;
        public float frequency;
    }

    public class WheelJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public JointMotor2D motor;
        public bool useMotor;
        public JointSuspension2D suspension;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

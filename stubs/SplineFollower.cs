// Small working replacement for the Dreamteck Splines asset's SplineFollower (no registry serves
// it): it moves its object along a straight path, forward from where it starts, at followSpeed
// units a second, shifted sideways by motion.offset.
using UnityEngine;

namespace Dreamteck.Splines
{
    public class SplineFollower : MonoBehaviour
    {
        public class Motion
        {
            public Vector3 offset;
        }

        public float followSpeed;
        public Motion motion = new Motion();
        Vector3 start;
        float travelled;

        void Start()
        {
            start = transform.position;
        }

        void Update()
        {
            travelled += followSpeed * Time.deltaTime;
            transform.position = start + new Vector3(0, 0, travelled) + motion.offset;
        }
    }
}

using UnityEngine;

namespace Levels.Level_TheLine
{
    /// <summary>
    /// One straight stretch of the line: the Box reaches (along the container's -x) from where the stretch began to
    /// the hero while the line grows, the Ending caps it there. Its rigid bodies (the pieces that fly off when the
    /// line breaks) are put back in place on demand.
    /// </summary>
    public class LineContainer : MonoBehaviour
    {
        public GameObject Box;
        public GameObject Ending;

        private Transform hero;
        private bool growing;
        private Rigidbody[] rigidBodies = new Rigidbody[0];
        private Vector3[] rigidBodyPositions;
        private Quaternion[] rigidBodyRotations;

        public void Init()
        {
            rigidBodies = GetComponentsInChildren<Rigidbody>(true);
            rigidBodyPositions = new Vector3[rigidBodies.Length];
            rigidBodyRotations = new Quaternion[rigidBodies.Length];
            for (int i = 0; i < rigidBodies.Length; i++)
            {
                rigidBodyPositions[i] = rigidBodies[i].transform.localPosition;
                rigidBodyRotations[i] = rigidBodies[i].transform.localRotation;
            }
        }

        public void Reset()
        {
            hero = null;
            growing = false;
            ScaleBox(transform.position);
            foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
            {
                r.enabled = true;
            }
        }

        public void StartLine(Transform hero, GameCharacter.DIRECTION direction)
        {
            this.hero = hero;
            growing = true;
            UpdateLine();
        }

        public void UpdateLine()
        {
            if (growing && hero != null)
            {
                ScaleBox(hero.position);
            }
        }

        public void StopLine()
        {
            UpdateLine();
            growing = false;
        }

        public void Resume()
        {
            growing = hero != null;
        }

        public void RestoreRigidBodies()
        {
            for (int i = 0; i < rigidBodies.Length; i++)
            {
                rigidBodies[i].isKinematic = true;
                rigidBodies[i].velocity = Vector3.zero;
                rigidBodies[i].angularVelocity = Vector3.zero;
                rigidBodies[i].transform.localPosition = rigidBodyPositions[i];
                rigidBodies[i].transform.localRotation = rigidBodyRotations[i];
            }
        }

        /// <summary>Stretches the box from the start of the stretch to the hero's position.</summary>
        public void ScaleBox(Vector3 heroPos)
        {
            float length = Vector3.Distance(transform.position, heroPos);
            Vector3 scale = Box.transform.localScale;
            scale.x = length;
            Box.transform.localScale = scale;
            Box.transform.localPosition = new Vector3(-length / 2f, 0f, 0f);
            Ending.transform.localPosition = new Vector3(-length, 0f, 0f);
        }
    }
}

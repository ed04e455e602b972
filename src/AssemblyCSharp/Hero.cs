using System;
using BRANODEX.Utils;
using Levels;
using Levels.Level_TheLine;
using LineCustomization;
using UnityEngine;
using UnityEngine.Events;

namespace AssemblyCSharp
{
    /// <summary>
    /// The head of the line, which the player steers: it stands on the ground (the objects on the BACKGROUND layer),
    /// dies on anything else that it runs into, and picks up what its level lays on the way. Its character moves it;
    /// the skin on its Head (a CustomizedHead) hears what happens to it.
    /// </summary>
    [RequireComponent(typeof(Rigidbody))]
    public class Hero : MonoBehaviour
    {
        [Serializable]
        public class CollisionEvent : UnityEvent<Collision>
        {
        }

        [Serializable]
        public class GameObjectEvent : UnityEvent<GameObject>
        {
        }

        /// <summary>The hero's speed along its way, in units a second.</summary>
        public static float SPEED = 10f;

        private const string BackgroundLayerName = "BACKGROUND";

        public Transform Head;

        public CollisionEvent onBackgroundTouch = new CollisionEvent();
        public GameObjectEvent onBackgroundTouchExit = new GameObjectEvent();
        public UnityEvent OnHeroStarted = new UnityEvent();
        public UnityEvent OnHeroDied = new UnityEvent();

        private Rigidbody rigidBody;
        private Vector3 pausedVelocity;
        private bool isAlive;

        /// <summary>What the hero ran into and died of; null while it lives.</summary>
        public GameObject KilledBy { get; private set; }

        public bool IsTouchingBackground { get; private set; }

        private Rigidbody RigidBody
        {
            get
            {
                if (rigidBody == null)
                {
                    rigidBody = GetComponent<Rigidbody>();
                }
                return rigidBody;
            }
        }

        private CustomizedHead Skin
        {
            get { return Head != null ? Head.GetComponentInChildren<CustomizedHead>() : null; }
        }

        public void RestartHero()
        {
            KilledBy = null;
            isAlive = false;
            ResetRigidBody();
        }

        public void StartHero()
        {
            isAlive = true;
            RigidBody.isKinematic = false;
            OnHeroStarted.Invoke();
            CustomizedHead skin = Skin;
            if (skin)
            {
                skin.Started();
            }
        }

        public void StopHero()
        {
            ResetRigidBody();
            RigidBody.isKinematic = true;
            CustomizedHead skin = Skin;
            if (skin)
            {
                skin.Stopped();
            }
        }

        public void PauseHero()
        {
            pausedVelocity = RigidBody.velocity;
            RigidBody.isKinematic = true;
        }

        public void ResumeHero()
        {
            RigidBody.isKinematic = false;
            RigidBody.velocity = pausedVelocity;
        }

        public void ResetRigidBody()
        {
            RigidBody.velocity = Vector3.zero;
            RigidBody.angularVelocity = Vector3.zero;
        }

        /// <summary>Faces the way that the hero goes.</summary>
        public void Rotate(GameCharacter.DIRECTION direction)
        {
            float angle = 0f;
            if (direction == GameCharacter.DIRECTION.LEFT)
            {
                angle = -45f;
            }
            else if (direction == GameCharacter.DIRECTION.RIGHT)
            {
                angle = 45f;
            }
            transform.localRotation = Quaternion.Euler(0f, angle, 0f);
            CustomizedHead skin = Skin;
            if (skin)
            {
                skin.DirectionChanged();
            }
        }

        private void Kill(GameObject killer)
        {
            if (PMLogger.DEBUG) PMLogger.Log("Hero killed by " + killer.name);
            KilledBy = killer;
            isAlive = false;
            CustomizedHead skin = Skin;
            if (skin)
            {
                skin.Killed();
            }
            StopHero();
            OnHeroDied.Invoke();
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.layer == LayerMask.NameToLayer(BackgroundLayerName))
            {
                IsTouchingBackground = true;
                onBackgroundTouch.Invoke(collision);
                CustomizedHead skin = Skin;
                if (skin)
                {
                    skin.BackgroundEnter();
                }
            }
            else if (isAlive)
            {
                Kill(collision.gameObject);
            }
        }

        private void OnCollisionExit(Collision collision)
        {
            if (collision.gameObject.layer == LayerMask.NameToLayer(BackgroundLayerName))
            {
                IsTouchingBackground = false;
                onBackgroundTouchExit.Invoke(collision.gameObject);
                CustomizedHead skin = Skin;
                if (skin)
                {
                    skin.BackgroundExit();
                }
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            LevelBase level = GetComponentInParent<LevelBase>();
            if (isAlive && level != null)
            {
                level.Collect(other.gameObject);
            }
        }
    }
}

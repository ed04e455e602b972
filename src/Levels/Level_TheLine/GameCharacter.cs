using System.Collections.Generic;
using AssemblyCSharp;
using LineCustomization;
using UnityEngine;

namespace Levels.Level_TheLine
{
    /// <summary>
    /// The player's character in a level: the hero that draws the line. It moves the hero its way at its speed and
    /// lays the line behind it, a segment of the line pool for each straight stretch; a tap turns it.
    /// </summary>
    public class GameCharacter : MonoBehaviour
    {
        public enum DIRECTION
        {
            LEFT,
            RIGHT,
            STRAIGHT
        }

        private static GameCharacter instance;

        public static GameCharacter Instance
        {
            get
            {
                if (instance == null || !instance.gameObject.activeInHierarchy)
                {
                    instance = FindObjectOfType<GameCharacter>();
                }
                return instance;
            }
        }

        bool started = false;
        bool paused = false;

        LinePool _LinePoolScript;

        public bool Started {
            get {
                return started;
            }
        }

        public LinePool LinePoolScript {
            get {
                if (_LinePoolScript == null) {
                    _LinePoolScript = LinePool.GetComponent<LinePool> ();
                }
                return _LinePoolScript;
            }
        }

        public GameObject LinePool;
        public GameObject LiveLines;
        public Hero HeroObject;
        public DIRECTION startDirection;

        public delegate void DirectionChanged(DIRECTION dir);

        public event DirectionChanged OnDirectionChanged;

        LineContainer currentLine = null;
        LineContainer prevLine;
        Vector3 moveVector;
        GameObject CurrentBackground = null;
        DIRECTION _direction;

        float heroSpeed;
        Quaternion offsetVecRot = Quaternion.identity;

        /// <summary>Seconds since the hero set off.</summary>
        public float time { get; private set; }

        public DIRECTION direction {
            set {
                _direction = value;
                ChangeTailDirection ();
                UpdateMoveVector ();
                if (OnDirectionChanged != null) {
                    OnDirectionChanged(_direction);
                }
            }
            get {
                return _direction;
            }
        }

        public void Init ()
        {
            HeroObject.RestartHero ();
            ClearHaracter ();
            currentLine = null;
            LineHistory.Clear ();
        }

        public void Init(DIRECTION startDirection)
        {
            Init ();
            direction = startDirection;
        }

        public void StartHaracter()
        {
            time = 0;
            heroSpeed = Hero.SPEED;

            if(currentLine == null)
            {
                currentLine = GetNextLine ();
                currentLine.Reset();
            }

            currentLine.transform.position = HeroObject.transform.position;
            StartCurrentLine();

            HeroObject.StartHero();
            started = true;
        }

        public void StopHaracter(bool stopHero)
        {
            if (currentLine != null) {
                currentLine.StopLine ();
                currentLine = null;
            }
            prevLine = null;

            if (stopHero && HeroObject != null) {
                HeroObject.StopHero ();
            }
            started = false;
            paused = false;
        }

        public void PauseHaracter()
        {
            paused = true;
            HeroObject.PauseHero ();
        }

        public void ResumeHaracter()
        {
            if (paused) {
                if (currentLine != null) {
                    currentLine.Resume ();
                }

                HeroObject.ResumeHero ();
                paused = false;
            }
        }

        public void ChangeDirection()
        {
            if (started && !paused) {
                if (direction == DIRECTION.LEFT) {
                    direction = DIRECTION.RIGHT;
                } else if (direction == DIRECTION.RIGHT) {
                    direction = DIRECTION.LEFT;
                }
            }
        }

        public void ChangeSpeed(float speed)
        {
            heroSpeed = speed;
        }

        /// <summary>A turn of the way, on top of the direction (a zone that sends the hero back turns it by 180°).</summary>
        public void SetOffsetVecRot(Quaternion rotation)
        {
            offsetVecRot = rotation;
            UpdateMoveVector ();
        }

        public Quaternion GetOffsetVecRot()
        {
            return offsetVecRot;
        }

        public void UseGravity(bool use)
        {
            HeroObject.GetComponent<Rigidbody> ().useGravity = use;
        }

        private void ChangeTailDirection()
        {
            Vector3 currentLineRotation = Vector3.zero;
            if (currentLine != null) {
                currentLineRotation = currentLine.transform.rotation.eulerAngles;
                currentLine.UpdateLine ();
            }

            CreateNewLine ();
            if (currentLine != null) {
                currentLine.transform.localRotation = Quaternion.Euler (new Vector3 (currentLineRotation.x, -currentLineRotation.y, currentLineRotation.z));
            }
        }

        public void ClearHaracter()
        {
            if (LiveLines != null) {
                while (LiveLines.transform.childCount > 0) {
                    Transform child = LiveLines.transform.GetChild (0);
                    child.parent = LinePool.transform;
                    child.transform.localPosition = Vector3.zero;
                }
            }
        }
        List<LineContainer> LineHistory = new List<LineContainer>();

        private void CreateNewLine()
        {
            if (currentLine != null) {
                prevLine = currentLine;
                currentLine.StopLine ();
                LineHistory.Add (prevLine);
            }

            currentLine = GetNextLine ();
            if (currentLine != null) {
                currentLine.transform.position = HeroObject.transform.position;
                currentLine.RestoreRigidBodies();
                currentLine.ScaleBox(HeroObject.transform.position);
                StartCurrentLine ();
            }
        }

        private void StartCurrentLine()
        {
            if (currentLine != null) {
                currentLine.Reset();
                currentLine.transform.parent = this.LiveLines.transform;
                currentLine.transform.SetAsLastSibling();
                currentLine.StartLine (HeroObject.transform, this.direction);
            }
        }

        private LineContainer GetNextLine()
        {
            if (LinePool.transform.childCount == 0) {
                return LiveLines.transform.GetChild (0).gameObject.GetComponent<LineContainer> ();
            }
            return LinePool.transform.GetChild (0).gameObject.GetComponent<LineContainer> ();
        }

        private void HeroTouchedBackground(Collision collision) {
            if (started && CurrentBackground == null) {
                CreateNewLine ();

                direction = direction;

                if (collision != null && collision.contacts.Length > 0) {
                    if (Mathf.Abs (collision.relativeVelocity.y) > 1) {
                        Effects.DustEffects.INSTANCE.ShowGroundHit (collision.contacts [0].point);
                    }
                }
            }
            if (collision != null) {
                CurrentBackground = collision.collider.gameObject;
            }
        }

        private void HeroExitBackground(GameObject collision) {
            if (currentLine != null) {
                currentLine.StopLine ();
            }
            CurrentBackground = null;
        }

        void Start () {
            HeroObject.onBackgroundTouch.AddListener (HeroTouchedBackground);
            HeroObject.onBackgroundTouchExit.AddListener (HeroExitBackground);

            LineContainer[] arrayLineContainer = LinePool.gameObject.GetComponentsInChildren<LineContainer> (true);
            for (int i = 0; i < arrayLineContainer.Length; i++) {
                arrayLineContainer[i].Init ();
            }
        }

        void Update () {
            if (currentLine != null) {
                currentLine.UpdateLine();
            }

            if (started && !paused) {
                UpdateHero ();
            }
        }

        void UpdateHero()
        {
            time += Time.deltaTime;
            HeroObject.transform.localPosition += offsetVecRot * moveVector * heroSpeed * Time.deltaTime;
        }

        static readonly Vector3 LeftVec = new Vector3 (-1, 0, 1);
        static readonly Vector3 RightVec = new Vector3 (1, 0, 1);
        readonly Quaternion LeftVecRot = Quaternion.Euler (new Vector3 (0, 45f , 0));
        readonly Quaternion RightVecRot = Quaternion.Euler (new Vector3 (0, 135f , 0));
        readonly Quaternion StraightVecRot = Quaternion.Euler (new Vector3 (0, 90f , 0));

        void UpdateMoveVector()
        {
            Quaternion lineRotation = StraightVecRot;
            switch (direction) {
            case DIRECTION.LEFT:
                moveVector = LeftVec; lineRotation = LeftVecRot;
                break;

            case DIRECTION.RIGHT:
                moveVector = RightVec; lineRotation = RightVecRot;
                break;

            case DIRECTION.STRAIGHT:
                moveVector = Vector3.forward; lineRotation = StraightVecRot;
                break;
            }
            if (currentLine != null) {
                currentLine.transform.localRotation = offsetVecRot * lineRotation;
            }

            HeroObject.Rotate (direction);

            moveVector.Normalize ();
        }
    }
}

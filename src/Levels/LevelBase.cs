using System;
using System.Collections.Generic;
using AssemblyCSharp;
using BRANODEX.Utils;
using Levels.Level_TheLine;
using LineCustomization;
using SpecialEvents;
using UnityEngine;
using UnityEngine.Events;

namespace Levels
{
    /// <summary>
    /// One level of the game and the run on it. The focused level plays its song's opening in the menu; it is set
    /// back for a run when the game comes to TAP_TO_PLAY and runs in GAMEPLAY: its clock runs (and the song after
    /// SoundtrackPlayDelay), a tap turns the hero, the hero picks up the diamonds and stars (objects tagged Diamont
    /// and Star). The run ends when the hero dies or when the clock reaches the song's end (100%), and the game
    /// comes to GAME_OVER; it pauses while the app is paused.
    /// </summary>
    public class LevelBase : MonoBehaviour
    {
        [Serializable]
        public class LevelPercentInfo
        {
            /// <summary>How far the current run has got, in percent of the level.</summary>
            public int ActualPercent;

            /// <summary>Whether the current run has beaten the level's best.</summary>
            public bool ReachedHighScore;
        }

        [Serializable]
        public class InputEvent : UnityEvent<float>
        {
        }

        public static event Action<LevelBase> LevelReached100Event;
        public static event Action<LevelBase> LevelResetedEvent;
        public static event Action<LevelBase> LevelPausedEvent;
        public static event Action<LevelBase> LevelResumedEvent;

        private const string DiamontTag = "Diamont";
        private const string StarTag = "Star";

        public LevelInAppName LevelInAppName;

        public LevelSoundtrack LevelSoundtrackObject;

        /// <summary>Seconds of the run before the song starts.</summary>
        public float SoundtrackPlayDelay;

        /// <summary>Seconds added to the level's clock: how far the level's marks are from the song's beats.</summary>
        public float TimeOffset;

        /// <summary>Whether a level faster than its song plays the song faster, rather than only running its clock faster.</summary>
        public bool changeSoundrackPitch;

        public float LevelSpeed = 1f;

        public UnityEvent OnStart = new UnityEvent();
        public UnityEvent OnReseted = new UnityEvent();
        public UnityEvent OnDiamontCollected = new UnityEvent();
        public UnityEvent OnStarCollected = new UnityEvent();

        /// <summary>A tap of the run, with the level's time of it.</summary>
        public InputEvent OnInputRecived = new InputEvent();

        public LevelPercentInfo PercentInfo = new LevelPercentInfo();

        /// <summary>Whether the current run has ended.</summary>
        public bool IsRunCompleted;

        /// <summary>The special gems of the current run: the diamonds picked up while a special event is on.</summary>
        public int SpecialGemsCollected;

        private float runTime;
        private bool isPlaying;
        private bool isPaused;
        private bool isReset;
        private bool soundtrackStarted;
        private Vector3 heroStartPosition;
        private readonly List<GameObject> collected = new List<GameObject>();

        public string Name
        {
            get { return LevelInAppName.ToString(); }
        }

        public bool IsPlaying
        {
            get { return isPlaying && !isPaused; }
        }

        /// <summary>The level's clock: seconds of the run, at the level's speed.</summary>
        public float CurrentTime
        {
            get { return (runTime + TimeOffset) * (changeSoundrackPitch ? 1f : LevelSpeed); }
        }

        private bool IsFocused
        {
            get { return LevelsButtonsController.Instance.CurrentFocusedLevel == this; }
        }

        public GameCharacter FirstHaracter()
        {
            return GetComponentInChildren<GameCharacter>(true);
        }

        void Awake()
        {
            heroStartPosition = FirstHaracter().HeroObject.transform.localPosition;
        }

        void Start()
        {
            FirstHaracter().HeroObject.OnHeroDied.AddListener(HeroDied);
            GameController.Instance.OnGameStateChangedEvent += GameStateChanged;
            GameController.Instance.OnGamePaused += GamePaused;
            if (IsFocused && (GameController.Instance.CurrentGameState == GameState.MENU || GameController.Instance.CurrentGameState == GameState.LEVEL_PICK))
            {
                LevelSoundtrackObject.PlayMenuMusic();
            }
        }

        void OnDestroy()
        {
            if (GameController.Instance != null)
            {
                GameController.Instance.OnGameStateChangedEvent -= GameStateChanged;
                GameController.Instance.OnGamePaused -= GamePaused;
            }
        }

        private void GameStateChanged(GameState state, object[] args)
        {
            if (!IsFocused)
            {
                return;
            }
            switch (state)
            {
                case GameState.MENU:
                case GameState.LEVEL_PICK:
                    ResetLevel();
                    LevelSoundtrackObject.PlayMenuMusic();
                    break;
                case GameState.TAP_TO_PLAY:
                    LevelSoundtrackObject.Stop();
                    ResetLevel();
                    break;
                case GameState.GAMEPLAY:
                    StartLevel();
                    break;
                case GameState.GAME_OVER:
                    if (isPlaying)
                    {
                        EndRun();
                    }
                    break;
            }
        }

        private void GamePaused(bool paused)
        {
            if (!isPlaying || paused == isPaused)
            {
                return;
            }
            isPaused = paused;
            if (paused)
            {
                FirstHaracter().PauseHaracter();
                LevelSoundtrackObject.Pause();
                if (LevelPausedEvent != null)
                {
                    LevelPausedEvent(this);
                }
            }
            else
            {
                FirstHaracter().ResumeHaracter();
                LevelSoundtrackObject.Resume();
                if (LevelResumedEvent != null)
                {
                    LevelResumedEvent(this);
                }
            }
        }

        public void StartLevel()
        {
            if (isPlaying)
            {
                return;
            }
            if (!isReset)
            {
                ResetLevel();
            }
            if (PMLogger.DEBUG) PMLogger.Log("Level " + Name + " started");
            LevelSoundtrackObject.Stop();
            isReset = false;
            isPlaying = true;
            FirstHaracter().StartHaracter();
            OnStart.Invoke();
        }

        public void ResetLevel()
        {
            isPlaying = false;
            isPaused = false;
            runTime = 0f;
            soundtrackStarted = false;
            IsRunCompleted = false;
            PercentInfo.ActualPercent = 0;
            SpecialGemsCollected = 0;
            foreach (GameObject item in collected)
            {
                item.SetActive(true);
            }
            collected.Clear();

            OnReseted.Invoke();
            if (LevelResetedEvent != null)
            {
                LevelResetedEvent(this);
            }

            GameCharacter character = FirstHaracter();
            character.StopHaracter(true);
            character.HeroObject.transform.localPosition = heroStartPosition;
            character.SetOffsetVecRot(Quaternion.identity);
            character.Init(character.startDirection);
            CustomizedHead skin = character.HeroObject.Head.GetComponentInChildren<CustomizedHead>();
            if (skin)
            {
                skin.Clear();
            }
            isReset = true;
        }

        /// <summary>The hero has run into something of the level.</summary>
        public void Collect(GameObject item)
        {
            if (item.CompareTag(DiamontTag))
            {
                item.SetActive(false);
                collected.Add(item);
                if (SpecialEventsController.Instance.IsEvent())
                {
                    SpecialGemsCollected++;
                }
                OnDiamontCollected.Invoke();
            }
            else if (item.CompareTag(StarTag))
            {
                item.SetActive(false);
                collected.Add(item);
                OnStarCollected.Invoke();
            }
        }

        private void HeroDied()
        {
            if (isPlaying)
            {
                EndRun();
                GameController.Instance.SetGameState(GameState.GAME_OVER);
            }
        }

        private void EndRun()
        {
            isPlaying = false;
            isPaused = false;
            IsRunCompleted = true;
            LevelSoundtrackObject.Stop();
            GameCharacter character = FirstHaracter();
            character.StopHaracter(character.HeroObject.KilledBy == null);

            if (PMLogger.DEBUG) PMLogger.Log("Level " + Name + " run ended at " + PercentInfo.ActualPercent + "%");
        }

        void Update()
        {
            if (!IsPlaying)
            {
                return;
            }
            runTime += Time.deltaTime * (changeSoundrackPitch ? LevelSpeed : 1f);
            if (!soundtrackStarted && runTime >= SoundtrackPlayDelay)
            {
                soundtrackStarted = true;
                LevelSoundtrackObject.Play(changeSoundrackPitch ? LevelSpeed : 1f);
            }
            PercentInfo.ActualPercent = Mathf.Clamp((int)(CurrentTime * 100f / LevelSoundtrackObject.Length), 0, 100);

            if (Input.GetMouseButtonDown(0))
            {
                OnInputRecived.Invoke(CurrentTime);
                FirstHaracter().ChangeDirection();
            }

            if (PercentInfo.ActualPercent >= 100)
            {
                if (LevelReached100Event != null)
                {
                    LevelReached100Event(this);
                }
                EndRun();
                GameController.Instance.SetGameState(GameState.GAME_OVER);
            }
        }
    }
}
